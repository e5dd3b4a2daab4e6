/*
 * Tracks a player's tutorial position as one step per unfinished chapter, each naming the next
 * section expected. SetToFinish advances or removes a chapter's step and uses the linked
 * TutorialKonfiguration to decide when the chapter ends, so that link must be set, as
 * CreateTutorialProgess does. The GetTutorialAbschnitt overloads search all configured sections
 * for one that reacts to a backend event, optionally filtered on its completion condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    [Serializable]
    [DataContract]
    public class TutorialProgressStep
    {
        [DataMember]
        public int KapitelId { get; set; }

        [DataMember]
        public int AbschnittId { get; set; }

        public TutorialProgressStep()
        {

        }
    }


    [Serializable]
    [DataContract]
    public class TutorialProgress
    {
        public TutorialProgress()
        {
            Steps = new List<TutorialProgressStep>();
        }

        [DataMember]
        public TutorialKonfiguration TutorialKonfiguration { get; set; }

        [DataMember]
        public List<TutorialProgressStep> Steps { get; set; }

        public bool SetToFinish(int kapitelId)
        {
            // Removing the chapter's step marks the chapter finished; the result is false when no
            // step existed for that chapter.
            return Steps.RemoveAll(x => x.KapitelId == kapitelId) > 0;
        }

        // Mitmachaktion komplett abgeschlossen
        public bool SetAllToFinish()
        {
            Steps.Clear();
            return true;
        }

        public bool SetToFinish(int kapitelId, int abschnittId, bool ignoreCheckForBackendEvent)
        {
            TutorialProgressStep step = Steps.FirstOrDefault(x => x.KapitelId == kapitelId);
            if (step == null)
                return false;

            // Rejects completing a section that comes before the expected one; a later id is
            // accepted and skips ahead.
            if (step.AbschnittId > abschnittId)
                return false; /// Out an Order.

            if (TutorialKonfiguration == null)
                return false;

            TutorialKapitel kapitel = TutorialKonfiguration.Kapitel.FirstOrDefault(x => x.Id == kapitelId);
            if (kapitel == null)
                return false;

            if (kapitel.IsTutorialFinished(abschnittId, ignoreCheckForBackendEvent))
                return this.SetToFinish(kapitelId);

            // The next expected id is the finished id plus one, so section ids within a chapter
            // are treated as consecutive. Example: finishing 2 makes 3 the expected section.
            step.AbschnittId = abschnittId + 1;
            return true;
        }

        public TutorialAbschnitt GetTutorialAbschnitt(BackendEvent backendEvent)
        {
            return GetTutorialAbschnitt(backendEvent, null);
        }

        public TutorialAbschnitt GetTutorialAbschnittGebaeude(BackendEvent backendEvent, string gebaeudeUniqueId)
        {
            return GetTutorialAbschnitt(backendEvent, bedingung => bedingung != null && bedingung.GebaeudeUniqueId == gebaeudeUniqueId);
        }

        public TutorialAbschnitt GetTutorialAbschnittTrainingItem(BackendEvent backendEvent, string trainingItemId)
        {
            return GetTutorialAbschnitt(backendEvent, bedingung => bedingung != null && bedingung.TrainingItemUniqueId == trainingItemId);
        }

        public TutorialAbschnitt GetTutorialAbschnitt(BackendEvent backendEvent, Func<TutorialAbschnittAbschlussBedingung, bool> checkIfCorrectAbschnitt)
        {
            // Searches chapter by chapter and then section by section in list order, and the first
            // match wins. Steps is not consulted, so finished chapters are searched too.
            // TutorialKonfiguration must be set.
            foreach (TutorialKapitel kapitel in this.TutorialKonfiguration.Kapitel)
            {
                foreach (TutorialAbschnitt abschnitt in kapitel.Abschnitte)
                {
                    if (!abschnitt.BackendEvents.Contains(backendEvent))
                        continue;

                    if (checkIfCorrectAbschnitt == null ||
                        (abschnitt.AbschlussBedingung != null && checkIfCorrectAbschnitt(abschnitt.AbschlussBedingung)))
                    {
                        return abschnitt;
                    }
                }
            }

            return null;
        }
    }
}
