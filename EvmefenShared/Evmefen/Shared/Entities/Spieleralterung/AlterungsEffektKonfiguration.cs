/*
 * Holds an ordered list of age bands, each with a max-freshness bonus, and answers how much bonus
 * applies at one age or in total up to an age. HasError checks each band on its own and then each
 * band against the next. CalculateFrischeBonus adds up the bonus for every age from the start of
 * each band up to the given age. GetFrischeBonusAtAge returns the bonus of the first band that
 * contains a single age. Both lookups walk the list in stored order, so their results depend on
 * the bands being sorted by ascending age.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Spieleralterung
{
    [Serializable]
    [DataContract]
    public class AlterungsEffektKonfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlterungsEffektKonfiguration"/> class.
        /// </summary>
        public AlterungsEffektKonfiguration()
        {
            AlterungsEffekte = new List<AlterungsEffekt>();
        }

        /// <summary>
        /// Gets or sets the alterungs effekte.
        /// </summary>
        /// <value>
        /// The alterungs effekte.
        /// </value>
        [DataMember]
        public List<AlterungsEffekt> AlterungsEffekte { get; set; }

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <returns></returns>
        public string HasError()
        {
            for (int i = 0; i < AlterungsEffekte.Count; i++)
            {
                var alterungsEffekt = this.AlterungsEffekte[i];
                var error = alterungsEffekt.HasError();
                if (error != string.Empty)
                {
                    return error;
                }

                // Only neighbouring bands are compared, and only an exact shared boundary age
                // raises the error. For example, a band 20–25 followed by 25–30 is rejected
                // because both bounds are inclusive and both bands contain 25.
                if(i + 1 < AlterungsEffekte.Count)
                {
                    var nextAlterungEffect = this.AlterungsEffekte[i + 1];

                    var isInnerGroup = (alterungsEffekt.Spieleralter.Max - nextAlterungEffect.Spieleralter.Min) == 0;
                    if(isInnerGroup)
                    {
                        return string.Format("SpieleralterungState, es überschneiden sich Altergruppen, Siehe AlterungsEffektKonfiguration Index {0}", i);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Calculates the frische bonus.
        /// </summary>
        /// <param name="currentAge">The current age.</param>
        /// <returns></returns>
        public int CalculateFrischeBonus(int currentAge)
        {
            int result = 0;
            foreach (var ae in this.AlterungsEffekte)
            {
                var minAge = ae.Spieleralter.Min;
                // The +1 makes the upper bound inclusive, and Math.Min cuts a band off at the
                // current age. For example, with bands 18–20 (bonus 2) and 21–25 (bonus 3), age 23
                // gives 2*(21-18)=6 plus 3*(24-21)=9, a total of 15.
                var maxAge = Math.Min(ae.Spieleralter.Max, currentAge) + 1;
                var ageRange = maxAge - minAge;
                bool isInGroup = currentAge >= ae.Spieleralter.Min;
                if (isInGroup)
                {
                    result += ae.MaxFrischeBonus * ageRange;
                }
                else
                {
                    // Stops at the first band that starts above the age, so any later bands are
                    // never read; this assumes the bands are sorted by ascending Min.
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the frische bonus at age.
        /// </summary>
        /// <param name="age">The age.</param>
        /// <returns></returns>
        public int GetFrischeBonusAtAge(int age)
        {
            foreach (var ae in this.AlterungsEffekte)
            {
                // Both bounds are inclusive, the first band that matches wins, and an age outside
                // every band gets a bonus of 0.
                if (age < ae.Spieleralter.Min)
                    continue;
                if (age > ae.Spieleralter.Max)
                    continue;

                return ae.MaxFrischeBonus;
            }
            return 0;
        }
    }
}
