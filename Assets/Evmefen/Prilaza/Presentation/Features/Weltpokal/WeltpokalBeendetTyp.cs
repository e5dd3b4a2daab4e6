/*
 * Four WeltpokalBeendetTyp values, numbered 0 to 3 in declaration order.
 */
namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
	public enum WeltpokalBeendetTyp
	{
		Aufstieg,
		Abstieg,
		Klassenerhalt,
		Ligafreischaltung
	}
}
