/*
 * Ages players against a point in time, shifts their birthdays, and handles players who collect
 * their birthday. MakeFussballspielerOlder changes each player in place. It moves the birthday
 * forward by the configured interval and applies the talent level's freshness bonus for each new
 * age, then reports the earliest next birthday and the players who reached career end.
 * GeburtstageAbholen marks chosen players as having collected their birthday and moves those at
 * career end out of the team list. GetEarliestGeburtstag and ChangeBirthday give the next due time
 * across a team.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmefen.Shared.Entities.Spieleralterung
{
    /// <summary>
    /// Helper for aging of Spieler.
    /// </summary>
    public static class AlterungsHelper
    {
        /// <summary>
        /// Gets the earliest geburtstag of the Spielers.
        /// </summary>
        /// <param name="fussballspielers">The fussballspielers.</param>
        /// <returns></returns>
        public static DateTime GetEarliestGeburtstag(List<Fussballspieler> fussballspielers)
        {
            // Enumerable.Min throws InvalidOperationException on an empty list, because DateTime
            // is not nullable.
            return fussballspielers.Min(m => m.NextGeburtstag);
        }

        /// <summary>
        /// Makes the fussballspieler older.
        /// </summary>
        /// <param name="fussballspielers">The fussballspielers.</param>
        /// <param name="time">The time.</param>
        /// <param name="altConfig">The alt config.</param>
        /// <param name="config">The config.</param>
        /// <returns></returns>
        public static FussballspielerOlderResult MakeFussballspielerOlder(List<Fussballspieler> fussballspielers, DateTime time, SpieleralterungKonfiguration altConfig, List<FussballspielerTalent> config)
        {
            // The while loop below only ends if this span is positive;
            // SpieleralterungKonfiguration.HasError rejects an interval of zero.
            TimeSpan timeSpan = altConfig.AlterungsIntervall.ToTimeSpan();

            // Stays DateTime.MaxValue when the list is empty.
            DateTime earliestBithday = DateTime.MaxValue;

            List<Fussballspieler> fussballspielerInKarriereEnde = new List<Fussballspieler>();
            for (int i = 0; i < fussballspielers.Count; i++)
            {
                Fussballspieler fussballSpieler = fussballspielers[i];
                // Catches up on every birthday that was missed. For example, with a one-day
                // interval, NextGeburtstag on day 10 and time on day 12, the player ages three
                // times (days 10, 11 and 12) and the next birthday becomes day 13.
                while (time >= fussballSpieler.NextGeburtstag)
                {
                    fussballSpieler.Alter += 1;
                    fussballSpieler.NextGeburtstag += timeSpan;
                    fussballSpieler.HasGeburtstagAbgeholt = false;

                    fussballSpieler.IsInKarriereEnde = fussballSpieler.Alter >= fussballSpieler.KarriereendeMit;
                    if (fussballSpieler.IsInKarriereEnde)
                    {
                        fussballspielerInKarriereEnde.Add(fussballSpieler);
                    }

                    var spielerTalentStufeKonfig = config.FirstOrDefault(m => m.Stufe == fussballSpieler.Talent);
                    // Without a config for this talent level only the bonus is skipped; the age
                    // and the birthday have already moved on.
                    if (spielerTalentStufeKonfig == null)
                        continue;

                    var frischeBonus = spielerTalentStufeKonfig.AlterungsEffektKonfiguration.GetFrischeBonusAtAge(fussballSpieler.Alter);

                    fussballSpieler.AddMaxFrische(frischeBonus);
                }

                if (fussballSpieler.NextGeburtstag < earliestBithday)
                    earliestBithday = fussballSpieler.NextGeburtstag;
            }
            return new FussballspielerOlderResult()
            {
                EarliestBirthday = earliestBithday,
                KarriereEndeSpieler = fussballspielerInKarriereEnde
            };
        }

        /// <summary>
        /// Changes the birthday.
        /// </summary>
        /// <param name="fussballspielers">The fussballspielers.</param>
        /// <param name="span">The span.</param>
        /// <returns></returns>
        public static DateTime ChangeBirthday(List<Fussballspieler> fussballspielers, TimeSpan span)
        {
            // Working in ticks lets Math.Min compare the dates; the result stays DateTime.MaxValue
            // when the list is empty.
            var result = DateTime.MaxValue.Ticks;
            for (int i = 0; i < fussballspielers.Count; i++)
            {
                Fussballspieler fussballSpieler = fussballspielers[i];

                fussballSpieler.NextGeburtstag -= span;
                result = Math.Min(fussballSpieler.NextGeburtstag.Ticks, result);
            }
            return new DateTime(result);
        }

        /// <summary>
        /// Geburtstage the abholen.
        /// </summary>
        /// <param name="holeAb">The spieler ids.</param>
        /// <param name="team">The team.</param>
        /// <returns></returns>
        public static GeburtstagAbholenResult GeburtstageAbholen(List<Guid> holeAb, List<Fussballspieler> team)
        {
            // Team is the caller's own list, not a copy, so removing a player below also shrinks
            // the caller's list.
            GeburtstagAbholenResult r = new GeburtstagAbholenResult()
            {
                Team = team,
            };
            var holeAbSpieler = r.Team.Where(x => holeAb.Contains(x.Id));
            // ToList copies the matches before the loop, because removing items from r.Team while
            // the deferred Where query is being enumerated would throw InvalidOperationException.
            foreach (var spieler in holeAbSpieler.ToList())
            {
                spieler.HasGeburtstagAbgeholt = true;

                if (spieler.IsInKarriereEnde)
                {
                    r.FussballspielerKarriereende.Add(spieler);
                    r.Team.Remove(spieler);
                }
            }

            return r;
        }
    }
}
