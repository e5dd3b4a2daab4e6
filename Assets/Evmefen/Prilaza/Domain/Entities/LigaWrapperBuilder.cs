/*
 * Copies the builder's fields onto a LigaWrapper and sets its finish time to the league start plus
 * the configured league duration.
 */
using System;

using Evmefen.Shared.Entities.Ligasystem;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LigaWrapperBuilder
	{
		public Liga					Entity;
		public LigaKonfiguration	Konfiguration;
		
		public Guid					OwnTeamId;

		public Boolean				IsFreigeschaltet;
		public Int32				CurrentLigaLevel;

		public LigaWrapper Build(LigaWrapper instance)
		{
            // A missing Liga is replaced by a new one so that LigaStart can be read; Konfiguration
            // gets no such default and must be set before Build.
            Entity = Entity ?? new Liga();

			instance.Entity        = Entity;
			instance.Konfiguration = Konfiguration;
			instance.OwnTeamId     = OwnTeamId;
			instance.LigaStartTime = Entity.LigaStart;
			instance.LigaFinishTime = instance.LigaStartTime + Konfiguration.ZeitBisLigaEnde();
			instance.IsFreigeschaltet = IsFreigeschaltet;
			instance.CurrentLigaLevel = CurrentLigaLevel;
			return instance;
		}
	}
}
