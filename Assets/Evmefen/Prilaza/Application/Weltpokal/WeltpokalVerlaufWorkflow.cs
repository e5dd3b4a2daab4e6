/*
 * Drives the match-history tab of the cup screen. A replay press marks this workflow busy and
 * fetches the match report asynchronously. In the callback, a missing report shows a message.
 * Otherwise the away lineup's players are cached, then PlayReplay is broadcast and a replay
 * SpielberichtWorkflow starts.
 */
using Evmefen.Prilaza.Application.MyTeam;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using System;
using System.Linq;

namespace Evmefen.Prilaza.Application.Weltpokal
{
    public class WeltpokalVerlaufWorkflow : TabItemWorkflow<WeltpokalVerlaufController>, IListenerEventPayload<WeltpokalEventPayload>
    {
        private Domain.Entities.Weltpokal.WeltpokalUserWrapper userWrapper;

        public WeltpokalVerlaufWorkflow(Guid parentWorkflowId) : base(parentWorkflowId)
        {
        }

        public bool IsHandled(WeltpokalEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case WeltpokalEvents.ReplayButtonPressed:
                    // The busy state set here is cleared on both paths of
                    // ReplaySpielberichtCallback.
                    IoC.Get<IBusyNotifier>().SetToBusy(this);

                    IoC.Get<ISpielberichtRepository>().Get(eventPayload.SpielberichtId, (spielbericht) =>
                    {
                        ReplaySpielberichtCallback(spielbericht, eventPayload);
                    });

                    // Returns false even though the event was acted upon.
                    return false;
            }
            return false;
        }

        protected override void SetupData()
        {
            base.SetupData();
            Controller.TeamName = IoC.Get<IClubnameRepository>().Get();
            Controller.UserWrapper = IoC.Get<IWeltpokalUserRepository>().GetUserWrapper();
        }

        private void ReplaySpielberichtCallback(SpielberichtWrapper spielbericht, WeltpokalEventPayload eventPayload)
        {
            // A report whose id is the empty Guid counts as having no replay, and the message uses
            // the requested id.
            if (spielbericht.Entity.Id != Guid.Empty)
            {
                // Only the away lineup is cached. The completion callback clears the busy state,
                // broadcasts PlayReplay, which makes WeltpokalWorkflow exit, and then starts the
                // replay.
                FussballspielerBuilder.Instance.StartCoroutine(FussballspielerBuilder.Instance.CacheFussballspieler(spielbericht.AuswaertsAufstellung.Select(x => x.Entity).ToArray(), true, () =>
                {
                    IoC.Get<IBusyNotifier>().SetToDone(this);
                    EventSystem.Notify(new WeltpokalEventPayload(WeltpokalEvents.PlayReplay));
                    new SpielberichtWorkflow().Init(spielbericht, null, true);
                }));
            }
            else
            {
                Controller.ShowNoReplay(eventPayload.SpielberichtId);
                IoC.Get<IBusyNotifier>().SetToDone(this);
            }
        }
    }
}
