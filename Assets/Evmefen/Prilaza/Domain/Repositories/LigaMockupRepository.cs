/*
 * Fills the current liga cache with a fixed, locally built liga instead of loading one: four
 * teams, the first carrying the own club name and user id, and six matchdays with preset scores.
 * SetCache builds the teams first because every game refers to them only through their TeamId,
 * then stores the result directly in the shared CacheCurrentLiga without starting any of the base
 * class timers. GetSpieltage is overridden with an empty body, so the base GetLiga no longer
 * requests matchdays.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories
{
    // ReSharper disable once UnusedType.Global
    public class LigaMockupRepository : LigaRepository
    {
        public override void SetCache(Liga liga, Liga previousLiga, int ligaLevel)
        {
            // A new Id is generated on every call, so two calls never produce ligas with the same
            // Id.
            liga.Id = Guid.NewGuid();
            var konfig = IoC.Get<IDataPackageRepository>().GetLigaKonfiguration();
            // Only arithmetic on the configured remaining time is done here: if ZeitBisLigaEnde
            // returns 2 hours, remainingLigatime is 1 h 59 min 30 s and LigaStart lands that far
            // before now.
            var remainingLigatime = konfig.ZeitBisLigaEnde(DateTime.UtcNow) - TimeSpan.FromSeconds(30);
            liga.LigaStart = DateTime.UtcNow - remainingLigatime;
            liga.Teams = new List<LigaTeam>();
            // Teams[0] is the player's own team; its name and id come from the club name and user
            // id repositories, so lookups of the own team by user id find it.
            liga.Teams.Add(GetNewTeam(41, 3, IoC.Get<IClubnameRepository>().Get(), IoC.Get<IUserIdRepository>().GetId()));
            liga.Teams.Add(GetNewTeam(600, 2, "Hosen", Guid.NewGuid()));
            liga.Teams.Add(GetNewTeam(30, 4, "Jacken", Guid.NewGuid()));
            liga.Teams.Add(GetNewTeam(250, 5, "Schnee", Guid.NewGuid()));

            liga.Spieltage = new List<LigaSpieltag>();

            // Across the six matchdays every pair of teams meets twice with sides swapped; the
            // first team argument of GetNewLigaSpiel is the away side, so on matchday 0 Teams[1]
            // is at home and wins 3 to 2.
            liga.Spieltage.Add(GetNewSpielTag(0));
            liga.Spieltage[0].Spiele.Add(GetNewLigaSpiel(liga.Teams[0], liga.Teams[1], 2, 3));
            liga.Spieltage[0].Spiele.Add(GetNewLigaSpiel(liga.Teams[2], liga.Teams[3], 2, 1));

            liga.Spieltage.Add(GetNewSpielTag(1));
            liga.Spieltage[1].Spiele.Add(GetNewLigaSpiel(liga.Teams[1], liga.Teams[0], 1, 2));
            liga.Spieltage[1].Spiele.Add(GetNewLigaSpiel(liga.Teams[3], liga.Teams[2], 2, 2));

            liga.Spieltage.Add(GetNewSpielTag(2));
            liga.Spieltage[2].Spiele.Add(GetNewLigaSpiel(liga.Teams[0], liga.Teams[2], 4, 0));
            liga.Spieltage[2].Spiele.Add(GetNewLigaSpiel(liga.Teams[1], liga.Teams[3], 3, 1));

            liga.Spieltage.Add(GetNewSpielTag(3));
            liga.Spieltage[3].Spiele.Add(GetNewLigaSpiel(liga.Teams[2], liga.Teams[0], 0, 0));
            liga.Spieltage[3].Spiele.Add(GetNewLigaSpiel(liga.Teams[3], liga.Teams[1], 0, 1));

            liga.Spieltage.Add(GetNewSpielTag(4));
            liga.Spieltage[4].Spiele.Add(GetNewLigaSpiel(liga.Teams[0], liga.Teams[3], 1, 0));
            liga.Spieltage[4].Spiele.Add(GetNewLigaSpiel(liga.Teams[1], liga.Teams[2], 0, 1));

            liga.Spieltage.Add(GetNewSpielTag(5));
            liga.Spieltage[5].Spiele.Add(GetNewLigaSpiel(liga.Teams[3], liga.Teams[0], 3, 3));
            liga.Spieltage[5].Spiele.Add(GetNewLigaSpiel(liga.Teams[2], liga.Teams[1], 5, 1));

            // Assigned only after teams and matchdays are complete, so the cache never holds a
            // partly built liga.
            CacheCurrentLiga.Data = liga;
        }

        /// <summary>
        /// Empty so that the matchday request and its countdowns from the base class never run for
        /// this preset liga.
        /// </summary>
        protected override void GetSpieltage()
        {
        }

        private LigaTeam GetNewTeam(int famepunkte, int ligaLevel, string name, Guid id)
        {
            var team = new LigaTeam();
            team.Fame = famepunkte;
            team.LigaLevel = ligaLevel;
            team.TeamId = id;
            team.TeamName = name;

            return team;
        }

        private LigaSpieltag GetNewSpielTag(int tag)
        {
            var spieltag = new LigaSpieltag();
            spieltag.Tag = tag;
            spieltag.Spiele = new List<LigaSpiel>();

            return spieltag;
        }

        /// <summary>
        /// Creates a game with a fresh Id and one empty Tor per goal on each side; for example (a,
        /// b, 4, 0) gives four away goals and none at home. The away list goes to SetErgebnis
        /// first, the same order SetLigaSpielErgebnis in the base class uses.
        /// </summary>
        private LigaSpiel GetNewLigaSpiel(LigaTeam auswaerts, LigaTeam heim, int auswaertsTore, int heimTore)
        {
            var spiel = new LigaSpiel();
            spiel.Heim = heim.TeamId;
            spiel.Auswaerts = auswaerts.TeamId;
            spiel.Id = Guid.NewGuid();
            var aaTore = new List<Tor>();
            for (var i = 0; i < auswaertsTore; i++)
            {
                aaTore.Add(new Tor());
            }

            var heimToreListe = new List<Tor>();
            for (var i = 0; i < heimTore; i++)
            {
                heimToreListe.Add(new Tor());
            }

            spiel.SetErgebnis(aaTore, heimToreListe);

            return spiel;
        }
    }
}
