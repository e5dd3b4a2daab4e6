// The game server's stand-in: /Match, /Liga and /Weltpokal (lineups per competition, matches played from the lineups).
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Ligasystem;
    using Evmefen.Shared.Entities.Weltpokal;
    using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;
    using Evmefen.Shared.UIEntities;
    using Newtonsoft.Json;

    public static class MatchHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add<Guid>("/Match/GetSpielbericht", (s, id) =>
                s.Spielberichte.ContainsKey(id) ? s.Spielberichte[id] : Leer(id));

            routes.Add<Guid>("/Liga/GetLigaUpdate", GetLigaUpdate);
            routes.Add<GetLigaspieltageRequest>("/Liga/GetLigaSpieltage", (s, r) =>
                new[] { s.Club.CurrentLiga, s.Club.PreviousLiga }.Where(x => x != null && x.Id == r.LigaId).SelectMany(x => x.Spieltage).Where(x => x.Tag >= r.Spieltag).ToList());
            routes.Add<int>("/Liga/GetLigaGegenspieler", LigaGegner);
            routes.Add<ChangeFussballspielerLigaAufstellungRequest>("/Liga/SetLigaAufstellung", (s, r) =>
                TeamHandlers.SetAufstellung(s, LigaMatchplan(s, r.Spieltag), r.Fussballspieler, r.Position));
            routes.Add<ChangeLigaTaktikItemRequest>("/Liga/SetLigaTaktikItem", (s, r) =>
                TeamHandlers.SetTaktikItem(s, LigaMatchplan(s, r.Spieltag), r.IsOffensiv, r.SlotIndex, r.TaktikItem));
            routes.Add<ChangeLigaSpielsystemRequest>("/Liga/SetLigaSpielsystem", (s, r) => TeamHandlers.SetSpielsystem(s, LigaMatchplan(s, r.Spieltag), r.SpielsystemId));
            routes.Add<int>("/Liga/StartLigaGame", StartLigaGame);
            routes.Add("/Liga/ClaimLigaBelohnung", ClaimLigaBelohnung);

            routes.Add("/Weltpokal/GetWeltpokalGegenspieler", s => s.Club.WeltpokalUser.WeltpokalGegenspieler);
            routes.Add("/Weltpokal/StartWeltpokalSpiel", StartWeltpokalSpiel);
            routes.Add("/Weltpokal/BuyZusatzSpiel", BuyZusatzSpiel);
            routes.Add<ClaimWeltpokalZielRequest>("/Weltpokal/ClaimWeltpokalZielBelohnung", ClaimWeltpokalZiel);
            routes.Add("/Weltpokal/WeltpokalSaisonAbschliessen", s =>
            {
                WeltpokalUser user = s.Club.WeltpokalUser;
                if (user.CanAbschliessen(s.DataPackage.WeltpokalKonfiguration))
                {
                    user.SaisonAbschliessen(s.DataPackage.WeltpokalKonfiguration, s.Now);
                    user.WeltpokalGegenspieler.StufeId = user.WeltpokalStufeId;
                }

                return user.WeltpokalGegenspieler;
            });
            routes.Add("/Weltpokal/GetWeltpokalMatchplan", s => s.Club.WeltpokalMatchplan);
            routes.Add<ChangeFussballspielerAufstellungRequest>("/Weltpokal/SetWeltpokalAufstellung", (s, r) =>
                new SetAufstellungResult { IsSuccessful = TeamHandlers.SetAufstellung(s, s.Club.WeltpokalMatchplan, r.Fussballspieler, r.Position) });
            routes.Add<ChangeSpielsystemRequest>("/Weltpokal/SetWeltpokalSpielsystem", (s, r) => TeamHandlers.SetSpielsystem(s, s.Club.WeltpokalMatchplan, r.SpielsystemId));
        }

        /// <summary>
        /// Plays a match of the lineup against an opponent: each side scores 1, plus one per 5 points of lineup strength
        /// it has over the other (0..5); the strongest players score. The club's players get the match's statistics,
        /// XP and fatigue, the club the gate money; the report is kept for /Match/GetSpielbericht.
        /// </summary>
        public static Spielbericht Spiel(ServerState s, Matchplan heimplan, Gegenspieler gegner)
        {
            List<Fussballspieler> heim = heimplan.Aufstellung.Values.Select(s.Spieler).Where(x => x != null).ToList();
            List<Fussballspieler> gast = gegner.Matchplan.Aufstellung.Values.Select(id => gegner.Fussballspieler.FirstOrDefault(x => x.Id == id)).Where(x => x != null).ToList();
            int diff = heim.Sum(x => x.Spielerstaerke) - gast.Sum(x => x.Spielerstaerke);
            Spielberechnung berechnung = s.DataPackage.Spielberechnung;
            var bericht = new Spielbericht
            {
                Id = Guid.NewGuid(),
                State = MatchState.Running, // played by the server, to be watched in the client (SpielStartenWorkflow opens a running report)
                HeimMatchplan = Copy(heimplan),
                HeimMatchplanEntities = new MatchplanEntities(s.DataPackage, heimplan),
                AuswaertsMatchplan = Copy(gegner.Matchplan),
                AuswaertsMatchplanEntities = new MatchplanEntities(s.DataPackage, gegner.Matchplan),
                HeimTeam = heim.Select(x => new SpielberichtFussballspieler(x)).ToList(),
                AuswaertsTeam = gast.Select(x => new SpielberichtFussballspieler(x)).ToList(),
                HeimTeamName = s.Club.TeamName,
                AuswaertsTeamName = gegner.TeamInfo.TeamName,
                HeimTore = heim.Count == 0 ? 0 : Math.Max(0, Math.Min(5, 1 + diff / 5)),
                AuswaertsTore = gast.Count == 0 ? 0 : Math.Max(0, Math.Min(5, 1 - diff / 5)),
                Events = new List<SpielzugEvent>(),
                Statistic = new Dictionary<Guid, SpielberichtFussballspielerStatistik>(),
                Zuschauereinnahmen = berechnung.EuroProSpiel,
                EarnedTeamXp = berechnung.XpProSpiel * heim.Count
            };
            Tore(bericht, Positionen(heimplan.Aufstellung, heim), bericht.HeimTore, Spielzug.HeimSpielzug, gegner.Matchplan.Aufstellung.Keys.ToList(), bericht.Statistic);
            Tore(bericht, Positionen(gegner.Matchplan.Aufstellung, gast), bericht.AuswaertsTore, Spielzug.AuswaertsSpielzug, heimplan.Aufstellung.Keys.ToList(), new Dictionary<Guid, SpielberichtFussballspielerStatistik>());
            bericht.Events = bericht.Events.OrderBy(x => x.Spielminute).ToList();

            foreach (Fussballspieler spieler in heim)
            {
                SpielberichtFussballspielerStatistik statistik;
                spieler.AddSpielberichtFussballspielerStatistik(bericht.Statistic.TryGetValue(spieler.Id, out statistik) ? statistik : new SpielberichtFussballspielerStatistik());
                spieler.ReduceFrische(-Math.Abs(berechnung.FrischeKostenProSpiel));
                spieler.AddErfahrungspunkte(berechnung.XpProSpiel, s.DataPackage.GetAufwertungEntry(spieler.Talent, spieler.Spielerstaerke));
            }

            s.Add(ServerState.Cash, bericht.Zuschauereinnahmen);
            LootboxHandlers.IncreaseOeffnungsBedingungen(s, LootboxBedingung.Spiele, 1);
            LootboxHandlers.IncreaseOeffnungsBedingungen(s, LootboxBedingung.Tore, bericht.HeimTore);
            s.Spielberichte[bericht.Id] = bericht;
            return bericht;
        }

        private static List<KeyValuePair<Fussballspielerposition, Fussballspieler>> Positionen(Dictionary<Fussballspielerposition, Guid> aufstellung, List<Fussballspieler> team)
        {
            return aufstellung.Where(x => team.Any(f => f.Id == x.Value)).Select(x => new KeyValuePair<Fussballspielerposition, Fussballspieler>(x.Key, team.First(f => f.Id == x.Value))).ToList();
        }

        /// <summary>
        /// Each goal is a move of three phases, as the report's analysis reads it: a pass out of the back, a pass through
        /// the midfield (both against the defending lineup's front and middle) and the shot of the scorer's lineup position
        /// against the goalkeeper. The strongest players score in turn.
        /// </summary>
        private static void Tore(Spielbericht bericht, List<KeyValuePair<Fussballspielerposition, Fussballspieler>> team, int tore, Spielzug spielzug, List<Fussballspielerposition> abwehr, Dictionary<Guid, SpielberichtFussballspielerStatistik> statistik)
        {
            List<KeyValuePair<Fussballspielerposition, Fussballspieler>> schuetzen = team.OrderByDescending(x => x.Value.Spielerstaerke).ThenBy(x => x.Key == Fussballspielerposition.TW).ToList();
            List<Fussballspielerposition> aufbau = team.Select(x => x.Key).Where(x => x != Fussballspielerposition.TW).OrderBy(x => x).ToList();
            abwehr = abwehr.OrderByDescending(x => x).ToList();
            for (int i = 0; i < tore; i++)
            {
                KeyValuePair<Fussballspielerposition, Fussballspieler> schuetze = schuetzen[i % schuetzen.Count];
                int minute = (i + 1) * 90 / (tore + 1) + (spielzug == Spielzug.HeimSpielzug ? 0 : 3);
                bericht.Events.Add(new SpielzugEvent
                {
                    SpielzugEventType = SpielzugEventType.Tor,
                    Spielzug = spielzug,
                    Spielminute = minute,
                    Phases = new List<SpielzugPhaseResult>
                    {
                        Phase(aufbau.Count > 0 ? aufbau[0] : schuetze.Key, abwehr.Count > 0 ? abwehr[0] : Fussballspielerposition.TW),
                        Phase(aufbau.Count > 0 ? aufbau[aufbau.Count / 2] : schuetze.Key, abwehr.Count > 0 ? abwehr[abwehr.Count / 2] : Fussballspielerposition.TW),
                        Phase(schuetze.Key, abwehr.Contains(Fussballspielerposition.TW) || abwehr.Count == 0 ? Fussballspielerposition.TW : abwehr[abwehr.Count - 1])
                    }
                });
                if (!statistik.ContainsKey(schuetze.Value.Id))
                {
                    statistik[schuetze.Value.Id] = new SpielberichtFussballspielerStatistik();
                }

                statistik[schuetze.Value.Id].Tore++;
                statistik[schuetze.Value.Id].ToreMinute.Add(minute);
            }
        }

        private static SpielzugPhaseResult Phase(Fussballspielerposition angriff, Fussballspielerposition abwehr)
        {
            return new SpielzugPhaseResult { Angriff = angriff, Abwehr = abwehr, IsAngriffSuccessful = true };
        }

        private static Spielbericht Leer(Guid id)
        {
            return new Spielbericht
            {
                Id = id,
                State = MatchState.Finished,
                HeimMatchplan = new Matchplan(),
                AuswaertsMatchplan = new Matchplan(),
                HeimMatchplanEntities = new MatchplanEntities(),
                AuswaertsMatchplanEntities = new MatchplanEntities(),
                HeimTeam = new List<SpielberichtFussballspieler>(),
                AuswaertsTeam = new List<SpielberichtFussballspieler>(),
                Events = new List<SpielzugEvent>(),
                Statistic = new Dictionary<Guid, SpielberichtFussballspielerStatistik>(),
                IsBelohnungAbgeholt = true
            };
        }

        private static T Copy<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        #region Liga

        /// <summary>
        /// The club joins a league once its club level unlocks the league: the club and an opponent for each of the seed's
        /// league team names (AnzahlTeamsProLiga teams in all), each a copy of the Weltpokal opponent's team whose players
        /// are one point stronger per place down the list; the match days of the league plan. The league began when the
        /// club joined it, so that its first match days are open to play.
        /// </summary>
        public static void LigaBeitreten(ServerState s)
        {
            LigaKonfiguration konfiguration = s.DataPackage.LigaKonfiguration;
            if (s.Club.CurrentLiga != null || s.Clublevel < konfiguration.LigaFreischaltungClublevel)
            {
                return;
            }

            var liga = new Liga { Id = Guid.NewGuid(), LigaStart = s.Now - konfiguration.ZeitBisHeimspielAnpfeifen(0) };
            liga.Teams.Add(new LigaTeam { TeamId = s.Club.UserId, TeamName = s.Club.TeamName, LigaLevel = s.Club.LigaLevel, Fame = s.Club.FamePunkte });
            foreach (string name in s.LigaTeamnamen.Take(konfiguration.AnzahlTeamsProLiga - 1))
            {
                Gegenspieler gegner = Copy(s.Club.WeltpokalUser.WeltpokalGegenspieler);
                gegner.TeamInfo = new TeamInfo { Id = Guid.NewGuid(), TeamName = name };
                foreach (Fussballspieler spieler in gegner.Fussballspieler)
                {
                    Guid id = Guid.NewGuid();
                    foreach (var position in gegner.Matchplan.Aufstellung.Where(x => x.Value == spieler.Id).Select(x => x.Key).ToList())
                    {
                        gegner.Matchplan.Aufstellung[position] = id;
                    }

                    spieler.Id = id;
                    spieler.TeamId = gegner.TeamInfo.Id;
                    spieler.Spielerstaerke = Math.Max(1, spieler.Spielerstaerke + liga.Teams.Count - konfiguration.AnzahlTeamsProLiga / 2);
                }

                s.LigaGegenspieler[gegner.TeamInfo.Id] = gegner;
                liga.Teams.Add(new LigaTeam { TeamId = gegner.TeamInfo.Id, TeamName = name, LigaLevel = s.Club.LigaLevel });
            }

            liga.GenerateSpieltage(new LigaPlan(liga.Teams.Count));
            s.Club.CurrentLiga = liga;
        }

        /// <summary>
        /// The club's home match of an open match day, against that match day's opponent; the report is kept under the
        /// league match's id, and the match day's other matches are played with it (else an unplayed report).
        /// </summary>
        private static object StartLigaGame(ServerState s, int spieltag)
        {
            Liga liga = s.Club.CurrentLiga;
            LigaSpiel spiel = liga == null ? null : liga.GetLigaspielIfValidToStart(spieltag, s.Club.UserId);
            if (spiel == null || !s.DataPackage.LigaKonfiguration.CanSpielStarten(spieltag, liga.LigaStart, s.Now))
            {
                Spielbericht leer = Leer(Guid.NewGuid());
                leer.State = MatchState.NotStarted;
                return leer;
            }

            Spielbericht bericht = Spiel(s, LigaMatchplan(s, spieltag), LigaGegner(s, spieltag));
            s.Spielberichte.Remove(bericht.Id);
            bericht.Id = spiel.Id;
            s.Spielberichte[bericht.Id] = bericht;
            spiel.SetErgebnis(Tore(bericht.AuswaertsTore), Tore(bericht.HeimTore));
            foreach (LigaSpiel anderes in liga.Spieltage[spieltag].Spiele.Where(x => x.LigaErgebnis == LigaSpielErgebnis.Ungespielt && x != spiel))
            {
                int diff = Staerke(s.LigaGegenspieler[anderes.Heim]) - Staerke(s.LigaGegenspieler[anderes.Auswaerts]);
                anderes.SetErgebnis(Tore(Math.Max(0, Math.Min(5, 1 - diff / 5))), Tore(Math.Max(0, Math.Min(5, 1 + diff / 5))));
            }

            return bericht;
        }

        private static int Staerke(Gegenspieler team)
        {
            return team.Fussballspieler.Sum(x => x.Spielerstaerke);
        }

        private static List<Tor> Tore(int anzahl)
        {
            return Enumerable.Range(0, anzahl).Select(x => new Tor()).ToList();
        }

        private static object GetLigaUpdate(ServerState s, Guid usersCurrentLiga)
        {
            LigaBeitreten(s);
            Liga current = s.Club.CurrentLiga;
            if (current == null)
            {
                return new LigaUpdate { NoLigaExists = true };
            }

            bool isCurrent = current.Id == usersCurrentLiga;
            return new LigaUpdate
            {
                IsCurrent = isCurrent,
                IsPrevious = s.Club.PreviousLiga != null && s.Club.PreviousLiga.Id == usersCurrentLiga,
                IsOutdated = !isCurrent,
                CurrentLiga = current,
                PreviousLiga = s.Club.PreviousLiga
            };
        }

        /// <summary>
        /// The other team of the club's match on a match day (an empty team if the club has none).
        /// </summary>
        private static Gegenspieler LigaGegner(ServerState s, int spieltag)
        {
            Guid id = s.Club.UserId;
            LigaSpiel spiel = s.Club.CurrentLiga == null ? null : s.Club.CurrentLiga.Spieltage.Where(x => x.Tag == spieltag).SelectMany(x => x.Spiele).FirstOrDefault(x => x.IsHeim(id) || x.Auswaerts == id);
            Gegenspieler gegner;
            return spiel != null && s.LigaGegenspieler.TryGetValue(spiel.IsHeim(id) ? spiel.Auswaerts : spiel.Heim, out gegner) ? gegner : new Gegenspieler();
        }

        /// <summary>
        /// A match day's own lineup, starting as a copy of the default one.
        /// </summary>
        private static Matchplan LigaMatchplan(ServerState s, int spieltag)
        {
            if (!s.Club.LigaMatchplan.ContainsKey(spieltag))
            {
                s.Club.LigaMatchplan[spieltag] = Copy(s.Club.DefaultMatchplan);
            }

            return s.Club.LigaMatchplan[spieltag];
        }

        private static object ClaimLigaBelohnung(ServerState s)
        {
            var content = new LootboxContent();
            if (s.Club.CurrentLigaBelohnung != BelohnungsTyp.None)
            {
                content = LootboxHandlers.OpenRef(s, s.DataPackage.LigaKonfiguration.BelohnungKonfiguration.GetLootboxRef(s.Club.CurrentLigaBelohnung));
                s.Club.CurrentLigaBelohnung = BelohnungsTyp.None;
            }

            return s.Give(content);
        }

        #endregion

        #region Weltpokal

        /// <summary>
        /// A Weltpokal match while the Stufe has matches left (else an unplayed report); the history counts it.
        /// </summary>
        private static object StartWeltpokalSpiel(ServerState s)
        {
            WeltpokalUser user = s.Club.WeltpokalUser;
            WeltpokalKonfiguration konfiguration = s.DataPackage.WeltpokalKonfiguration;
            if (!user.HasOpenMatches(konfiguration))
            {
                Spielbericht leer = Leer(Guid.NewGuid());
                leer.State = MatchState.NotStarted;
                return leer;
            }

            Spielbericht bericht = Spiel(s, s.Club.WeltpokalMatchplan, user.WeltpokalGegenspieler);
            user.AddMatch(s.DataPackage, bericht);
            if (user.LeftMatchesToUpdateGegenspieler <= 0)
            {
                user.LeftMatchesToUpdateGegenspieler = Math.Max(1, konfiguration.UpdateGegenspielerPerMatch);
            }

            return bericht;
        }

        private static object BuyZusatzSpiel(ServerState s)
        {
            WeltpokalUser user = s.Club.WeltpokalUser;
            Resource kosten = user.GetZusatzspielKosten(s.DataPackage.WeltpokalKonfiguration);
            if (kosten != null && s.Pay(kosten))
            {
                user.KaufeZusatzspiel();
            }

            return user.WeltpokalGegenspieler;
        }

        private static object ClaimWeltpokalZiel(ServerState s, ClaimWeltpokalZielRequest request)
        {
            WeltpokalUser user = s.Club.WeltpokalUser;
            var belohnung = new WeltpokalZielBelohnung { LootboxContent = new LootboxContent() };
            if (user.ClaimBelohnung(request.WeltpokalZielIndex))
            {
                WeltpokalZiel ziel = s.DataPackage.WeltpokalKonfiguration.GetStufe(user.WeltpokalStufeId).WeltpokalZiele.GetZielByIndex(request.WeltpokalZielIndex);
                belohnung.LootboxContent = s.Give(LootboxHandlers.OpenRef(s, ziel == null ? null : ziel.BelohnungLootboxRef));
            }

            return belohnung;
        }

        #endregion
    }
}
