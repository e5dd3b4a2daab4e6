/*
 * View for the text match report, wrapping a timeline and a text ticker. Most calls forward to
 * these two. The minute update and the start-of-move announcement run as coroutines on this view.
 * The close button is hidden at Init and only shown by SetEndTextberichtButtonInteractible. That
 * method wires a click to Skip plus a move-in sound and seeds the button FSM's start position.
 * Skip posts CloseTextspielbericht.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Shared;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
	public class TextspielberichtView : BaseView
	{
	    public TextTicker TextTicker;

        public ZeitleisteView ZeitleisteView;

        public GameObject CloseTextSpielberichtButton;
        public GameObject CloseTextSpielberichtButtonStartPosition;

        public PlayMakerFSM Transition;

        public void Init(Evmefen.Shared.Entities.Spielbericht spielbericht)
        {
            this.ZeitleisteView.Init(spielbericht);
            CloseTextSpielberichtButton.SetActive(false);
        }

        public void FinishedSpielzugEvent(TextTickerPayload payload)
        {
            // The timeline is updated from the payload's move event before the ticker text is
            // updated.
            ZeitleisteView.UpdateSpielzugEvent(payload.SpielzugEvent);
            TextTicker.UpdateSpielzug(payload);
        }

        public void UpdateMinute()
        {
            // The coroutine runs on this view's object, so it stops if that object is deactivated.
            StartCoroutine(ZeitleisteView.UpdateMinute());
        }

        public void ShowAnstoss(int minute)
        {
            TextTicker.ShowAnstoss(minute);
        }

        public void ShowEndOfGame(int minute)
        {
            TextTicker.ShowEndOfGame(minute);
        }

        public void SetEndTextberichtButtonInteractible()
        {
            var endButtonFSM = CloseTextSpielberichtButton.GetComponent<PlayMakerFSM>();
            // AddListener appends, so each call adds another handler. Calling the method twice
            // would make one click run Skip and the sound twice.
            CloseTextSpielberichtButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                Skip();
                IoC.Get<IPublishSubscribe>().Publish(new Platform.Sound.ErgebnisSoundEvent
                {
                    ErgebnisSound = Platform.Sound.ErgebnisSounds.MoveIn,
                    ErgebnisSoundChannel = Platform.Sound.ErgebnisSoundChannel.MoveIn
                });
            });

            // The button is activated before its FSM is touched, so the FSM sees the active object
            // when it is re-enabled.
            CloseTextSpielberichtButton.SetActive(true);

            // The FSM is disabled while its StartPosition variable is set from the placeholder
            // object, and only then re-enabled with that value in place.
            endButtonFSM.enabled = false;
            endButtonFSM.FsmVariables.FindFsmVector3("StartPosition").Value = CloseTextSpielberichtButtonStartPosition.transform.position;
            endButtonFSM.enabled = true;
        }

        public void Skip()
        {
            EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.CloseTextspielbericht));
        }

	    internal void ShowAtStartOfSpielzug(int minute, string clubname, bool isHeim)
	    {
		    // The ticker method returns an enumerator, so it only progresses when run as a
		    // coroutine here.
		    StartCoroutine(TextTicker.ShowAtStartOfSpielzug(minute, clubname, isHeim));
	    }
    }
}
