/*
 * Drives one training slot through four looks (free, hover, running and ready) by switching its
 * child objects, and every state also turns the locked object off. Init wires the drop callbacks:
 * hovering a training card previews it, leaving restores the free look, and dropping raises a
 * start-training event for the slot. The running and ready looks remember the run they show. Start
 * subscribes so that later published runs with the same training identifier refresh the slot,
 * which moves to ready once the remaining time falls below -0.5 seconds. The boost animator is
 * reparented into whichever state object is active.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.OnResume;
using Evmefen.Prilaza.Presentation.Features.ItemDetails;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.DragDrop;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsgebaeudeSlotView : MonoBehaviour
    {
        public GameObject FreeGameObject;
        public GameObject LockedGameObject;

        public GameObject ReadyGameObject;

        public GameObject RunningGameObject;
        public GameObject HoverGameObject;
        public Text RemainingTimeLabel;
        public Text FinishCostsLabel;

        public int SlotId;
        public GeneralItemIconConfig RunningSlot;
        public GeneralItemIconConfig HoverSlot;
        public DropHoverHandler RunningHoverHandler;
        public DropHoverHandler HoverHandler;
        public GeneralItemIconConfig ReadySlot;

        public DropController DropController;

        public Image FreeIcon;

        public Sprite ErholungsBadgeIcon;
        public Sprite TrainingsBadgeIcon;
        public Sprite FaehigkeitsBadgeIcon;
        public Sprite KonditionsBadgeIcon;

        public Animator BoostAnimator;

        /// <summary>
        /// Last run shown by the running or ready look. It stays null until one of those looks is
        /// entered, and UpdateFreeState does not clear it.
        /// </summary>
        private TrainingsablaufWrapper trainingsablauf;
        /// <summary>
        /// Seconds last written to the remaining-time label by a running update. While null, the
        /// next running update sets the label directly instead of animating; the free look and
        /// OnResume reset it.
        /// </summary>
        private double? currentDisplayedTime;

        private bool isBoosted;


        /// <summary>
        /// Item of the remembered run, or null if no running or ready look has been shown yet.
        /// </summary>
        public TrainingsitemWrapper GetCurrentTrainingsItem
        {
            get
            {
                if (trainingsablauf == null)
                {
                    return null;
                }

                return trainingsablauf.TrainingsItem;
            }
        }

        /// <summary>
        /// Must run before the slot is used, because the drop callbacks are installed here. iconTyp
        /// picks the free-state badge, and any type without a case falls back to the training
        /// badge.
        /// </summary>
        public void Init(int slotId, TrainingsitemTyp iconTyp)
        {
            SlotId = slotId;
            // Only dragged objects carrying a TrainingsCardView are previewed; other objects leave
            // the slot unchanged.
            DropController.OnHover = (GameObject go) =>
            {
                var trainingsCardView = go.GetComponent<TrainingsCardView>();
                if (trainingsCardView != null)
                {
                    UpdateTrainingsitemHoverState(trainingsCardView.Trainingsitem);
                }
            };

            DropController.OnHoverLeave = (go) => UpdateFreeState();

            // The event carries the slotId argument captured by this lambda. The slot returns to
            // the free look at once, and the running look appears only when an update for the new
            // run arrives.
            DropController.OnDrop = (go) =>
            {
                var trainingsCardView = go.GetComponent<TrainingsCardView>();
                IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.StartTraining, slotId, trainingsCardView.Trainingsitem));
                UpdateFreeState();
            };

            switch (iconTyp)
            {
                case TrainingsitemTyp.Faehigkeitstraining:
                    FreeIcon.sprite = FaehigkeitsBadgeIcon;
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    FreeIcon.sprite = KonditionsBadgeIcon;
                    break;
                case TrainingsitemTyp.Erholung:
                    FreeIcon.sprite = ErholungsBadgeIcon;
                    break;
                default:
                    FreeIcon.sprite = TrainingsBadgeIcon;
                    break;
            }
        }

        public void Start()
        {
            // The instance id in the key lets several slots hold separate subscriptions to the
            // same payload types. OnDestroy removes them with the same key.
            IoC.Get<IPublishSubscribe>().Subscribe<TrainingsablaufWrapper>("TrainingSlotView_" + gameObject.GetInstanceID(), SubscribeCallback);
            IoC.Get<IPublishSubscribe>().Subscribe<IOnResume>("TrainingSlotView_" + gameObject.GetInstanceID(), OnResume);
        }

        public void OnDestroy()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<TrainingsablaufWrapper>("TrainingSlotView_" + gameObject.GetInstanceID());
            IoC.Get<IPublishSubscribe>().Unsubscribe<IOnResume>("TrainingSlotView_" + gameObject.GetInstanceID());
        }

        /// <summary>
        /// Re-enables dropping and clears currentDisplayedTime, so the next running update sets the
        /// label without a tween.
        /// </summary>
        public void UpdateFreeState()
        {
            FreeGameObject.SetActive(true);
            SetBoostParent(FreeGameObject.transform);
            HoverGameObject.SetActive(false);
            ReadyGameObject.SetActive(false);
            RunningGameObject.SetActive(false);
            LockedGameObject.SetActive(false);
            DropController.IsDisabled = false;

            currentDisplayedTime = null;
        }

        /// <summary>
        /// Previews the dragged item's full duration and its instant-finish price. It leaves
        /// trainingsablauf and the drop state untouched.
        /// </summary>
        public void UpdateTrainingsitemHoverState(TrainingsitemWrapper trainingsitem)
        {
            HoverGameObject.SetActive(true);
            SetBoostParent(HoverGameObject.transform);
            FreeGameObject.SetActive(false);
            RunningGameObject.SetActive(false);
            LockedGameObject.SetActive(false);
            ReadyGameObject.SetActive(false);

            HoverSlot.UpdateView(trainingsitem.Entity);

            HoverHandler.UpdateView(true);

            RemainingTimeLabel.text = trainingsitem.Entity.Dauer.ToTimeSpan().TotalSeconds.ToTimeLocaVar().GetValue();
            FinishCostsLabel.text = trainingsitem.SofortBeendenPrice.ToIntLocaVar().GetValue();
        }

        /// <summary>
        /// A null run, or a run without an entity, falls back to the free look.
        /// </summary>
        public void UpdateRunningState(TrainingsablaufWrapper trainingsablauf)
        {
            if (trainingsablauf == null || trainingsablauf.Entity == null)
            {
                UpdateFreeState();
                return;
            }

            // The boost animator is reparented only when the running look is entered, so repeated
            // running updates leave it in place.
            if (!RunningGameObject.activeSelf)
            {
                RunningGameObject.SetActive(true);
                SetBoostParent(RunningGameObject.transform);
            }

            FreeGameObject.SetActive(false);
            LockedGameObject.SetActive(false);
            ReadyGameObject.SetActive(false);
            HoverGameObject.SetActive(false);
            // Storing the run here is what lets SubscribeCallback accept later publishes for the
            // same training.
            this.trainingsablauf = trainingsablauf;

            DropController.IsDisabled = true;

            RunningSlot.UpdateView(trainingsablauf.TrainingsItem.Entity);

            RunningHoverHandler.UpdateView(false);

            // If a value was shown before, the label counts from it to the new remaining time over
            // one second. For example, 120 followed by 60 gives a one-second linear tween from 120
            // to 60, and iTween calls OnAnimateTimeValue on this game object with each
            // intermediate value.
            if (currentDisplayedTime != null)
            {
                iTween.ValueTo(this.gameObject, iTween.Hash("from", currentDisplayedTime.Value, "to", trainingsablauf.Entity.RestdauerForClient.TotalSeconds, "time", 1.0f, "easetype", iTween.EaseType.linear, "onupdate", "OnAnimateTimeValue"));
            }
            else
            {
                RemainingTimeLabel.text = trainingsablauf.Entity.RestdauerForClient.TotalSeconds.ToTimeLocaVar().GetValue();
            }

            // The new remaining time is recorded as the starting point for the next update's
            // tween.
            currentDisplayedTime = trainingsablauf.Entity.RestdauerForClient.TotalSeconds;
            FinishCostsLabel.text = trainingsablauf.SofortBeendenPrice.ToIntLocaVar().GetValue();
        }

        /// <summary>
        /// Unlike UpdateRunningState, this method has no null check, so the run and its item must
        /// be present. It also leaves currentDisplayedTime as it is.
        /// </summary>
        public void UpdateReadyState(TrainingsablaufWrapper trainingsablauf)
        {
            ReadyGameObject.SetActive(true);
            SetBoostParent(ReadyGameObject.transform);
            FreeGameObject.SetActive(false);
            RunningGameObject.SetActive(false);
            HoverGameObject.SetActive(false);
            LockedGameObject.SetActive(false);

            this.trainingsablauf = trainingsablauf;

            DropController.IsDisabled = true;

            ReadySlot.UpdateView(this.trainingsablauf.TrainingsItem.Entity);
        }

        /// <summary>
        /// Switching off always reaches the animator. Switching on is applied only while the
        /// animator's object is active in the hierarchy; otherwise only the field records it.
        /// </summary>
        public void SetBoostState(bool value)
        {
            isBoosted = value;
            if (!isBoosted)
            {
                BoostAnimator.SetBool("isBoosted", false);
            }
            else if (BoostAnimator.gameObject.activeInHierarchy)
            {
                BoostAnimator.SetBool("isBoosted", true);
            }
        }

        /// <summary>
        /// This method and the next two notify the event system with the slot id and the matching
        /// event kind, and none of them changes the slot's look.
        /// </summary>
        public void OpenItemSelect()
        {
            IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.OpenItemSelect, SlotId));
        }

        public void ClaimTraining()
        {
            IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.ClaimTraining, SlotId));
        }

        public void FinishTraining()
        {
            IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.FinishTraining, SlotId));
        }

        /// <summary>
        /// iTween passes intermediate values as float; this method widens them to double for
        /// formatting.
        /// </summary>
        private void OnAnimateTimeValue(float value)
        {
            OnAnimateTime(value);
        }

        private void OnAnimateTime(double value)
        {
            RemainingTimeLabel.text = value.ToTimeLocaVar().GetValue();
        }

        /// <summary>
        /// Publishes are ignored until a run has been shown, and also when either run lacks an
        /// entity or the training identifiers differ, so each slot follows only its own run.
        /// </summary>
        private void SubscribeCallback(TrainingsablaufWrapper trainingsablauf)
        {
            if (this.trainingsablauf == null)
            {
                return;
            }

            if (this.trainingsablauf.Entity == null)
            {
                return;
            }

            if (trainingsablauf == null)
            {
                return;
            }

            if (trainingsablauf.Entity == null)
            {
                return;
            }

            if (this.trainingsablauf.Entity.Trainingsidentifier != trainingsablauf.Entity.Trainingsidentifier)
            {
                return;
            }

            this.trainingsablauf = trainingsablauf;

            // A remaining time below -0.5 seconds counts as finished. For example, -0.3 keeps the
            // running look and -0.6 switches to ready.
            if (this.trainingsablauf.Entity.RestdauerForClient.TotalSeconds < -0.5)
            {
                UpdateReadyState(this.trainingsablauf);
            }
            else
            {
                UpdateRunningState(trainingsablauf);
            }
        }

        /// <summary>
        /// After a resume, the next running update writes the label directly instead of tweening
        /// from the value shown before the pause.
        /// </summary>
        private void OnResume(IOnResume onResume)
        {
            currentDisplayedTime = null;
        }

        /// <summary>
        /// Places the boost animator under the given state object as its second child (sibling
        /// index 1).
        /// </summary>
        private void SetBoostParent(Transform parent)
        {
            BoostAnimator.transform.SetParent(parent);
            BoostAnimator.transform.SetSiblingIndex(1);
        }
    }
}
