/*
 * Drives the text match report through a thin controller. Init registers a tap recognizer and then
 * initialises the view with the report. Most methods forward straight to the view, while hide and
 * show send named events to the view's transition FSM. Every tap posts SkipToNextEvent, and Exit
 * removes the recognizer. The file also defines the payload that carries a text-report event and
 * an optional move result.
 */
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
	public class TextSpielberichtController : BaseController<TextspielberichtView>
    {
        private TKTapRecognizer tapRecognizer;

        public void Init(Shared.Entities.Spielbericht spielbericht)
        {
	        base.Init();

			RegisterTap();
	        view.Init(spielbericht);
        }

        public void UpdateMinute()
        {
            view.UpdateMinute();
        }

        public void UpdateSpielzugEvent(TextTickerPayload payload)
        {
            view.FinishedSpielzugEvent(payload);
        }

        public void ShowAnstoss(int minute)
        {
            view.ShowAnstoss(minute);
        }

        public void ShowEndOfGame(int minute)
        {
            view.ShowEndOfGame(minute);
        }

        public void SetEndTextberichtButtonInteractible()
        {
            view.SetEndTextberichtButtonInteractible();
        }

        /// <summary>
        /// Removing the recognizer before exiting stops taps from posting skip events once the
        /// report is closed.
        /// </summary>
        public override void Exit(Action onExitEnded)
        {
            TouchKit.removeGestureRecognizer(tapRecognizer);
            base.Exit(onExitEnded);
        }
        
        public void HideForSpielzug()
        {
            // The strings "hide" and "show" must match event names defined in the Transition FSM,
            // or nothing happens.
            view.Transition.SendEvent("hide");
        }

        public void ShowAfterSpielzug()
        {
            view.Transition.SendEvent("show");
        }

        public void SetTextSpielberichtSkipable(bool canSkip)
        {
            view.ZeitleisteView.CanSkip(canSkip);
        }

	    internal void ShowStartSpielzug(int minute, string clubname, bool isHeim)
	    {
		    view.ShowAtStartOfSpielzug(minute, clubname, isHeim);
	    }

	    private void RegisterTap()
		{
			tapRecognizer = new TKTapRecognizer();
            // Each tap, anywhere on screen, posts a skip-to-next-event payload without a move
            // result.
            tapRecognizer.gestureRecognizedEvent += r => EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.SkipToNextEvent));
			TouchKit.addGestureRecognizer(tapRecognizer);
        }
	}

	/// <summary>
	/// Event posted by the text report. SpielzugResult stays null when the one-argument constructor
	/// is used.
	/// </summary>
	public class TextSpielberichtPayload
	{
		public TextSpielberichtEvents Event;
		public SpielzugResult SpielzugResult;


		public TextSpielberichtPayload(TextSpielberichtEvents events)
		{
		    Event = events;
		}

        /// <summary>
        /// Chains to the first constructor so Event is set in one place.
        /// </summary>
        public TextSpielberichtPayload(TextSpielberichtEvents events, SpielzugResult spielzugResult) : this(events)
		{
		    SpielzugResult = spielzugResult;
		}
	}
}
