/*
 * Shows one tutorial coach at a time: a coach picture on the left or right, plus a speech-bubble
 * prefab instantiated at a matching anchor. Init may be called again and again. Each call destroys
 * the previous bubble, hides both pictures and then builds the new state, so only one bubble
 * exists. Blocking coaches get the background, the block layer, the big bubble and a tap gesture
 * that notifies a coach-closing tutorial event. Non-blocking coaches get the small bubble. Exit
 * removes the tap recognizer.
 */
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [System.Serializable]
    public class TutorialInfoController : Evmefen.Framework.Presentation.BaseController<TutorialInfoView>
    {
        public GameObject Background;
        public GameObject BlockLayer;
        public GameObject CoachesContainer;
        public GameObject TutorialTooltipSmall;
        public GameObject TutorialTooltipBig;

        /// <summary>
        /// Init picks one of these sprites per coach type; Haupttrainer also serves as the fallback
        /// for unlisted types.
        /// </summary>
        [Header("Prefab Sprites - please assign")]
        public Sprite Haupttrainer;
        public Sprite Erholungstrainer;
        public Sprite Personalcoach;
        public Sprite Fitnesstrainer;
        public Sprite KloppGrumpy;
        public Sprite Klopp013Erholungstrainer;
        public Sprite Klopp541Fitnesstrainer;
        public Sprite Klopp107ThumbUpFront;
        public Sprite KloppRight388Victory;
        public Sprite KloppLeft388Victory;
        public Sprite Klopp471Klapp;
        public Sprite Klopp306Phone;
        public Sprite KloppRight162PointToLeft;
        public Sprite Klopp373PointToFront;
        public Sprite KloppLeft154PointToRight;
        public Sprite Klopp333Gaming;
        public Sprite Klopp177Happy;
        public Sprite Kloppt243Tactic;
        public Sprite Klopp059ThumbUpSide;

        /// <summary>
        /// The bubble is parented to one of these anchors: the side comes from Position and the
        /// size from IsBlocking.
        /// </summary>
        public Transform LeftCoachTooltipBigAnchor;
        public Transform LeftCoachTooltipSmallAnchor;
        public Transform RightCoachTooltipBigAnchor;
        public Transform RightCoachTooltipSmallAnchor;

        public Image CoachLeftImage;
        public Image CoachRightImage;

        private TKTapRecognizer tapRecognizer;
        /// <summary>
        /// The bubble instance created by the last Init; the next Init destroys it.
        /// </summary>
        private GameObject activeTooltip;

        public void Init(TutorialCoach coach)
        {
            // A tracking event is published before any UI work, and only when the properties
            // report that one should be sent.
            var properties = new TutorialAdviceProperties(coach);
            if (properties.SendEvent())
            {
                IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.TutorialAdvice, properties.Init()));
            }

            base.Init();
            // Removes the previous coach's bubble so that repeated calls never stack bubbles.
            if (this.activeTooltip != null)
            {
                Destroy(this.activeTooltip);
            }

            // Both pictures are hidden here, and only the one on the coach's side is turned on
            // again below.
            this.CoachRightImage.gameObject.SetActive(false);
            this.CoachLeftImage.gameObject.SetActive(false);

            this.Background.SetActive(coach.IsBlocking);
            this.BlockLayer.SetActive(coach.IsBlocking);

            // IsBlocking selects both the big prefab here and the big anchors below; non-blocking
            // coaches use the small ones.
            var prefab = coach.IsBlocking ? this.TutorialTooltipBig : this.TutorialTooltipSmall;

            // Keeps Haupttrainer for any coach type the switch does not list.
            var coachSprite = this.Haupttrainer;
            // Several left/right type pairs share one sprite, because the displayed side is
            // decided by Position, not by the type. KloppRight391Victory is mapped to the
            // KloppRight388Victory sprite.
            switch (coach.Typ)
            {
                case Shared.Entities.TutorialCoachTyp.Haupttrainer:
                    coachSprite = this.Haupttrainer;
                    break;
                case Shared.Entities.TutorialCoachTyp.Erholungstrainer:
                    coachSprite = this.Erholungstrainer;
                    break;
                case Shared.Entities.TutorialCoachTyp.Personalcoach:
                    coachSprite = this.Personalcoach;
                    break;
                case Shared.Entities.TutorialCoachTyp.Fitnesstrainer:
                    coachSprite = this.Fitnesstrainer;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppGrumpy:
                    coachSprite = this.KloppGrumpy;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppRight013Erholungstrainer:
                    coachSprite = this.Klopp013Erholungstrainer;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppRight541Fitnesstrainer:
                    coachSprite = this.Klopp541Fitnesstrainer;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft059ThumbUpSide:
                    coachSprite = this.Klopp059ThumbUpSide;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft107ThumbUpFront:
                case Shared.Entities.TutorialCoachTyp.KloppRight107ThumbUpFront:
                    coachSprite = this.Klopp107ThumbUpFront;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft388Victory:
                    coachSprite = this.KloppLeft388Victory;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppRight391Victory:
                    coachSprite = this.KloppRight388Victory;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft471Klapp:
                case Shared.Entities.TutorialCoachTyp.KloppRight471Klapp:
                    coachSprite = this.Klopp471Klapp;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft306Phone:
                case Shared.Entities.TutorialCoachTyp.KloppRight306Phone:
                    coachSprite = this.Klopp306Phone;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppRight373PointToFront:
                case Shared.Entities.TutorialCoachTyp.KloppLeft373PointToFront:
                    coachSprite = this.Klopp373PointToFront;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft243Tactic:
                    coachSprite = this.Kloppt243Tactic;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft333Gaming:
                case Shared.Entities.TutorialCoachTyp.KloppRight333Gaming:
                    coachSprite = this.Klopp333Gaming;
                    break;
                case Shared.Entities.TutorialCoachTyp.KloppLeft177Happy:
                case Shared.Entities.TutorialCoachTyp.KloppRight177Happy:
                    coachSprite = this.Klopp177Happy;
                    break;
            }

            // Any position other than Left places the coach and bubble on the right.
            if (coach.Position == Shared.Entities.TutorialCoachPosition.Left)
            {
                var anchor = coach.IsBlocking ? LeftCoachTooltipBigAnchor : this.LeftCoachTooltipSmallAnchor;
                // With worldPositionStays false, the prefab keeps its local layout relative to the
                // anchor instead of keeping its world position.
                this.activeTooltip = Instantiate(prefab, anchor, worldPositionStays: false);
                this.CoachLeftImage.sprite = coachSprite;
                this.CoachLeftImage.gameObject.SetActive(true);
            }
            else
            {
                var anchor = coach.IsBlocking ? RightCoachTooltipBigAnchor : this.RightCoachTooltipSmallAnchor;
                this.activeTooltip = Instantiate(prefab, anchor, worldPositionStays: false);
                this.CoachRightImage.sprite = coachSprite;
                this.CoachRightImage.gameObject.SetActive(true);
            }

            // The prefab must carry an ICoachTextBubble component, such as CoachTextBubbleSmall or
            // CoachTextBubbleBig, which fills the text and the side clips.
            var tooltip = this.activeTooltip.GetComponent<ICoachTextBubble>();
            tooltip.Init(coach);

            Show();

            if (coach.IsBlocking)
            {
                // The tap handler is registered after Show; a recognised tap notifies the
                // CoachClosing tutorial event.
                RegisterTap(() => {
                    EventSystem.Notify(new Evmefen.Prilaza.Domain.Repositories.TutorialClientEventPlayload(Evmefen.Framework.Presentation.TutorialEvents.CoachClosing));
                });
            }
        }

        public void SilentUpdate(TutorialCoach coach)
        {
            // Runs the full Init, including the tracking check, for the new coach.
            this.Init(coach);
        }

        public override void Exit(System.Action onExitEnded)
        {
            // Removes the recognizer before the base exit, so taps after closing no longer notify.
            if (this.tapRecognizer != null)
            {
                TouchKit.removeGestureRecognizer(tapRecognizer);
            }
            base.Exit(onExitEnded);
        }

        /// <summary>
        /// Any earlier recognizer is removed first, so this controller registers at most one tap
        /// recognizer with TouchKit at a time.
        /// </summary>
        private void RegisterTap(System.Action onTabAction)
        {
            if (this.tapRecognizer != null)
            {
                TouchKit.removeGestureRecognizer(this.tapRecognizer);
            }
            this.tapRecognizer = new TKTapRecognizer();
            tapRecognizer.reset();
            tapRecognizer.gestureRecognizedEvent += (r) => {
                onTabAction?.Invoke();
            };
            TouchKit.addGestureRecognizer(tapRecognizer);
        }
    }
}
