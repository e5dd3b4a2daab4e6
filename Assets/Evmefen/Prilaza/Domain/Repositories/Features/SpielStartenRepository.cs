/*
 * Assembles the pre-match check model that decides whether a game can start. Get asks the opponent
 * repository for the opponent and passes it a callback. Only when that callback fires does
 * ReceviedEnemy do any work: it reads player candidates, the data package and the club name from
 * IoC-resolved repositories, and it reads the lineup from the lineup repository passed in. Each
 * readiness flag counts only candidates that the lineup repository reports as placed, either in
 * the whole lineup or in one team section. The finished model reaches the caller only through the
 * supplied callback, so Get returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class SpielStartenRepository : ISpielStartenRepository
	{
		/// <summary>
		/// frischeKosten is the freshness cost of one match and is passed through to every
		/// freshness check below.
		/// </summary>
		public void Get(IGegenspielerRepository gegenspielerRepository, IFussballspielerAufstellungRepository aufstellungRepository, int frischeKosten, Action<SpielStartenModel> callback)
		{
			gegenspielerRepository.GetGegenspieler(enemyWrapper => ReceviedEnemy(enemyWrapper, aufstellungRepository, frischeKosten, callback));
		}

		/// <summary>
		/// True when no placed candidate of the given section is in training, lacks freshness for
		/// the match cost, or is suspended. A section with no assigned players yields true.
		/// </summary>
		private static bool AllFussballspielerReadyForMatch(IList<FussballspielerCandidate> candidates, IFussballspielerAufstellungRepository aufstellungRepository, Mannschaftsteil mannschaftsTeil, int frischeKosten)
		{
			var guids = aufstellungRepository.GetFussballspielerGuidsForMannschaftsteil(mannschaftsTeil);
			return !candidates.Any(x => guids.Contains(x.Id) && (x.IsInTraining || !x.HasEnoughFrischeForSpiel(frischeKosten) || x.IsGesperrt) );
		}
		/// <summary>
		/// Turns each lineup slot into model data. An empty slot, whose candidate is null, still
		/// gets an entry, which then carries a null player.
		/// </summary>
		private static List<AufstellungsModelData> GetSpielStartenAufstellung(Dictionary<Fussballspielerposition, FussballspielerCandidate> fussballspielerAufstellung)
		{
			var aufstellung = new List<AufstellungsModelData>();
			foreach (var data in fussballspielerAufstellung)
			{
				AufstellungsModelDataBuilder aufstellungData = new AufstellungsModelDataBuilder
				{
					MalusFussballspielerPositionen = IoC.Get<IDataPackageRepository>().GetMalusFussballspielerPositionen(),
					Position = data.Key,
					Fussballspieler = (data.Value == null) ? null : data.Value.Entity
				};

				aufstellung.Add(AufstellungsModelData.CreateInstance(aufstellungData, false));
			}
			return aufstellung;
		}

		private void ReceviedEnemy(GegenspielerWrapper gegenspielerWrapper, IFussballspielerAufstellungRepository aufstellungRepository, int frischeKosten, Action<SpielStartenModel> callback)
		{
			var fussballspielerCandidates = IoC.Get<IFussballspielerRepository>().GetAllCandidates();
			var dataPackageRepository = IoC.Get<IDataPackageRepository>();
			var fussballspielerAufstellung = GetSpielStartenAufstellung(aufstellungRepository.Get());

			// EnoughFussballspieler compares the number of placed candidates with the data package
			// minimum; for example, 6 placed against a minimum of 7 gives false. HasSperrzeiten
			// checks the built lineup entries rather than the candidate list.
			var spielStartenModel = new SpielStartenModel
			{
				GegenspielerWrapper = gegenspielerWrapper,

				IsStartMatchBlockedByTraining =
					fussballspielerCandidates.Any(x => aufstellungRepository.IsBereitsAufgestellt(x.Id) && x.IsInTraining),

				IsTorwartInAufstellung =
					aufstellungRepository.IsTorwartInAufstellung(),

				AllSpielerHaveEnoughFrische = !fussballspielerCandidates.Any(x => aufstellungRepository.IsBereitsAufgestellt(x.Id) && !x.HasEnoughFrischeForSpiel(frischeKosten)),

				CurrentAufstellung = fussballspielerAufstellung,

				EnoughFussballspieler = fussballspielerCandidates.Count(x => aufstellungRepository.IsBereitsAufgestellt(x.Id)) >= dataPackageRepository.GetMinimumFussballspielerInAufstellung(),

				IsAngriffOk = AllFussballspielerReadyForMatch(fussballspielerCandidates, aufstellungRepository, Mannschaftsteil.Sturm, frischeKosten),
				IsMittelFeldOk = AllFussballspielerReadyForMatch(fussballspielerCandidates, aufstellungRepository, Mannschaftsteil.Mittelfeld, frischeKosten),
				IsAbwehrOk = AllFussballspielerReadyForMatch(fussballspielerCandidates, aufstellungRepository, Mannschaftsteil.Abwehr, frischeKosten),
				IsTorwartOk = AllFussballspielerReadyForMatch(fussballspielerCandidates, aufstellungRepository, Mannschaftsteil.Tor, frischeKosten),

				ClubName = IoC.Get<IClubnameRepository>().Get(),
				
				HasSperrzeiten = fussballspielerAufstellung.Any(x => x.Candidate != null && x.Candidate.IsGesperrt)
			};

			callback(spielStartenModel);
		}
	}
}
