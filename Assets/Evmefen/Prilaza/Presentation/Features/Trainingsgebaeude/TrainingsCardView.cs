/*
 * Renders one training item as a card with its localized name, cost, duration, effect and optional
 * count badge, and turns interactions with the card into event-system notifications.
 * Init(TrainingsitemWrapper, bool) fills the card and resets the unlock state to Unlocked. The
 * reward overload calls it first and then applies the reward state, so that order must be kept.
 * Detail, claim and post-unlock events are all built from lastTrainingsItem, so Init must run
 * before any of them.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Features.ItemGebaeude;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsCardView : MonoBehaviour
    {
        public Text Name;
        public GameObject BgFull;
        public GameObject BgLeft;
        public GameObject BgRight;
        public Text TextFull;
        public Text TextLeft;
        public Text TextRight;
        public Text TextTime;
        public Button DetailsButton;
        public EventTrigger DetailsButtonEvents;


        public TrainingsitemWrapper Trainingsitem;
        private TrainingsitemWrapper lastTrainingsItem;

        /// <summary>
        /// -1 stands for no item assigned yet.
        /// </summary>
        public long ID => Trainingsitem != null ? Trainingsitem.Entity.Id : -1;

        public Transform OwnTransform => transform;

        public ItemFreischaltungState ItemUnlockState { get; set; }



        /// <summary>
        /// Serves as the PointerUp listener wired in Init. Non-pointer events and drag releases are
        /// ignored. Details are only requested when the unlock state is neither None nor
        /// ReadyToUnlock.
        /// </summary>
        public void ShowCardInfo(BaseEventData data)
        {
            if (data is PointerEventData)
            {
                var pedata = data as PointerEventData;
                if (pedata.dragging) return;
                if (!(ItemUnlockState == ItemFreischaltungState.None || ItemUnlockState == ItemFreischaltungState.ReadyToUnlock))
                {
                    IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.TrainingsItemDetailButtonInteracted, lastTrainingsItem));
                }
            }
        }

        /// <summary>
        /// Unlike the pointer overload, this sends the detail request whatever the unlock state.
        /// </summary>
        public void ShowCardInfo()
        {
            IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.TrainingsItemDetailButtonInteracted, lastTrainingsItem));
        }

        /// <summary>
        /// Static, so one value is shared by every card; each card's OnDestroy resets it to -1.
        /// </summary>
        private static long contextMenuLastItemId = -1;

        /// <summary>
        /// ItemInteracted is sent immediately, while ItemClaimed is sent only when a child LockView
        /// later invokes its callback. Without a LockView, no claim event is queued. Only the first
        /// IItemFreischaltungConfig component registers the context menu.
        /// </summary>
        public void ClaimLootBox()
        {
            var lockView = this.gameObject.GetComponentInChildren<LockView>();
            if (lockView != null)
            {
                lockView.Callback += () => IoC.Get<IEventSystem>().Notify(new ItemGebaeudePayload(ItemGebaeudeEvents.ItemClaimed, lastTrainingsItem.Entity.UniqueId));
            }

            GetComponent<IItemFreischaltungConfig>().ButtonRegisterOnClickShowContextMenu();
            
            IoC.Get<IEventSystem>().Notify(new ItemGebaeudePayload(ItemGebaeudeEvents.ItemInteracted, lastTrainingsItem.Entity.UniqueId));
        }

        public void OnDestroy()
        {
	        contextMenuLastItemId = -1;
	        // The key includes this object's instance ID, so only this card's entry is removed.
	        IoC.Get<IPublishSubscribe>().Unsubscribe<TrainingsCardView>($"HideOnShow{gameObject.GetInstanceID()}");
        }

        public void Init(TrainingsitemRewardWrapper trainingsitemWrapper, RewardGebaeudeStufeItem rewardGebaeudeStufeItem)
        {
            Init(trainingsitemWrapper.Entity, true);
            
            // Must follow the call above, which resets the state to Unlocked.
            ItemUnlockState = rewardGebaeudeStufeItem.GetState(trainingsitemWrapper.Entity.Entity.UniqueId);
            var itemFreischaltungConfigs = GetComponents<IItemFreischaltungConfig>();
            foreach (var itemFreischaltungConfig in itemFreischaltungConfigs)
            {
                itemFreischaltungConfig.UpdateView(rewardGebaeudeStufeItem, trainingsitemWrapper.Entity.Entity.UniqueId);
            }
        }
        
        public void Init(TrainingsitemWrapper itemWrapper, bool enableDetailsButton)
        {
            this.Trainingsitem = itemWrapper;
            this.lastTrainingsItem = itemWrapper;
            ItemUnlockState = ItemFreischaltungState.Unlocked;
            var item = itemWrapper.Entity;
            Name.text = IoC.Get<ILoca>().Get(item.Name);
            if (DetailsButtonEvents != null)
            {
                DetailsButtonEvents.enabled = enableDetailsButton;
                var e = new EventTrigger.TriggerEvent();
                e.AddListener(ShowCardInfo);
                // Triggers are cleared before the single PointerUp entry is added, so re-running
                // Init does not stack listeners.
                DetailsButtonEvents.triggers.Clear();
                DetailsButtonEvents.triggers.Add(new EventTrigger.Entry()
                {
                    eventID = EventTriggerType.PointerUp,
                    callback = e
                });
            }
            // The default layout shows only the right background with the cost; the switch below
            // then adds or replaces the effect background.
            BgLeft.SetActive(false);
            BgFull.SetActive(false);
            BgRight.SetActive(true);
            TextRight.text = new VorzeichenIntLocaVar(item.FrischeKosten, false).GetValue();

            // A missing duration is replaced on the entity itself, so later readers of item.Dauer
            // also see a non-null value.
            if (item.Dauer == null)
            {
                item.Dauer = new EntityTimeSpan();
            }

            TextTime.text = item.Dauer.ToTimeSpan().TotalSeconds.ToTimeLocaVar().GetValue();
            switch (item.Typ)
            {
                // Konditionstraining shows its effect across the full background and hides the
                // cost. The other listed types show the effect on the left beside the cost, and
                // unlisted types show the cost only.
                case TrainingsitemTyp.Konditionstraining:
                    TextFull.text = new VorzeichenIntLocaVar(item.Standardeffekt, true).GetValue();
                    BgFull.SetActive(true);
                    BgRight.SetActive(false);
                    break;
                case TrainingsitemTyp.Formationstraining:
                    TextLeft.text = new VorzeichenIntLocaVar(item.Standardeffekt, true).GetValue();
                    BgLeft.SetActive(true);
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    TextLeft.text = new VorzeichenIntLocaVar(item.Standardeffekt, true).GetValue();
                    BgLeft.SetActive(true);
                    break;
                case TrainingsitemTyp.Standardtraining:
                    TextLeft.text = new VorzeichenIntLocaVar(item.Standardeffekt, true).GetValue();
                    BgLeft.SetActive(true);
                    break;
            }

            // The badge is optional; cards without a BadgeView skip the count.
            var badge = GetComponent<BadgeView>();
            if (badge != null)
            {
                badge.Init(itemWrapper.Amount);
            }

            // Every attached wrapper config receives the wrapper, then every item config receives
            // the bare entity.
            var trainingsitemWrapperConfigs = GetComponents<ITrainingsitemWrapperConfig>();
            foreach (var iTrainingsitemWrapperConfig in trainingsitemWrapperConfigs)
            {
                iTrainingsitemWrapperConfig.UpdateView(itemWrapper);
            }
            
            var itemGebaeudePublishSubscribeComponents = GetComponents<IItemConfig>();
            foreach (var iItemGebaeudePublishSubscribeComponent in itemGebaeudePublishSubscribeComponents)
            {
                iItemGebaeudePublishSubscribeComponent.UpdateView(itemWrapper.Entity);
            }

        }

        public void AfterUnlockAnimation()
        {
            // Uses lastTrainingsItem's UniqueId, so it refers to the item from the latest Init.
            IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.ClaimTraining, lastTrainingsItem.Entity.UniqueId));
        }

        /// <summary>
        /// Recolors every graphic except those whose name contains "lock" in any letter case; those
        /// keep their own color.
        /// </summary>
        private void SetVisualState(MaskableGraphic[] maskableGraphics, Color col)
        {
            maskableGraphics.ForEach(x =>
            {
                if (!x.name.ToLower().Contains("lock"))
                {
                    x.color = col;
                }
            });
            
        }
    }
}
