/*
 * Splits a move event into at most three phase results, one for each recorded phase, and analyzes
 * each with the analyzer for its slot. Every phase is seen together with its neighbours so the
 * role phases can compare the previous, current and next players. Phases beyond the third are
 * ignored.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class PhasenAnalyzer
	{
		public List<PhasenResult> Analyze(SpielzugEvent spielzugevent, List<SpielberichtFussballspielerWrapper> angreiferMannschaft, List<SpielberichtFussballspielerWrapper> verteidigerMannschaft)
		{
			var resultItems = new List<PhasenResult>();

			SpielzugPhaseResult phase1 = null, phase2 = null, phase3 = null;

			// Missing phases stay null. For example, a two-phase move leaves phase3 null, so phase
			// 2 gets no next player and only two results are produced.
			if (spielzugevent.Phases.Count > 0)
				phase1 = spielzugevent.Phases[0];

			if (spielzugevent.Phases.Count > 1)
				phase2 = spielzugevent.Phases[1];

			if (spielzugevent.Phases.Count > 2)
				phase3 = spielzugevent.Phases[2];

			if (phase1 != null)
			{
				// The first phase always gets null as its previous phase, which keeps IsFehlpass
				// false there.
				var angriff = new AngriffPhase(null, phase1, phase2, angreiferMannschaft);
				var verteidigung = new VerteidigungPhase(null, phase1, phase2, verteidigerMannschaft);

				resultItems.Add(new Phase1Analyzer().GetResult(phase1, angriff, verteidigung));
			}

			if (phase2 != null)
			{
				var angriff = new AngriffPhase(phase1, phase2, phase3, angreiferMannschaft);
				var verteidigung = new VerteidigungPhase(phase1, phase2, phase3, verteidigerMannschaft);

				resultItems.Add(new Phase2Analyzer().GetResult(phase2, angriff, verteidigung));
			}

			if (phase3 != null)
			{
				var angriff = new AngriffPhase(phase2, phase3, null, angreiferMannschaft);
				var verteidigung = new VerteidigungPhase(phase2, phase3, null, verteidigerMannschaft);

				resultItems.Add(new Phase3Analyzer().GetResult(phase3, angriff, verteidigung));
			}

			return resultItems;
		}
	}
}
