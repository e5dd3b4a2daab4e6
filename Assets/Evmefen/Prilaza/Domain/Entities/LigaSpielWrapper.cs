/*
 * Pairs a LigaSpiel entity with a Spieltag number that callers set.
 */
using System;

using Evmefen.Shared.Entities.Ligasystem;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LigaSpielWrapper : EntityWrapper<LigaSpiel>
	{
		public Int32 Spieltag{ set; get; }
	}
}
