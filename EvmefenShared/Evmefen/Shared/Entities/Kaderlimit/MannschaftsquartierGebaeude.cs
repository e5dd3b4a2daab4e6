/*
 * Defines a building whose data sets a minimum number of footballers per position and a squad
 * limit per building stage. HasError runs the base Gebaeude checks first, then checks this data,
 * and returns the first problem it finds or an empty string. CheckKaderLimit compares a team with
 * the position minimums and reports each shortfall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.Kaderlimit
{
    [DataContract]
    public class MannschaftsquartierGebaeude : Gebaeude
    {
        public override GebaeudeTyp GebaeudeTyp
        {
            get { return GebaeudeTyp.Feature; }
        }

        [DataMember]
        public Dictionary<Fussballspielerposition, int> MinimumPositionLimit { get; set; }

        [DataMember]
        public List<int> GebaeudeStufeKaderlimit { get; set; }

        public override string HasError (DatapackageErrorHandling datapackageErrorHandling)
        {
            var error = base.HasError (datapackageErrorHandling);
            if(!string.IsNullOrEmpty(error)) {
                return error;
            }

            // Limits must be positive, so zero and negative values both fail here.
            var list = MinimumPositionLimit.Values.ToList();
            if(list.FindAll(m=>m<=0).Count > 0) {
                return "Kaderlimit.Minimum Position Limit has position with 0 limit";
            }

            if (GebaeudeStufeKaderlimit.Count (m => m <= 0) > 0)
            {
                return "Kaderlimit.GebaeudeStufeKaderlimit Stufe with 0 Fussballspieler";
            }

            // Keys must already be in their Normalize() form, because CheckKaderLimit looks up
            // limits by normalized position.
            foreach (var keyValuePair in MinimumPositionLimit) {
                if(keyValuePair.Key != keyValuePair.Key.Normalize()) {
                    return string.Format("The Fussballspielerposition {0} is not allowed to be used anymore!", keyValuePair.Key);
                }
            }

            return string.Empty;
        }

        public Dictionary<Fussballspielerposition, int> CheckKaderLimit (List<Fussballspieler> team)
        {
            var missingPositions = new Dictionary<Fussballspielerposition, int> ();
            var postitions = new Dictionary<Fussballspielerposition, int> ();
            // Counts players per normalized position, so players whose positions normalize to the
            // same value are counted together.
            foreach (var fussballspieler in team) {
                var fussballspielerPosition = fussballspieler.Position.Normalize ();
                if (postitions.ContainsKey (fussballspielerPosition)) {
                    postitions[fussballspielerPosition]++;
                }
                else {
                    postitions[fussballspielerPosition] = 1;
                }
            }

            // Team positions that have no minimum are ignored. For example, a minimum of 3 with 1
            // player gives 1 - 3 = -2, so that position is reported as missing 2. An empty team
            // reports every minimum in full.
            foreach (var position in MinimumPositionLimit.Keys.Select(x=>x.Normalize())) {
                var missingCount = 0;
                if(!postitions.ContainsKey(position)) {
                    postitions[position] = 0;
                }

                missingCount += postitions[position];
                missingCount -= MinimumPositionLimit[position];
                if (missingCount < 0) {
                    missingPositions[position] = Math.Abs (missingCount);
                }
            }

            return missingPositions;
        }
    }
}
