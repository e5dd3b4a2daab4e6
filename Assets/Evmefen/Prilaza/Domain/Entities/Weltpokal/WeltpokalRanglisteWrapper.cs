/*
 * An entity wrapper for WeltpokalRangliste that adds no members of its own.
 */
using Evmefen.Shared.Entities.Weltpokal;

namespace Evmefen.Prilaza.Domain.Entities.Weltpokal
{
	public class WeltpokalRanglisteWrapper : EntityWrapper<WeltpokalRangliste>
	{
	}
}
