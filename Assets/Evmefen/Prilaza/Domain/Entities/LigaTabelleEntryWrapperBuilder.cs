/*
 * Holds entity, club name and club level in public fields; Build copies them onto the given
 * wrapper and returns that same instance.
 */
using System;

using Evmefen.Shared.Entities.Ligasystem;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LigaTabelleEntryWrapperBuilder
	{
		public LigaTabelleEntry	Entity;
		public String			Clubname;
		public Int32			Clublevel;

		public LigaTabelleEntryWrapper Build(LigaTabelleEntryWrapper instance)
		{
			instance.Entity = Entity;
			instance.Clubname = Clubname;
			instance.Clublevel = Clublevel;
			return instance;
		}
	}
}
