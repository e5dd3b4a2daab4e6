/*
 * Builds the analytics property set recorded when a world cup season ends for the user.
 * CreateProperties reads the season outcome once from the wrapped user, turns it into an English
 * result label and a predicted new level, and adds the seconds elapsed since the last promotion
 * and last relegation, measured against the clock resolved through IoC. It also copies attempt
 * counts, team strength extremes, purchased bonus games and the highest level reached from the
 * wrapped entity. Finally it adds the highest Spielerstaerke found among all players in the player
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Assets.Evmefen.Framework.Platform;


namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
    class WeltpokalTrackingProperties : BaseTrackingProperties
    {
        /// <summary>
        /// Supplies every value except the current time and the player list; it is set once by the
        /// constructor.
        /// </summary>
        private WeltpokalUserWrapper weltpokalUserWrapper;

        public WeltpokalTrackingProperties(WeltpokalUserWrapper weltpokalUserWrapper)
        {
            this.weltpokalUserWrapper = weltpokalUserWrapper;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var retVal = new Dictionary<string, object>();

            // Read once and reused for both the result label and the new-level calculation.
            // Outcomes other than the three tested here add no WorldCupResult key, but they still
            // reach the unchanged-level branch below.
            WeltpokalBeendetTyp weltpokalResult = weltpokalUserWrapper.GetSeasionBeendetType();

            if (weltpokalResult == WeltpokalBeendetTyp.Aufstieg)
            {
                retVal.Add("WorldCupResult", "Promotion");
            }
            else if (weltpokalResult == WeltpokalBeendetTyp.Klassenerhalt)
            {
                retVal.Add("WorldCupResult", "NotRelegated");
            }
            else if (weltpokalResult == WeltpokalBeendetTyp.Abstieg)
            {
                retVal.Add("WorldCupResult", "Relegated");
            }


            //LastPromotionDuration
            double promotionDuration = -1;
            // DateTime.MinValue means no promotion was stored, so the -1 sentinel stays. Otherwise
            // the gap to now is reported in seconds. Math.Abs keeps it positive even when the
            // stored time lies after now, so 90 minutes either way gives 5400.
            if (weltpokalUserWrapper.Entity.WeltpokalTracking.LastPromotion != DateTime.MinValue)
            {
                TimeSpan delta = IoC.Get<ITime>().GetNow() - weltpokalUserWrapper.Entity.WeltpokalTracking.LastPromotion;
                promotionDuration = Math.Abs(delta.TotalSeconds);
            }
            retVal.Add("LastPromotionDuration", promotionDuration);

            //LastRelegatedDuration
            double relegatedDuration = -1;
            // Same rule as the promotion duration: -1 when no relegation time is stored, otherwise
            // the absolute seconds since it.
            if (weltpokalUserWrapper.Entity.WeltpokalTracking.LastRelegated != DateTime.MinValue)
            {
                TimeSpan delta = IoC.Get<ITime>().GetNow() - weltpokalUserWrapper.Entity.WeltpokalTracking.LastRelegated;
                relegatedDuration = Math.Abs(delta.TotalSeconds);
            }
            retVal.Add("LastRelegatedDuration", relegatedDuration);

            //WCLevelCurrent
            retVal.Add("WCLevelCurrent", weltpokalUserWrapper.Entity.WeltpokalStufeId);
            
            //WCLevelNew
            if (weltpokalResult == WeltpokalBeendetTyp.Aufstieg)
            {
                // Predicts the level after the season. Promotion adds one, so level 4 becomes 5,
                // and relegation subtracts one. No bounds are applied here.
                retVal.Add("WCLevelNew", weltpokalUserWrapper.Entity.WeltpokalStufeId + 1);
            }
            else if(weltpokalResult == WeltpokalBeendetTyp.Abstieg)            
            {
                retVal.Add("WCLevelNew", weltpokalUserWrapper.Entity.WeltpokalStufeId - 1);
            }
            else
            {
                retVal.Add("WCLevelNew", weltpokalUserWrapper.Entity.WeltpokalStufeId);
            }
            
            //AttemptsInCurrentWCLevel
            retVal.Add("AttemptsInCurrentWCLevel", weltpokalUserWrapper.Entity.WeltpokalTracking.AttemptsInCurrentWeltpokalLevel);

            //MaxTeamStrength
            retVal.Add("MaxTeamStrength", weltpokalUserWrapper.Entity.WeltpokalTracking.MaxTeamStrength);

            //MinTeamStrength
            retVal.Add("MinTeamStrength", weltpokalUserWrapper.Entity.WeltpokalTracking.MinTeamStrength);

            //HighestPlayerLevel
            retVal.Add("HighestPlayerLevel", IoC.Get<IFussballspielerRepository>().GetAll().Max(e => e.Spielerstaerke));

            //BonusGamesUsed
            retVal.Add("BonusGamesUsed", weltpokalUserWrapper.Entity.AnzahlGekaufteZusatzSpiele);

            //WCLevelMax
		    retVal.Add("WCLevelMax", weltpokalUserWrapper.Entity.HoechsteStufeAchieved);


            return retVal;
        }
    }
}
