/*
 * Root of the tutorial configuration: it holds the chapters, resolves a section by chapter and
 * section id, builds the starting progress and validates all chapters. CreateTutorialProgess gives
 * each chapter that has sections a step pointing at its first section. It then links the progress
 * back to this configuration, which TutorialProgress needs to advance steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities.ErrorHandling;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    [Serializable]
    [DataContract]
    public class TutorialKonfiguration :IErrorHandling
    {
        public TutorialKonfiguration()
        {
            Kapitel = new List<TutorialKapitel>();
        }

        [DataMember]
        public List<TutorialKapitel> Kapitel { get; set; }

        public TutorialAbschnitt GetAbschnitt(int kapitelId, int abschnittId)
        {
            TutorialKapitel kapitel = this.Kapitel.FirstOrDefault(x => x.Id == kapitelId);
            if (kapitel == null)
                return null;

            return kapitel.GetAbschnitt(abschnittId);
        }

        /// <summary>
        /// Pro Kapitel wird der erste Abschnitt in die initiale Step List aufgefuellt.
        /// </summary>
        public TutorialProgress CreateTutorialProgess()
        {
            TutorialProgress progress = new TutorialProgress();
            foreach (var kapitel in Kapitel)
            {
                var step = new TutorialProgressStep();

                step.KapitelId = kapitel.Id;

                // A chapter without sections gets no step, and the step built above is dropped.
                var abschnitt = kapitel.Abschnitte.FirstOrDefault();
                if (abschnitt == null)
                    continue;

                step.AbschnittId = abschnitt.Id;
                // Stamps every section with its chapter id, overwriting whatever value was
                // deserialized.
                foreach (var item in kapitel.Abschnitte)
                    item.KapitelId = kapitel.Id;

                progress.Steps.Add(step);
            }

            // When no chapter holds a section, null is returned instead of an empty progress.
            if (progress.Steps.Count == 0)
                return null;

            progress.TutorialKonfiguration = this;
            return progress;
        }

        public string HasError(DatapackageErrorHandling errorHandling)
        {
            for (var i=0; i < Kapitel.Count; i++)
            {
                var kapitel = Kapitel[i];

                var hasError = kapitel.HasError();
                if (!string.IsNullOrEmpty(hasError))
                {
                    return hasError;
                }
            }

            return string.Empty;
        }
    }
}
