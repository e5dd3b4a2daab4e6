/*
 * Gebaeude repository outcomes, from finished-but-unclaimed through instant finish and claim to
 * renovation.
 */
namespace Evmefen.Prilaza.Presentation.Features
{
	public enum GebaeudeRepositoryEvents
	{
		GebaeudeFertiggestelltNichtAbgeholt,
		GebaeudeSofortFertiggestellt,
		GebaeudeAbgeholt,
		GebaeudeRenoviert
	}
}
