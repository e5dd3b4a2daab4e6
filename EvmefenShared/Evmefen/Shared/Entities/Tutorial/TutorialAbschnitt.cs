/*
 * Describes one tutorial section: its chapter, completion condition, the backend events that
 * advance it, a client event and its steps. HasBackendEvent tells whether the section reacts to
 * any real event or to a given one. HasError validates the section and returns an empty string
 * when it passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    [Serializable]
    [DataContract]
    public class TutorialAbschnitt
    {
        public TutorialAbschnitt()
        {
            // Starts with an empty event list so that both HasBackendEvent overloads can run Any
            // on a newly built section; Schritte gets no default and stays null until it is set.
            BackendEvents = new List<BackendEvent>();
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int KapitelId { get; set; }

        [DataMember]
        public TutorialAbschnittAbschlussBedingung AbschlussBedingung { get; set; }

        [DataMember]
        public List<BackendEvent> BackendEvents { get; set; }

        [DataMember]
        public ClientEvent ClientEvent { get; set; }

        [DataMember]
        public List<TutorialSchritt> Schritte { get; set; }

        [DataMember]
        public bool CompleteTutorialKapitel { get; set; }

        public bool HasBackendEvent()
        {
            // True only if at least one listed event differs from BackendEvent.None, so a list
            // holding only None counts as having no event.
            return BackendEvents.Any(x => x != BackendEvent.None);
        }

        public bool HasBackendEvent(BackendEvent backendEvent)
        {
            return BackendEvents.Any(x => x == backendEvent);
        }

        public string HasError()
        {
            // A section whose condition names the literal any training item and that starts a
            // training skips the chapter-completion check below.
            bool allTraining = AbschlussBedingung?.TrainingItemUniqueId == "any" &&
                        BackendEvents != null && BackendEvents.Any(m => m == BackendEvent.StartTraining);
            if (allTraining)
            {
                // ignorieren
                return String.Empty;
            }

            if ((BackendEvents.Count > 0) && CompleteTutorialKapitel)
            {
                return "Please disable CompleteTutorialKapitel on Kapitel " + KapitelId +
                       ", CompleteTutorialKapitel only allowed without backend event ";
            }

            /// alles ok.
            return string.Empty;
        }
    }
}
