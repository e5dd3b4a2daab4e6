/*
 * One lineup slot: a position and the id of the player assigned to it.
 */
using System;

using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class AufstellungsEntry
	{
		public Fussballspielerposition Position{ set; get; }

		public Guid FussballspielerId{ set; get; }
	}
}
