/*
 * Prices football players on the transfer market from the DataPackage's
 * TransfermarktPreisKonfiguration and talent data. All three public price methods start from one
 * base price from GetPriceOfFussballspieler, which combines a strength value, an ability value, an
 * age modifier, a position and talent modifier, the cash factor and an upgrade sum. Each public
 * method then scales that base by a 1000-based modifier where it applies and rounds it with
 * RoundPrice to Rundungsstelle leading digits. An exception, or a result that is not positive,
 * yields a fixed fallback amount instead of a price.
 */
using System;
using System.Linq;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    public static class TransfermarktCalculator
    {
        public static Resource GetSoftCurrencyKaufPrice(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            try
            {
                var actual = GetPriceOfFussballspieler(fussballspieler, dataPackage);
                actual = RoundPrice(actual, dataPackage.TransfermarktPreisKonfiguration.Rundungsstelle);

                // Zero or negative rounded prices are replaced by the same fixed fallback amount
                // that the catch block returns.
                return new Resource(ResourceType.Euro, actual > 0 ? actual : 101010101);
            }
            catch(Exception e)
            {
                return new Resource(ResourceType.Euro, 101010101);
            }
        }

        public static Resource GetHardCurrencyKaufPrice(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            try
            {
                var pricePlayer = GetPriceOfFussballspieler(fussballspieler, dataPackage);

                // The price is scaled by 1000 divided by CoinsModifikator, so a modifier of 2000
                // halves it. It is then truncated to a whole number before rounding.
                var goldkostenmodifikator = 1000d / dataPackage.TransfermarktPreisKonfiguration.CoinsModifikator;
                double price = (int)(pricePlayer * goldkostenmodifikator);

                var actual = RoundPrice(price, dataPackage.TransfermarktPreisKonfiguration.Rundungsstelle);
                return new Resource(ResourceType.PrilazaCoins, actual > 0 ? actual : 101010101);
            }
            catch (Exception e)
            {
                return new Resource(ResourceType.PrilazaCoins, 101010101);
            }
        }

        public static Resource GetVerkaufPrice(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            try
            {
                var actual = GetPriceOfFussballspieler(fussballspieler, dataPackage);
                // Scales the base price by 1000 divided by VerkaufsModifkator, so a modifier of
                // 4000 gives a quarter of the base price.
                var verkaufsmodifikator = 1000d / dataPackage.TransfermarktPreisKonfiguration.VerkaufsModifkator;
                var price = actual * verkaufsmodifikator;

                var rounded = RoundPrice(price, dataPackage.TransfermarktPreisKonfiguration.Rundungsstelle);
                // Unlike the purchase prices, the sale price falls back to a negative amount.
                return new Resource(ResourceType.Euro, rounded > 0 ? rounded : -101010101);
            }
            catch (Exception e)
            {
                return new Resource(ResourceType.Euro, -101010101);
            }
        }

        /// <summary>
        /// Round a number at a given position of significance.
        /// </summary>

        public static int RoundPrice(double price, int digits)
        {
            // Calculate how much to the left digits of the price are
            var numberDigits = ("" + (int)price).Length;

            // Account for case, where digits > numberDigits
            var pow = (numberDigits - digits);
            // For example, price 12345 with digits 2 gives numberDigits 5 and pow 3, so round is
            // 1000 and the result is 12000. With digits 7, pow would be -2 and is clamped to 0, so
            // round is 1 and the price is only rounded to a whole number.
            pow = Math.Max(0, pow);

            // Calculate the number to round after. 1, 10, 100, ..
            var round = Math.Pow(10, pow);

            if (round <= 0)
            {
                return (int)Math.Round(price, MidpointRounding.AwayFromZero);
            }

            // Switch to percentage view. Then to rounded price. Then back.
            return (int)(Math.Round(price / round, MidpointRounding.AwayFromZero) * round);
        }

        /*
        * Ausrechnen des Preises eines Charakters.
        */

        private static int GetPriceOfFussballspieler(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            double staerkewert = GetStaerkeWert(fussballspieler, dataPackage);
            double faehigkeitswert = GetFaehigkeitswert(fussballspieler, dataPackage);
            double altersmod = GetAltersmod(fussballspieler, dataPackage);
            double eigenschaftenmod = GetEigenschaftenmod(fussballspieler, dataPackage);
            int cashfaktor = dataPackage.TransfermarktPreisKonfiguration.Cashfaktor;
            int aufwertungswert = GetAufwertungswert(fussballspieler, dataPackage);

            // For example, a strength value of 10, an ability value of 5, an age modifier of 0.5,
            // a property modifier of 1 and a cash factor of 100 give 750. The upgrade value is
            // then added and the sum is truncated to int.
            int price = (int)(((staerkewert + faehigkeitswert) * altersmod * eigenschaftenmod * cashfaktor) + aufwertungswert);

            return price;
        }

        /*
        * Ausrechnen des Stärkewertes
        */

        private static double GetStaerkeWert(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            var config = dataPackage.TransfermarktPreisKonfiguration;
            // A strength level with no StaerkeWert entry contributes nothing to the price.
            if (!config.StaerkeWert.ContainsKey(fussballspieler.Spielerstaerke))
                return 0;

            var staerkewert = config.StaerkeWert[fussballspieler.Spielerstaerke];
            // A StaerkeWert entry of 40 with StaerkewertModifikator 2000 is multiplied by 0.5,
            // giving 20.
            double divisor = (double)1000 / config.StaerkewertModifikator;
            double staerkewertResult = staerkewert * divisor;
            return staerkewertResult;
        }

        /*
        * Ausrechnen des Fähigkeitswertes
        */

        private static double GetFaehigkeitswert(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            var config = dataPackage.TransfermarktPreisKonfiguration;
            var charakterFaehigkeiten = dataPackage.Spielerfaehigkeit;

            int point = 0;
            foreach (var slot in fussballspieler.FaehigkeitsSlots)
            {
                Spielerfaehigkeit faehigkeit = charakterFaehigkeiten.FirstOrDefault(x => x.Id == slot.Faehigkeit);
                // Slots whose ability id is not in the DataPackage are skipped.
                if (faehigkeit == null) continue;

                switch (faehigkeit.Typ)
                {
                    case Fähigkeitstyp.Mitspieler:
                        // An ability aimed at teammates is weighted by how many positions it
                        // lists, so 3 positions at level 2 give 6 points. A self-targeted ability
                        // gives only its level, and any other type gives nothing.
                        point += faehigkeit.Position.Count * slot.Faehigkeitslevel;
                        break;
                    case Fähigkeitstyp.SichSelbst:
                        point += slot.Faehigkeitslevel;
                        break;
                    default:
                        break;
                }
            }

            var fw = (double)point * (1000d / config.FaehigkeitenModifikator);
            return fw;
        }

        /*
        * Ausrechnen des Altersmodifikators
        */

        private static double GetAltersmod(Fussballspieler fussballspieler, DataPackage dataPackage)
        {
            var charakterTalent = GetDataPackageTalent(fussballspieler, dataPackage);
            // The modifier is the share of the career left between the player's age and the
            // talent's maximum career end. For example, with a maximum of 35, age 25 and base age
            // 18, the result is 10 / 17, about 0.59. It is 1 at base age, 0 at the maximum age,
            // and negative beyond it.
            var zaehler = charakterTalent.KarriereEndeConfiguration.KarriereEnde.Max - fussballspieler.Alter;
            var nenner = charakterTalent.KarriereEndeConfiguration.KarriereEnde.Max - charakterTalent.BasisAlter;

            var isch = ((double)zaehler / (double)nenner);
            return isch;
        }

        /*
        * Ausrechnen der Eigenschaftenmodifikatoren
        */

        private static double GetEigenschaftenmod(
            Fussballspieler fussballspieler,
            DataPackage dataPackage)
        {
            var config = dataPackage.TransfermarktPreisKonfiguration;
            // The position is normalized before the lookup, so the dictionary is keyed by
            // normalized positions.
            double positionWert = config.PositionsModifikator[fussballspieler.Position.Normalize()];
            double talentWert = config.TalentModifikator[fussballspieler.Talent];
            // Both lookups are divided into 1000, so values of 1000 leave the price unchanged and
            // 500 doubles it for that factor.
            return 1000 / positionWert * (1000 / talentWert);
        }

        /*
        * Ausrechnen des Aufwertungswertes
        */

        private static int GetAufwertungswert(Fussballspieler fussballspieler, DataPackage dataPackage)
        {
            var charakterTalent = GetDataPackageTalent(fussballspieler, dataPackage);
            int val = 0;
            // Sums the upgrade costs of every level below the current strength. Strength 4 adds
            // the entries for levels 1, 2 and 3, and strength 1 or less adds nothing.
            for (int i = 1; i < fussballspieler.Spielerstaerke; i++)
            {
                var aufstiegsEntry = charakterTalent.FussballspielerAufwertung[i];
                if (aufstiegsEntry == null) continue;

                val += aufstiegsEntry.Aufsteigskosten;
            }
            // The upgrade sum is scaled by 1000 divided by AufwertungsModifikator and truncated to
            // int.
            int endwert = (int)(val * (1000d / dataPackage.TransfermarktPreisKonfiguration.AufwertungsModifikator));
            return endwert;
        }

        private static FussballspielerTalent GetDataPackageTalent(Fussballspieler fussballspieler, DataPackage dataPackage)
        {
            // Picks the first talent definition whose Stufe matches the player's talent, or null
            // if none matches.
            return dataPackage.FussballspielerTalente.FirstOrDefault(t => t.Stufe == fussballspieler.Talent);
        }
    }
}
