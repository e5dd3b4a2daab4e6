/*
 * Models a football player's stored state: identity, position, strength, freshness (Frische),
 * suspension, experience and training points, skill slots and career statistics, all marked for
 * data-contract serialization. Generate fills a blank player from a FussballspielerReceipt before
 * the player is used. It sets name, avatar, slots and freshness, then position and card factor,
 * then strength, and only at the end the ids. Gameplay code then changes the player through the
 * mutating methods, and most of them return a bool telling whether anything was applied.
 * ModifyFrischeWithErholungseinheit and AddFrische clamp AktuelleFrische to the range 0 to
 * MaximaleFrische, ReduceFrische only clamps at 0, and SetTrainingsablaufState does not clamp at
 * all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Tooling;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Shared.Entities
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Fussballspieler
    {
        /// <summary>
        /// Starts with a default avatar, an empty slot list and both flags false, so a new player
        /// has no null slot list before Generate runs; DataContractSerializer does not call this
        /// constructor when deserializing.
        /// </summary>
        public Fussballspieler()
        {
            Avatar = new FussballspielerAvatar();
            HasGelbeKarte = false;
            IsInKarriereEnde = false;

            FaehigkeitsSlots = new List<FaehigkeitsSlot>();
        }



        /// <summary>
        /// Stays Guid.Empty until Generate succeeds; Generate refuses to run only when both this
        /// and Alter are already set.
        /// </summary>
        [System.Runtime.Serialization.DataMember] public Guid Id { get; set; }
        [System.Runtime.Serialization.DataMember] public Guid TeamId { get; set; }
        /// <summary>
        /// Not a data member, so it is not serialized; it always reports
        /// EntityType.Fussballspieler.
        /// </summary>
        public EntityType Type => EntityType.Fussballspieler;
        [System.Runtime.Serialization.DataMember] public Fussballspielerposition Position { get; set; }
        [System.Runtime.Serialization.DataMember] public string Vorname { get; set; }
        [System.Runtime.Serialization.DataMember] public string Nachname { get; set; }
        [System.Runtime.Serialization.DataMember] public string MessengerId { get; set; }
        [System.Runtime.Serialization.DataMember] public int KarriereendeMit { get; set; }
        [System.Runtime.Serialization.DataMember] public int Alter { get; set; }
        [System.Runtime.Serialization.DataMember] public Land Nationalitaet { get; set; }
        [System.Runtime.Serialization.DataMember] public int Spielerstaerke { get; set; }
        [System.Runtime.Serialization.DataMember] public int AktuelleFrische { get; set; }
        [System.Runtime.Serialization.DataMember] public int MaximaleFrische { get; set; }
        [System.Runtime.Serialization.DataMember] public int Trainingspunkte { get; set; }
        [System.Runtime.Serialization.DataMember] public int Erfahrungspunkte { get; set; }
        /// <summary>
        /// Drawn once in GenerateGameplay from the receipt's generation settings.
        /// </summary>
        [System.Runtime.Serialization.DataMember] public int KartenChancenfaktor { get; set; }
        /// <summary>
        /// A value above zero means the player is suspended; each AussitzenSperrzeit call lowers it
        /// by one.
        /// </summary>
        [System.Runtime.Serialization.DataMember] public int Sperrzeit { get; set; }

        [System.Runtime.Serialization.DataMember] public FussballspielerAvatar Avatar { get; set; }
        [System.Runtime.Serialization.DataMember] public bool HasGelbeKarte { get; set; }
        [System.Runtime.Serialization.DataMember] public FussballspielerTalentStufe Talent { get; set; }

        /// <summary>
        /// A slot counts as unlocked once Spielerstaerke reaches its FreischaltungSpielerstaerke,
        /// and a Faehigkeit of 0 or less marks it as empty (see AddFaehigkeitspunkte).
        /// </summary>
        [System.Runtime.Serialization.DataMember] public List<FaehigkeitsSlot> FaehigkeitsSlots { get; set; }

        [System.Runtime.Serialization.DataMember] public int Einsaetze { get; set; }
        [System.Runtime.Serialization.DataMember] public int Tore { get; set; }
        [System.Runtime.Serialization.DataMember] public int Torvorlagen { get; set; }
        [System.Runtime.Serialization.DataMember] public int GelbeKarten { get; set; }
        [System.Runtime.Serialization.DataMember] public int GelbRoteKarten { get; set; }
        [System.Runtime.Serialization.DataMember] public int RoteKarten { get; set; }

        [System.Runtime.Serialization.DataMember] public DateTime NextGeburtstag { get; set; }
        [System.Runtime.Serialization.DataMember] public bool HasKarriereVerlaengert { get; set; }
        [System.Runtime.Serialization.DataMember] public bool HasGeburtstagAbgeholt { get; set; }

        [System.Runtime.Serialization.DataMember] public bool IsInKarriereEnde { get; set; }

        /// <summary>
        /// Returns the strength and the same slot list object, not a copy, so changes made to the
        /// slots through the result also change this player.
        /// </summary>
        public StaerkeAttributesFussballspieler GetStaerkeAttribute()
        {
            return new StaerkeAttributesFussballspieler
            {
                Staerke = Spielerstaerke,
                FeahigkeitSlots = FaehigkeitsSlots
            };
        }
        /// <summary>
        /// Overwrites strength and replaces the slot list with the attribute's list without checks;
        /// a null attribute throws NullReferenceException.
        /// </summary>
        public void ApplyStaerkeAttribute(StaerkeAttributesFussballspieler attribute)
        {
            Spielerstaerke = attribute.Staerke;
            FaehigkeitsSlots = attribute.FeahigkeitSlots;
        }



        /// <summary>
        /// Starts from the base strength and adds the malus for playing outside Position when a
        /// malus table is given, but never returns less than 1. Example: strength 40 with GetMalus
        /// returning -15 gives 25; with -50 it gives -10, which is raised to 1.
        /// </summary>
        public int CalculateStaerke(Fussballspielerposition position, MalusFussballspielerPositionen malus)
        {
            var staerke = Spielerstaerke;
            if (malus != null)
            {
                if (Position != position)
                {
                    staerke += malus.GetMalus(Position, position);
                }
            }

            if (staerke <= 0)
            {
                staerke = 1;
            }

            return staerke;
        }
        /// <summary>
        /// True only when the requested position differs and the table gives a negative malus; a
        /// null table or a zero or positive malus counts as the right position.
        /// </summary>
        public bool IsFalschePosition(Fussballspielerposition position, MalusFussballspielerPositionen malus)
        {
            var flag = false;
            if (Position != position)
            {
                if (malus != null)
                {
                    if (malus.GetMalus(Position, position) < 0)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// Costs arrive as negative numbers, and zero or positive costs change nothing. Example:
        /// Frische 10 with cost -15 becomes -5, which is clamped to 0.
        /// </summary>
        public void ReduceFrische(int frischeKosten)
        {
            if (frischeKosten >= 0)
            {
                // nothing to do
                return;
            }

            AktuelleFrische += frischeKosten;
            if (AktuelleFrische < 0)
            {
                AktuelleFrische = 0;
            }
        }
        /// <summary>
        /// Accepts the cost in either sign by comparing against its absolute value, so -15 and 15
        /// both need at least 15 freshness.
        /// </summary>
        public bool HasEnoughFrische(int frischeKosten)
        {
            frischeKosten = Math.Abs(frischeKosten);
            var result = AktuelleFrische >= frischeKosten;
            return result;
        }


        /// <summary>
        /// Writes freshness exactly as given, without clamping to 0 or MaximaleFrische, and always
        /// returns true.
        /// </summary>
        public bool SetTrainingsablaufState(int frische, int tp)
        {
            AktuelleFrische = frische;
            if (Trainingspunkte != tp)
            {
                Trainingspunkte = tp;
            }

            return true;
        }

        /// <summary>
        /// Adds frischePerTick times ticks, then caps at MaximaleFrische and then floors at 0.
        /// Example: 20 plus 5 per tick over 3 ticks with a maximum of 30 gives 35, which is capped
        /// to 30.
        /// </summary>
        public bool ModifyFrischeWithErholungseinheit(int frischePerTick, int ticks)
        {
            AktuelleFrische += (frischePerTick * ticks);
            if (AktuelleFrische > MaximaleFrische)
            {
                AktuelleFrische = MaximaleFrische;
            }
            if (AktuelleFrische < 0)
            {
                AktuelleFrische = 0;
            }

            return true;
        }

        /// <summary>
        /// Only positive values are accepted, so this cannot end a suspension; MakeFreshAgain is
        /// what sets Sperrzeit back to 0.
        /// </summary>
        public bool SetSperrzeit(int sperrzeit)
        {
            if (sperrzeit <= 0)
            {
                return false;
            }
            Sperrzeit = sperrzeit;
            return true;
        }

        public bool IsInSperrzeit()
        {
            return Sperrzeit > 0;
        }

        /// <summary>
        /// Serves one unit of suspension per call and returns false once none is left.
        /// </summary>
        public bool AussitzenSperrzeit()
        {
            if (Sperrzeit > 0)
            {
                Sperrzeit -= 1;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Refuses a lower strength. An equal or higher value is stored and resets both experience
        /// and training points to 0, so progress toward the next upgrade starts over.
        /// </summary>
        public bool UpdateSpielerstaerke(int newSpielerstaerke)
        {
            if (Spielerstaerke > newSpielerstaerke)
            {
                return false;
            }
            Spielerstaerke = newSpielerstaerke;
            Erfahrungspunkte = 0;
            Trainingspunkte = 0;
            return true;
        }

        /// <summary>
        /// Caps experience at the entry's BenoetigteErfahrungspunkte and returns false when no
        /// entry is given or the cap is already reached. Example: threshold 100 and current 90;
        /// adding 25 stores 100, adding 5 stores 95.
        /// </summary>
        public bool AddErfahrungspunkte(int erfahrungspunkteToAdd, FussballspielerAufwertungEntry spielerAufwertung)
        {
            if (spielerAufwertung == null || spielerAufwertung.BenoetigteErfahrungspunkte == Erfahrungspunkte)
            {
                return false;
            }

            var threshold = spielerAufwertung.BenoetigteErfahrungspunkte;
            if (threshold <= Erfahrungspunkte + erfahrungspunkteToAdd)
            {
                Erfahrungspunkte = threshold;
            }
            else
            {
                Erfahrungspunkte += erfahrungspunkteToAdd;
            }

            return true;
        }

        /// <summary>
        /// Raises the maximum and refills current freshness to the new maximum.
        /// </summary>
        public bool AddMaxFrische(int maxFrischeToAdd)
        {
            MaximaleFrische += maxFrischeToAdd;
            AktuelleFrische = MaximaleFrische;
            return true;
        }

        /// <summary>
        /// Adds a signed amount and clamps the result to the range 0 to MaximaleFrische.
        /// </summary>
        public bool AddFrische(int frischeToAdd)
        {
            AktuelleFrische += frischeToAdd;
            if (AktuelleFrische > MaximaleFrische) AktuelleFrische = MaximaleFrische;
            if (AktuelleFrische < 0) AktuelleFrische = 0;
            return true;
        }

        /// <summary>
        /// Uses the same capping rule as AddErfahrungspunkte, applied to training points and
        /// BenoetigteTrainingspunkte.
        /// </summary>
        public bool AddTrainingspunkte(int trainingspunkteToAdd, FussballspielerAufwertungEntry spielerAufwertung)
        {
            if (spielerAufwertung == null || spielerAufwertung.BenoetigteTrainingspunkte == Trainingspunkte)
            {
                return false;
            }

            var threshold = spielerAufwertung.BenoetigteTrainingspunkte;
            if (threshold <= Trainingspunkte + trainingspunkteToAdd)
            {
                Trainingspunkte = threshold;
            }
            else
            {
                Trainingspunkte += trainingspunkteToAdd;
            }

            return true;
        }

        /// <summary>
        /// The index is not checked, and an index outside the list makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool SetFaehigkeitspunkte(int index, int punkte)
        {
            FaehigkeitsSlots[index].Faehigkeitspunkte = punkte;
            return true;
        }

        /// <summary>
        /// Replaces the whole slot at the index; the same index rule applies as in
        /// SetFaehigkeitspunkte.
        /// </summary>
        public bool SetFaehigkeitsslotConfiguration(int index, FaehigkeitsSlot slot)
        {
            FaehigkeitsSlots[index] = slot;
            return true;
        }


        /// <summary>
        /// Looks only at unlocked slots, sorted by unlock strength in ascending order. A slot that
        /// already holds faehigkeitId gets the points added and keeps its level. Otherwise the
        /// first empty slot takes the skill at level 1 with the given points. Returns false when
        /// faehigkeit is null or every unlocked slot holds another skill.
        /// </summary>
        public bool AddFaehigkeitspunkte(long faehigkeitId, int punkte, Items.Spielerfaehigkeit faehigkeit)
        {
            if (faehigkeit == null)
            {
                return false;
            }

            var unlockedSlots = FaehigkeitsSlots
                .Where(x => x.FreischaltungSpielerstaerke <= Spielerstaerke)
                .OrderBy(x => x.FreischaltungSpielerstaerke)
                .ToList();

            var sameSlot = unlockedSlots.FirstOrDefault(x => x.Faehigkeit == faehigkeitId);
            if (sameSlot != null)
            {
                sameSlot.Faehigkeitspunkte += punkte;
                return true;
            }

            // Because the list is ordered, the empty slot with the lowest unlock strength is
            // filled first.
            var freeSlot = unlockedSlots.FirstOrDefault(x => x.Faehigkeit <= 0);
            if (freeSlot != null)
            {
                freeSlot.Faehigkeit = faehigkeitId;
                freeSlot.Faehigkeitslevel = 1;
                freeSlot.Faehigkeitspunkte = punkte;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds one match report: goals and assists by their values, each card flag as one, and one
        /// appearance per call.
        /// </summary>
        public bool AddSpielberichtFussballspielerStatistik(SpielberichtFussballspielerStatistik statistik)
        {
            if (statistik == null) return false;

            Tore += statistik.Tore;
            Torvorlagen += statistik.Torvorlagen;
            GelbeKarten += statistik.GelbeKarte ? 1 : 0;
            GelbRoteKarten += statistik.GelbRoteKarte ? 1 : 0;
            RoteKarten += statistik.RoteKarte ? 1 : 0;
            Einsaetze += 1;
            return true;
        }



        /// <summary>
        /// Refuses to overwrite a player whose Alter and Id are both already set. If the receipt's
        /// FussballspielerGenerierung is null, the fields assigned before that check stay changed,
        /// Id and TeamId are not assigned, and false is returned.
        /// </summary>
        public bool Generate(Guid id, Guid teamId, FussballspielerReceipt receipt)
        {
            if (Alter != 0 && Id != Guid.Empty)
            {
                return false;
            }

            GenerateName(receipt.Name);
            Avatar = receipt.Avatar;
            Erfahrungspunkte = 0;
            Trainingspunkte = 0;
            Talent = receipt.TalentStufe;
            FaehigkeitsSlots = receipt.FaehigkeitsSlots;
            KarriereendeMit = receipt.KarriereEndeMit;
            Alter = receipt.SpielerAlter;
            AktuelleFrische = receipt.SpielerFrische;
            MaximaleFrische = receipt.SpielerFrische;
            NextGeburtstag = receipt.SpielerGeburtstag;
            HasGeburtstagAbgeholt = true;
            var flag = GenerateGameplay(receipt.FussballspielerGenerierung);

            if (!flag)
            {
                return false;
            }

            // Applies the receipt's strength only if it is not below the current one, and resets
            // experience and training points again; the result is not checked.
            UpdateSpielerstaerke(receipt.Spielerstaerke);

            // The ids are set last, so Id stays unset on every failed path above.
            Id = id;
            TeamId = teamId;
            return true;
        }

        /// <summary>
        /// Refills freshness to the maximum and clears any suspension.
        /// </summary>
        public void MakeFreshAgain()
        {
            AktuelleFrische = MaximaleFrische;
            Sperrzeit = 0;
        }

        private void GenerateName(NameGenerationResult nameGenerationResult)
        {
            Nachname = nameGenerationResult.Nachname;
            Vorname = nameGenerationResult.Vorname;
            // MessengerId joins the letter-only first and last names with a random number padded
            // to at least four digits; for example "Ab-c", "De f" and 42 give "AbcDef0042".
            MessengerId = CleanName(Vorname) + CleanName(Nachname) + RandomHelper.Generate(1, 9999).ToString("0000");
            Nationalitaet = nameGenerationResult.Nationalitaet;
        }

        /// <summary>
        /// Keeps only characters for which char.IsLetter is true, so spaces, hyphens, apostrophes
        /// and digits are dropped while accented letters stay; a null name throws.
        /// </summary>
        private string CleanName(string name)
        {
            return new string(name.ToCharArray().Where(x => char.IsLetter(x)).ToArray());
        }

        /// <summary>
        /// Fails on a null generation setting; otherwise it sets Position and draws
        /// KartenChancenfaktor through RandomHelper.
        /// </summary>
        private bool GenerateGameplay(FussballspielerGenerierung gameplayGeneration)
        {
            if (gameplayGeneration == null)
            {
                return false;
            }

            Position = gameplayGeneration.Position;
            KartenChancenfaktor = RandomHelper.Generate(gameplayGeneration.KartenChancenfaktor);

            return true;
        }
    }
}
