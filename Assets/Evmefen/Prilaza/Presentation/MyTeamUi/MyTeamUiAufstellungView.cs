/*
 * Button handlers that turn lineup-screen clicks into event-system notifications. The three mode
 * handlers first post the new MyTeamUiState and then the matching MyTeamUiAufstellungEvents value,
 * in that order. Deselecting posts a SelectionFussballspielerEventPayload built with no arguments.
 * Listeners elsewhere act on these events; this view holds no state.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiAufstellungView : MonoBehaviour
    {
        public void OnSpielsystemAendern()
        {
            IoC.Get<IEventSystem>().Notify(MyTeamUiState.AufstellungSetSpielsystem);
            IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.SpielsystemAendernSelected);
        }

        public void OnSpielerWechseln()
        {
            IoC.Get<IEventSystem>().Notify(MyTeamUiState.AufstellungSpielerwechsel);
            IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.SpielerWechselnSelected);
        }

        public void OnDeselectFussballspieler()
        {
            IoC.Get<IEventSystem>().Notify(new SelectionFussballspielerEventPayload());
        }

        public void OnBackToOverview()
        {
            IoC.Get<IEventSystem>().Notify(MyTeamUiState.Aufstellung);
            IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.BackToOverview);
        }
    }
}
