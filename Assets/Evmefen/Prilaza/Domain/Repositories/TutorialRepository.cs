/*
 * Holds the cached TutorialProgress and answers tutorial queries from it. The current section is
 * the one named by the first remaining step; when that step's section id is 1, the chapter's
 * precondition must also pass. Coach lookup scans that section's steps. SetToFinish marks a
 * section finished locally, and when the section completes its chapter it also queues a command to
 * report this to the server. SetToFinish, GetCoachByScreenTyp and GetCurrentTutorialAbschnitt read
 * cache.Data without a null check, so SetCache with non-null progress must come first.
 */
using System.Linq;
using Evmefen.Prilaza.Commands.Training;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Tutorials;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class TutorialRepository : ITutorialRepository
    {
        private readonly Cache<TutorialProgress> cache = new Cache<TutorialProgress>();

        public TutorialRepository()
        {
        }

        /// <summary>
        /// A null argument is ignored, leaving any earlier progress in the cache.
        /// </summary>
        public virtual void SetCache(TutorialProgress tutorialProgress)
        {
            if (tutorialProgress == null)
            {
                return;
            }

            cache.Data = tutorialProgress;
        }

        public TutorialProgressWrapper GetWrapper()
        {
            return new TutorialProgressWrapper(cache.Data);
        }

        public void SetToFinish(TutorialAbschnitt tutorialAbschnitt)
        {
            if (tutorialAbschnitt == null)
            {
                return;
            }

            // send server that the kapitel can be finished
            if (tutorialAbschnitt.CompleteTutorialKapitel)
            {
                // If the chapter id is not in the configuration, the error is logged and the
                // method returns before the local finish below, so nothing is marked.
                var kapitel = cache.Data.TutorialKonfiguration.Kapitel.FirstOrDefault(x => x.Id == tutorialAbschnitt.KapitelId);
                if (kapitel == null)
                {
                    Debug.LogError("Tutorial Kapitel can not be finished, kapitel id: " + tutorialAbschnitt.KapitelId);
                    return;
                }

                var request = new ChangeTutorialProgressRequest
                {
                    KapitelId = kapitel.Id,
                    TeamnameOrSupportId = IoC.Get<ISettingsRepository>().GetSupportId()
                };

                // The command is only queued: the local finish below runs at once whatever the
                // server answers, and a failed call only raises an HTTP error notification.
                IoC.Get<ICommandPipeline>().Add(new SetTutorialProgressCommand(request, hasSuccess =>
                {
                    if (!hasSuccess)
                    {
                        IoC.Get<Framework.Platform.EventSystem.IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                    }
                }));
            }

            cache.Data.SetToFinish(
                tutorialAbschnitt.KapitelId,
                tutorialAbschnitt.Id,
                true);
        }

        /// <summary>
        /// Returns the coach of the first step in the current section that matches both the screen
        /// type and the blocking flag, skipping steps without a coach; returns null if nothing
        /// matches or no section is current.
        /// </summary>
        public TutorialCoach GetCoachByScreenTyp(ScreenTyp typ, bool isBlocking)
        {
            TutorialAbschnitt currentSection = GetCurrentTutorialAbschnitt();
            if (currentSection == null)
            {
                return null;
            }

            foreach (var schritt in currentSection.Schritte)
            {
                TutorialCoach coach = schritt.Coach;
                if (coach == null)
                {
                    continue;
                }

                if (coach.CoachOnScreen == typ && coach.IsBlocking == isBlocking)
                {
                    return coach;
                }
            }

            return null;
        }

        public TutorialAbschnitt GetCurrentTutorialAbschnitt()
        {
            // The first remaining step decides the current section, so the order of Steps matters.
            TutorialProgressStep step = cache.Data.Steps.FirstOrDefault();

            if (step == null)
            {
                return null;
            }

            // The chapter precondition is checked only when the step's section id is 1; for
            // example, a Clublevel precondition of 5 at club level 3 returns null here.
            if (step.AbschnittId == 1)
            {
                var kapitelToCheck = cache.Data.TutorialKonfiguration.Kapitel.FirstOrDefault(x => x.Id == step.KapitelId);

                if (!CanStartTutorialKapitel(kapitelToCheck))
                {
                    return null;
                }
            }

            return cache.Data.TutorialKonfiguration.GetAbschnitt(step.KapitelId, step.AbschnittId);
        }

        public bool HasUnfinishedTutorials()
        {
            return cache.Data != null && cache.Data.Steps.Count > 0;
        }

        /// <summary>
        /// Returns true when there is no precondition or its type is None or any unlisted value;
        /// Clublevel passes when the club level is at least the required one, so level 5 against a
        /// requirement of 5 passes.
        /// </summary>
        private bool CanStartTutorialKapitel(TutorialKapitel kapitel)
        {
            TutorialKapitelVorbedingung tutorialKapitelVorbedingung = kapitel.Vorbedingung;
            if (tutorialKapitelVorbedingung == null)
            {
                return true;
            }

            TutorialKapitelVorbedingungTyp typ = tutorialKapitelVorbedingung.KapitelVorbedingungTyp;
            switch (typ)
            {
                case TutorialKapitelVorbedingungTyp.None:

                    return true;
                case TutorialKapitelVorbedingungTyp.Clublevel:

                    int clubLevel = IoC.Get<IClublevelRepository>().Get();
                    return clubLevel >= tutorialKapitelVorbedingung.Clublevel;
                case TutorialKapitelVorbedingungTyp.SpielerAufwertbar:

                    return IoC.Get<IFussballspielerRepository>().HasAnyFussballSpielerAufwertbar();
            }

            return true;
        }
    }
}
