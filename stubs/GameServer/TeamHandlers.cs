// The game server's stand-in: /Team, /Fussballspieler and /Tutorial (the squad, its lineups, the club name).
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Evmefen.Shared;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Entities.Spieleralterung;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;

    public static class TeamHandlers
    {
        public static void Register(Routes routes)
        {
            routes.Add("/Team/Get", s => s.Club.Team);
            routes.Add("/Team/GetSpielsystem", s => s.Club.DefaultMatchplan.SpielsystemId);
            routes.Add<ChangeSpielsystemRequest>("/Team/SetSpielsystem", (s, r) => SetSpielsystem(s, s.Club.DefaultMatchplan, r.SpielsystemId));
            routes.Add<ChangeTaktikItemRequest>("/Team/SetTaktikItem", (s, r) => SetTaktikItem(s, s.Club.DefaultMatchplan, r.IsOffensiv, r.SlotIndex, r.TaktikItem));
            routes.Add<ChangeFussballspielerAufstellungRequest>("/Team/SetAufstellung", (s, r) =>
                new SetAufstellungResult { IsSuccessful = SetAufstellung(s, s.Club.DefaultMatchplan, r.Fussballspieler, r.Position) });
            routes.Add<string>("/Team/SetClubname", SetClubname);
            routes.Add<List<Guid>>("/Team/GeburtstageAbholen", GeburtstageAbholen);
            routes.Add<List<Guid>>("/Team/KarriereVerlaengern", KarriereVerlaengern);
            routes.Add<List<Guid>>("/Team/GetFussballspielerKarriereEnde", (s, ids) => s.Retired.Where(x => ids.Contains(x.Id)).ToList());
            routes.Add<Guid>("/Fussballspieler/Aufsteigen", Aufsteigen);
            routes.Add<FaehigkeitAufwertenRequest>("/Fussballspieler/FaehigkeitAufwerten", FaehigkeitAufwerten);
            routes.Add<ChangeTutorialProgressRequest>("/Tutorial/SetTutorialKaitelToFinish", (s, r) =>
            {
                s.Club.TutorialProgress.SetToFinish(r.KapitelId);
                return true;
            });
        }

        #region Lineups (also the Liga's and the Weltpokal's)

        /// <summary>
        /// A formation the club owns; the lineup becomes the best guess for it.
        /// </summary>
        public static SetSpielsystemResult SetSpielsystem(ServerState s, Matchplan matchplan, long spielsystemId)
        {
            Spielsystem spielsystem = s.DataPackage.Spielsystem.FirstOrDefault(x => x.Id == spielsystemId);
            if (spielsystem == null || s.ItemCount(spielsystem.UniqueId) == 0)
            {
                return new SetSpielsystemResult { IsSuccessful = false, Aufstellung = matchplan.Aufstellung };
            }

            matchplan.SpielsystemId = spielsystemId;
            matchplan.Aufstellung = TeamHelper.GetBestGuessAufstellung(s.Club.Team, spielsystem);
            return new SetSpielsystemResult { IsSuccessful = true, Aufstellung = matchplan.Aufstellung };
        }

        /// <summary>
        /// Puts a squad player on a position of the formation (Guid.Empty clears it) and off the position he had, as the
        /// client's aufstellung cache does; the player he replaces leaves the lineup (the client swaps with two calls).
        /// </summary>
        public static bool SetAufstellung(ServerState s, Matchplan matchplan, Guid spielerId, Fussballspielerposition position)
        {
            Spielsystem spielsystem = s.DataPackage.Spielsystem.FirstOrDefault(x => x.Id == matchplan.SpielsystemId);
            bool onPitch = spielsystem != null && spielsystem.Gewichtung.Any(x => x.Position == position && x.Gewichtung > 0);
            if (!onPitch || (spielerId != Guid.Empty && s.Spieler(spielerId) == null))
            {
                return false;
            }

            foreach (var from in matchplan.Aufstellung.Where(x => spielerId != Guid.Empty && x.Value == spielerId).Select(x => x.Key).ToList())
            {
                matchplan.Aufstellung[from] = Guid.Empty;
            }

            matchplan.Aufstellung[position] = spielerId;
            return true;
        }

        public static bool SetTaktikItem(ServerState s, Matchplan matchplan, bool isOffensiv, int slotIndex, long taktikItemId)
        {
            if (taktikItemId != 0 && s.DataPackage.GetTaktikItem(isOffensiv, taktikItemId) == null)
            {
                return false;
            }

            matchplan.SetTaktikItem(isOffensiv, slotIndex, taktikItemId);
            return true;
        }

        #endregion

        /// <summary>
        /// A new club names itself once, as the data package's ClubnameKonfiguration allows; its entry in the league it
        /// joined at login takes the name.
        /// </summary>
        private static object SetClubname(ServerState s, string clubname)
        {
            ClubnameKonfiguration konfiguration = s.DataPackage.ClubnameKonfiguration;
            string name = (clubname ?? string.Empty).Trim();
            string gegner = s.Club.WeltpokalUser.WeltpokalGegenspieler.TeamInfo.TeamName;

            if (!string.IsNullOrEmpty(s.Club.TeamName))
                return SetClubnameResult.ErrorNameAlreadySet;
            if (s.Clublevel < konfiguration.ClublevelRequired)
                return SetClubnameResult.ErrorClublevelTooLow;
            if (name.Length < konfiguration.MinimumLength)
                return SetClubnameResult.ErrorTooShort;
            if (name.Length > konfiguration.MaximumLength)
                return SetClubnameResult.ErrorTooLong;
            if (!Regex.IsMatch(name, "^(?:" + konfiguration.AllowedCharacters + ")$"))
                return SetClubnameResult.ErrorInvalidCharacter;
            if (string.Equals(name, gegner, StringComparison.OrdinalIgnoreCase))
                return SetClubnameResult.ErrorExists;

            s.Club.TeamName = name;
            var ligaTeam = s.Club.CurrentLiga == null ? null : s.Club.CurrentLiga.Teams.FirstOrDefault(x => x.TeamId == s.Club.UserId);
            if (ligaTeam != null)
            {
                ligaTeam.TeamName = name;
            }

            return SetClubnameResult.Ok;
        }

        /// <summary>
        /// Claims the birthdays that passed; a player at his career's end leaves, and his son joins the squad
        /// (the answer: the sons).
        /// </summary>
        private static object GeburtstageAbholen(ServerState s, List<Guid> ids)
        {
            var result = AlterungsHelper.GeburtstageAbholen(ids, s.Club.Team.ToList());
            var sons = new List<Fussballspieler>();
            foreach (Fussballspieler vater in result.FussballspielerKarriereende)
            {
                s.RemoveSpieler(vater);
                s.Retired.Add(vater);
                sons.Add(Nachwuchs(s, vater));
            }

            s.Club.Team.AddRange(sons);
            return sons;
        }

        private static Fussballspieler Nachwuchs(ServerState s, Fussballspieler vater)
        {
            var konfiguration = s.DataPackage.NachwuchsspielerKonfiguration;
            return new Fussballspieler
            {
                Id = Guid.NewGuid(),
                TeamId = s.Club.UserId,
                Position = vater.Position,
                Vorname = vater.Vorname + " Jr.",
                Nachname = vater.Nachname,
                MessengerId = string.Empty,
                Alter = 18,
                KarriereendeMit = vater.KarriereendeMit,
                Nationalitaet = vater.Nationalitaet,
                Spielerstaerke = Math.Max(1, konfiguration.FussballspielerStaerke.Min),
                Talent = vater.Talent,
                AktuelleFrische = vater.MaximaleFrische,
                MaximaleFrische = vater.MaximaleFrische,
                Avatar = vater.Avatar,
                FaehigkeitsSlots = new List<FaehigkeitsSlot> { new FaehigkeitsSlot { FreischaltungSpielerstaerke = 1 } },
                NextGeburtstag = s.Now + s.DataPackage.SpieleralterungKonfiguration.AlterungsIntervall.ToTimeSpan(),
                HasGeburtstagAbgeholt = true
            };
        }

        /// <summary>
        /// The players play one more year.
        /// </summary>
        private static object KarriereVerlaengern(ServerState s, List<Guid> ids)
        {
            foreach (Fussballspieler spieler in s.Club.Team.Where(x => ids.Contains(x.Id)))
            {
                spieler.HasKarriereVerlaengert = true;
                spieler.IsInKarriereEnde = false;
                spieler.KarriereendeMit = Math.Max(spieler.KarriereendeMit, spieler.Alter + 1);
            }

            return true;
        }

        /// <summary>
        /// With full XP and TP a player rises one strength for the step's cost; the club earns its fame.
        /// </summary>
        private static object Aufsteigen(ServerState s, Guid id)
        {
            Fussballspieler spieler = s.Spieler(id);
            FussballspielerAufwertungEntry entry = spieler == null ? null : s.DataPackage.GetAufwertungEntry(spieler.Talent, spieler.Spielerstaerke);
            if (entry == null || spieler.Erfahrungspunkte < entry.BenoetigteErfahrungspunkte || spieler.Trainingspunkte < entry.BenoetigteTrainingspunkte
                || !s.Pay(new Resource(ServerState.Cash, entry.Aufsteigskosten)))
            {
                return false;
            }

            spieler.UpdateSpielerstaerke(spieler.Spielerstaerke + 1);
            s.Club.FamePunkte += entry.ClubLevelPunkte;
            return true;
        }

        /// <summary>
        /// A learnt ability goes one level up, spending its level's points and upgrade costs (as the client counts them).
        /// </summary>
        private static object FaehigkeitAufwerten(ServerState s, FaehigkeitAufwertenRequest request)
        {
            Fussballspieler spieler = s.Spieler(request.FussballspielerId);
            FaehigkeitsSlot slot = spieler == null ? null : spieler.FaehigkeitsSlots.FirstOrDefault(x => x.Faehigkeit == request.FaehigkeitId);
            Spielerfaehigkeit faehigkeit = s.DataPackage.Spielerfaehigkeit.FirstOrDefault(x => x.Id == request.FaehigkeitId);
            FaehigkeitsLevel level = null;
            if (slot == null || faehigkeit == null || !faehigkeit.EffektstaerkeProFaehigkeitslevel.TryGetValue(slot.Faehigkeitslevel, out level)
                || !faehigkeit.EffektstaerkeProFaehigkeitslevel.ContainsKey(slot.Faehigkeitslevel + 1) || slot.Faehigkeitspunkte < level.UpgradePunkte
                || !s.Pay(new Resource(ServerState.Cash, level.UpgradeKosten)))
            {
                return false;
            }

            slot.Faehigkeitslevel++;
            slot.Faehigkeitspunkte -= level.UpgradePunkte;
            s.Club.FamePunkte += level.BelohungClublevelPunkte;
            return true;
        }
    }
}
