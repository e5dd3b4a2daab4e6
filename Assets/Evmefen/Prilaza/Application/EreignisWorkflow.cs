/*
 * Shows a single match-report event from a SpielzugResult once its controller has loaded. A
 * top-level card event takes precedence over a goal, so a goal is shown only when there is no
 * top-level card. Card events in Phase1 to Phase3 are then shown as well, each independently, so
 * one result can show several cards. After that the skip timer starts. When the workflow exits, it
 * notifies the report that the event has ended.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Prilaza.Presentation.Features.Spielbericht.Ereignis;
using Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
    public class EreignisWorkflow : ControllerWorkflow<EreignisController>
    {
        public SpielzugResult SpielzugResult { get; set; }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The controller needs the result before base.ControllerLoaded runs and before any
            // Show call.
            Controller.Init(SpielzugResult);

            base.ControllerLoaded(isFinishedCallback);

            // The side is taken from whose move it was. It is applied to the goal and to every
            // card, including the phase cards.
            bool isHeimKarte = SpielzugResult.Spielzug == Spielzug.HeimSpielzug;
            if (SpielzugResult.KartenEvent != null)
            {
                // If a top-level card exists, the goal branch below is skipped even when
                // Torschuetze is also set.
                ShowKartenEvent(SpielzugResult.Minute, SpielzugResult.KartenEvent, isHeimKarte);
            }
            else if (SpielzugResult.Torschuetze != null)
            {
                // Tor
                Controller.ShowTor(SpielzugResult.Torschuetze.Entity, SpielzugResult.HeimTore,
                    SpielzugResult.AuswaertsTore, SpielzugResult.Minute, isHeimKarte);
            }

            // The phase checks are not tied to the branch above, so, for example, a goal in the
            // main result plus a card in Phase2 shows both. Every card uses the result's single
            // Minute.
            if (SpielzugResult.Phase1 != null && SpielzugResult.Phase1.KartenEvent != null)
            {
                ShowKartenEvent(SpielzugResult.Minute, SpielzugResult.Phase1.KartenEvent, isHeimKarte);
            }
            
            if (SpielzugResult.Phase2 != null && SpielzugResult.Phase2.KartenEvent != null)
            {
                ShowKartenEvent(SpielzugResult.Minute, SpielzugResult.Phase2.KartenEvent, isHeimKarte);
            }
            
            if (SpielzugResult.Phase3 != null && SpielzugResult.Phase3.KartenEvent != null)
            {
                ShowKartenEvent(SpielzugResult.Minute, SpielzugResult.Phase3.KartenEvent, isHeimKarte);
            }

            Controller.StartSkipTimer();

            // The notification is registered rather than sent now, so the report only continues
            // after this workflow exits.
            RegisterOnExit(() =>
            {
                EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.EreignisIsEnded));
            });
        }


        /// <summary>
        /// Publishes the card sound on ActionSounds3 for both colours, then shows a red card when
        /// IsRoteKarte is true and a yellow card otherwise.
        /// </summary>
        private void ShowKartenEvent(int minute, KartenEvent kartenEvent, bool isHeimKarte)
        {
            var publishSubscribe = IoC.Get<IPublishSubscribe>();
            publishSubscribe.Publish(new SpielberichtSoundEvent
            {
                AudioChannel = SpielberichtSoundChannel.ActionSounds3, 
                SpielberichtSound = SpielberichtSounds.SpielerKriegtKarte
            });
            
            if (kartenEvent.IsRoteKarte)
            {
                Controller.ShowRoteKarte(kartenEvent.Fussballspieler.Entity, minute, isHeimKarte);
            }
            else
            {
                Controller.ShowGelbeKarte(kartenEvent.Fussballspieler.Entity, minute, isHeimKarte);
            }
        }
    }
}
