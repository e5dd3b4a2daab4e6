/*
 * Groups a chapter's sections and looks them up by event or by id in list order, returning null
 * when nothing matches. It also decides whether the chapter is done after a given section, and it
 * validates sections in order, stopping at the first error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    [Serializable]
    [DataContract]
    public class TutorialKapitel
    {
        public TutorialKapitel()
        {
            Abschnitte = new List<TutorialAbschnitt>();
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public List<TutorialAbschnitt> Abschnitte { get; set; }

        [DataMember]
        public TutorialKapitelVorbedingung Vorbedingung { get; set; }

        public TutorialAbschnitt GetAbschnitt(BackendEvent backendEvent)
        {
            return Abschnitte.FirstOrDefault(x => x.HasBackendEvent(backendEvent));
        }

        public TutorialAbschnitt GetAbschnitt(int abschnittId)
        {
            return Abschnitte.FirstOrDefault(x => x.Id == abschnittId);
        }

        public bool IsTutorialFinished(int abschnittId, bool ignoreCheckForBackendEvent)
        {
            // Finished when no section with a higher id still waits for a real event, and with
            // ignoreCheckForBackendEvent any higher id blocks it. Example: ids 1, 2 and 3, where
            // only 3 has an event: abschnittId 2 is not finished, abschnittId 3 is finished.
            return !Abschnitte.Any(x => (x.Id > abschnittId) && (x.HasBackendEvent() || ignoreCheckForBackendEvent));
        }

        public string HasError()
        {
            for (var i = 0; i < Abschnitte.Count; i++)
            {
                var abschnitt = Abschnitte[i];

                var hasError = abschnitt.HasError();
                if (!string.IsNullOrEmpty(hasError))
                {
                    return hasError;
                }
            }

            return string.Empty;
        }
    }
}
