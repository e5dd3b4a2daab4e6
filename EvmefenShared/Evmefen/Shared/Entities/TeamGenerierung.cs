/*
 * Team generation rules: a team size, a configuration map keyed by player position, and a list of
 * talent configurations. HasError checks them in a fixed order and returns the first failure
 * message, or an empty string when all pass. It checks the minimum team size, one entry per
 * position enum value, null entries, whether the position ranges can produce TeamGroesse players,
 * and whether the talent maxima cover the team. It then checks per-talent minimum coverage and
 * finally each nested configuration's own HasError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TeamGenerierung : IErrorHandling
    {
        public TeamGenerierung()
        {
            //Default
            TeamGroesse = 22;

            // Both collections start empty; HasError needs AnzahlSpieler to hold as many entries
            // as Fussballspielerposition has values.
            AnzahlSpieler = new Dictionary<Fussballspielerposition, TeamPositionConfiguration>();
            SpielerTalente = new List<TeamTalentConfiguration>();
        }

        [DataMember]
        public int TeamGroesse { get; set; }

        [DataMember]
        public Dictionary<Fussballspielerposition, TeamPositionConfiguration> AnzahlSpieler { get; set; }

        [DataMember]
        public List<TeamTalentConfiguration> SpielerTalente { get; set; }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            var keyList = new List<Fussballspielerposition>();
            // Counting the enum values lets the position check follow the enum without a
            // hard-coded number.
            var enumValueCount = Enum.GetValues(typeof (Fussballspielerposition)).Length;

            // Every branch below either assigns errorReason or returns early, so the single return
            // at the end always has a value.
            string errorReason;


            // Checked first, so a size such as 10 fails before any position data is read.
            if (TeamGroesse < 11)
            {
                errorReason = "TeamGenerierung muss mindestens 11 Spieler generieren (TeamGroesse).";
            }
            else
            {
                // Any entry count other than the number of enum values fails here, so every
                // position needs an entry.
                if (AnzahlSpieler.Count != enumValueCount)
                {
                    errorReason = string.Format("TeamGenerierung hat {0} Positionen es muessen aber {1} Positionen sein", AnzahlSpieler.Count, enumValueCount);
                }
                else
                {
                    var maxSum = 0;
                    var minSum = 0;
                    foreach (var keyValuePair in AnzahlSpieler)
                    {
                        // A null configuration returns at once, before its Anzahl is summed.
                        if (keyValuePair.Value == null)
                        {
                            errorReason = string.Format("TeamGenerierung hat fuer Position {0} den Wert null.", keyValuePair.Key);
                            return errorReason;
                        }
                        if (keyList.Contains(keyValuePair.Key))
                        {
                            errorReason = string.Format("TeamGenerierung hat die Position {0} mehrmals.", keyValuePair.Key);
                            return errorReason;
                        }
                        keyList.Add(keyValuePair.Key);

                        // Summing every position's range gives the smallest and largest team the
                        // ranges allow.
                        maxSum += keyValuePair.Value.Anzahl.Max;
                        minSum += keyValuePair.Value.Anzahl.Min;
                    }


                    // TeamGroesse must lie within minSum..maxSum. With ranges 1..2, 3..5 and 4..8
                    // the sums are 8 and 15, so a size of 22 fails here and a size of 11 passes.
                    if (maxSum < TeamGroesse)
						errorReason = string.Format("Es werden {0} Spieler generiert aber nur {1} sind möglich.", TeamGroesse, maxSum);
                    else if (minSum > TeamGroesse)
                        errorReason = string.Format("Es gibt mehr MIN Spieler Anzahl als generiert werden können {0}", maxSum);
                    else
                    {
                        // The maxima of all talent configurations together must also reach
                        // TeamGroesse; an empty SpielerTalente sums to 0 and fails.
                        var maxTalentSum = SpielerTalente.Sum(m => m.Anzahl.Max);
                        if (maxTalentSum < TeamGroesse)
						{
                            errorReason = string.Format("Es werden {0} Spieler generiert aber nur {1} Talente sind möglich.", TeamGroesse, maxTalentSum);
						}
                        else
                        {
                            // For each talent stage, the summed Min of the talent entries with
                            // that stage must be at least the number of positions whose MinTalent
                            // is exactly that stage.
                            foreach (FussballspielerTalentStufe talent in Enum.GetValues(typeof(FussballspielerTalentStufe)))
                            {
                                var talente = SpielerTalente.FindAll(m => m.Talent == talent);
                                var talentRequiredMinCount = 0;
                                var playerRequiredMinCountForTalent = 0;
                                if (talent == FussballspielerTalentStufe.Wenig) continue; //Wenig muss nicht berücksichtigt werden weill es immer zum zuge kommt!
                                foreach (var t in talente)
                                {
                                    talentRequiredMinCount += t.Anzahl.Min;
                                }

                                foreach (var position in AnzahlSpieler)
                                {
                                    if (position.Value.MinTalent == talent)
                                    {
                                        // Counts positions, one per matching entry, not the
                                        // players in each position's range.
                                        playerRequiredMinCountForTalent++;
                                    }
                                }
                                // For example, two positions with this MinTalent against talent
                                // entries whose Min values add to 1 give 2 > 1, which fails.
                                if (playerRequiredMinCountForTalent > talentRequiredMinCount)
                                {
                                    errorReason = "Es gibt weniger Spieler Talente als Spieler mit genau diesem Min Talent " + talent;
                                    return errorReason;
                                }
                            }

                            // The nested checks run only after all aggregate checks pass,
                            // positions first and then talents, each returning the first non-empty
                            // message.
                            foreach (var keyValuePair in AnzahlSpieler)
                            {
                                errorReason = keyValuePair.Value.HasError();
                                if (errorReason != String.Empty)
                                {
                                    return errorReason;
                                }
                            }
                            foreach (var talent in SpielerTalente)
                            {
                                errorReason = talent.HasError();
                                if (errorReason != String.Empty)
                                {
                                    return errorReason;
                                }
                            }

                            // Reached only when every check has passed.
                            errorReason = String.Empty;
                        }
                    }
                }
            }
            return errorReason;
        }
    }
}
