/*
 * Makes a button announce the candidate through the event system as
 * FussballspielerOpenDetailsButtonInteracted when clicked.
 */
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Framework.Platform.EventSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerShowFussballspielerdetailsConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public Button Button;
        private FussballspielerCandidate fussballspieler;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            this.fussballspieler = fussballspieler;
            // Removing before adding keeps a single listener when Init runs again on a reused
            // card, and each click sends the most recently stored candidate.
            Button.onClick.RemoveListener(ThrowEvent);
            Button.onClick.AddListener(ThrowEvent);
        }

        private void ThrowEvent()
        {
            IoC.Get<IEventSystem>().Notify(new MainEventsPayload(MainEvents.FussballspielerOpenDetailsButtonInteracted, fussballspieler));
        }
    }
}
