/*
 * Reports a tutorial coach message together with the tutorial section that was current at
 * construction, and remembers which messages were already reported. Callers check SendEvent first.
 * CreateProperties records the chapter-section-text key in a static list, so later checks for that
 * key return false for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class TutorialAdviceProperties : BaseTrackingProperties
    {
        private TutorialCoach coach;
        private TutorialAbschnitt abschnitt;

        /// <summary>
        /// Static, so it is shared by all instances; entries are only ever added.
        /// </summary>
        private static List<string> eventsSended = new List<string>();

        public TutorialAdviceProperties(TutorialCoach coach)
        {
            this.coach = coach;
            // The section is captured here rather than when properties are built.
            this.abschnitt = IoC.Get<ITutorialRepository>().GetCurrentTutorialAbschnitt();
        }

        /// <summary>
        /// Returns "true" when the Event has never been Send since App Start
        /// Returns "false" has been send since App Start
        /// </summary>
        /// <returns></returns>
        public bool SendEvent()
        {
            try
            {
                return !eventsSended.Contains(GetTutorialKey());
            }
            catch (Exception e)
            {
                // Any failure while building the key, such as a null section or coach, is logged
                // and treated as already sent.
                UnityEngine.Debug.LogException(e);
                return false;
            }
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            #region Addes Message to list

            eventsSended.Add(GetTutorialKey());

            #endregion

            #region Create Outputs

            var retval = new Dictionary<string, object>();
            retval.Add("ChapterID", abschnitt.KapitelId);
            retval.Add("SectionID", abschnitt.Id);
            retval.Add("ContentLocaKey", coach.ContentText);
            retval.Add("TutorAssetID", coach.Typ);
            retval.Add("IsBlocking", coach.IsBlocking);

            #endregion

            return retval;
        }

        private string GetTutorialKey()
        {
            // The key joins chapter, section and content text with dashes, so chapter 2, section 5
            // and text key intro give 2-5-intro.
            return $"{abschnitt.KapitelId}-{abschnitt.Id}-{coach.ContentText}";
        }
    }
}
