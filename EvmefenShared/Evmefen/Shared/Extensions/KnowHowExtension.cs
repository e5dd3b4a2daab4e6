/*
 * Resolves a duel between two KnowHow kinds as a rock-paper-scissors cycle in which each kind has
 * the advantage over exactly one other.
 */
using System.Collections.Generic;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Extensions
{
    public static class KnowHowExtension
    {
        private static readonly Dictionary<KnowHow, KnowHow> KnowHowRules = new Dictionary<KnowHow, KnowHow>()
        {
            {KnowHow.Kraft, KnowHow.Psychologie},
            {KnowHow.Psychologie, KnowHow.Technik},
            {KnowHow.Technik, KnowHow.Kraft}
        };

        public static KnowHowZweikampf Check(this KnowHow knowHowToCheck, KnowHow knowHowOther)
        {
            if (knowHowToCheck == knowHowOther) return KnowHowZweikampf.Gleich;

            // Kraft against Psychologie gives Vorteil, while Psychologie against Kraft gives
            // Nachteil; a different KnowHow outside the three keys throws KeyNotFoundException.
            if (KnowHowRules[knowHowToCheck] == knowHowOther) return KnowHowZweikampf.Vorteil;

            return KnowHowZweikampf.Nachteil;
        }
    }
}
