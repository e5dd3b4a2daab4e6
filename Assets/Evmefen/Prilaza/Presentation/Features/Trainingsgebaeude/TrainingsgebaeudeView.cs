/*
 * Builds the training building screen. Init creates three slot views that stay hidden until
 * UpdateView activates as many as the slot count, and it keeps the items of each training type
 * sorted by rarity, highest first, then by localised name. UpdateView maps each running training,
 * by slot index, to the ready, running or free look, while UpdateBoost and UpdateSlot refresh
 * parts of the screen in between. ShowItemSelect fills a tabbed horizontal picker with one tab per
 * non-empty type. TrackGhost checks each element request against the item lists and publishes a
 * tracking event for the first problem this view records.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Framework.Ui;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsgebaeudeView : BaseView
    {
        public TrainingsgebaeudeSlotView TrainingsgebaeudeSlotPrefab;
        public Transform TrainingsgebaeudeSlotParent;

        public Image SpeedupProgress;
        public Text SpeedUpLabel;

        public HorizontalItemSelectView ItemSelect;
        public TrainingsgebaeudeSpeedupView SpeedupView;

        public Sprite TypeIconErholung;
        public Sprite TypeIconFaehigkeit;
        public Sprite TypeIconKondition;
        public Sprite TypeIconTraining;

        public Text GebaeudeName;

        public GameObject AufwertenButton;

        public Text CloseButtonLabel;
        public Text AufwertenButtonLabel;

        public Text GebaeudeStufeLabel;

        public FlyUpView FlyOutText;

        public Animator AufwertenShine;

        /// <summary>
        /// Init fills this list with three entries, and UpdateSlot and UpdateView index it by slot
        /// id, so slot ids and slotCount must stay within three.
        /// </summary>
        private List<TrainingsgebaeudeSlotView> slotViews;
        /// <summary>
        /// Items per type. OrderItems re-sorts them whenever Init or UpdateItems assigns them, and
        /// it replaces the lists inside the caller's own dictionary.
        /// </summary>
        private Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items;
        /// <summary>
        /// Set on the first reported problem and never cleared, so this view publishes at most one
        /// ghost-item event.
        /// </summary>
        private GhostItemTrackingProperties ghostItemTrackingProperties;

        public GebaeudeWrapper Gebaeude { get; private set; }

        /// <summary>
        /// Must run before the other methods, because they all use slotViews. Each slot starts
        /// inactive and is shown by UpdateView.
        /// </summary>
        public void Init(Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items, TrainingsablaufBoost boost, string gebaeudeName, int multiplicator, TrainingsitemTyp iconTyp, GebaeudeWrapper gebaeude)
        {
            slotViews = new List<TrainingsgebaeudeSlotView>();
            for (int i = 0; i < 3; i++)
            {
                var view = Instantiate(TrainingsgebaeudeSlotPrefab);
                view.transform.SetParent(TrainingsgebaeudeSlotParent, false);
                view.gameObject.SetActive(false);
                view.Init(i, iconTyp);
                view.SetBoostState(boost != null);
                slotViews.Add(view);
            }

            this.items = items;
            Gebaeude = gebaeude;
            OrderItems();

            SpeedupView.Init(boost, multiplicator);
            GebaeudeName.text = gebaeudeName;
            AufwertenShine.gameObject.SetActive(gebaeude.CanAufwerten);
            AufwertenButtonLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
            CloseButtonLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_SCHLIESSEN_");
        }

        /// <summary>
        /// Only slots active in the hierarchy receive the new boost flag. UpdateView sets the flag
        /// on slots when it shows them.
        /// </summary>
        public void UpdateBoost(TrainingsablaufBoost boost)
        {
            SpeedupView.UpdateBoost(boost);

            foreach (var slotView in slotViews)
            {
                if (slotView.gameObject.activeInHierarchy)
                {
                    slotView.SetBoostState(boost != null);
                }
            }
        }

        public void UpdateItems(Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items)
        {
            this.items = items;
            OrderItems();
        }

        /// <summary>
        /// Goes straight to the running look whatever the remaining time; a null run returns that
        /// slot to free.
        /// </summary>
        public void UpdateSlot(TrainingsablaufWrapper trainingsablauf, int slotId)
        {
            var slotView = slotViews[slotId];

            slotView.UpdateRunningState(trainingsablauf);
        }

        /// <summary>
        /// Returns early while the picker is shown. Tabs and counts follow the dictionary's
        /// enumeration order and skip empty types, so tab index i always maps to tabs[i].
        /// </summary>
        public void ShowItemSelect()
        {
            if (ItemSelect.IsShown)
            {
                return;
            }

            var tabs = new List<TrainingsitemTyp>();
            var numberOfItemsPerTab = new List<int>();
            foreach (var item in items)
            {
                if (item.Value.Count <= 0)
                {
                    continue;
                }

                tabs.Add(item.Key);
                numberOfItemsPerTab.Add(item.Value.Count);
            }

            ItemSelect.Show(
                numberOfItemsPerTab,
                resetCurrentTab: false,
                initTabCallback: (tabId, tab) =>
                {
                    // A type without a case leaves the tab icon unchanged.
                    switch (tabs[tabId])
                    {
                        case TrainingsitemTyp.Standardtraining:
                            tab.Icon.sprite = TypeIconTraining;
                            break;
                        case TrainingsitemTyp.Faehigkeitstraining:
                            tab.Icon.sprite = TypeIconFaehigkeit;
                            break;
                        case TrainingsitemTyp.Konditionstraining:
                            tab.Icon.sprite = TypeIconKondition;
                            break;
                        case TrainingsitemTyp.Erholung:
                            tab.Icon.sprite = TypeIconErholung;
                            break;
                    }
                },
                initElementCallback: (tabId, id, go) =>
                {
                    // Tracking runs before the bounds check, so an out-of-range element request is
                    // still reported.
                    TrackGhost(tabId, id, go, tabs);
                    // Ids at or past the tab's item count hide the element.
                    if (id >= items[tabs[tabId]].Count)
                    {
                        go.SetActive(false);
                        return;
                    }
                    go.SetActive(true);
                    var trainingsitem = items[tabs[tabId]][id];
                    var trainingsCardView = go.GetComponent<TrainingsCardView>();
                    trainingsCardView.Init(trainingsitem, true);
                    var dragController = go.GetComponent<DragController>();
                    // Starting a drag hides the picker, and a failed drop calls ShowItemSelect to
                    // reopen it.
                    dragController.OnStartDrag = () => { ItemSelect.Hide(); };
                    dragController.OnDropFail = ShowItemSelect;
                }
            );

            // Reassigned on every call. Completion tells the event system that the item-selection
            // screen is showing.
            ItemSelect.OnShowCompleted = () => IoC.Get<IEventSystem>().Notify(ScreenTyp.Training_ItemAuswahl);
        }

        /// <summary>
        /// Hides an open picker before the base close runs.
        /// </summary>
        public override void Close()
        {
            if (ItemSelect.IsShown)
            {
                ItemSelect.Hide();
            }

            base.Close();
        }

        public void ShowAufwertenScreen()
        {
            EventSystem.Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.OpenAufwertenScreen));
        }

        /// <summary>
        /// Slots from slotCount upward keep their previous state and visibility. For example, with
        /// slotCount 2 and a run only at key 1, slot 0 becomes free and slot 1 becomes running or
        /// ready.
        /// </summary>
        public void UpdateView(Dictionary<long, Trainingsablauf> runningTrainings, TrainingsablaufBoost boost, int slotCount, GebaeudeWrapper gebaeude)
        {
            SpeedupView.UpdateBoost(boost);
            AufwertenButton.SetActive(!gebaeude.IsBuildingMaxLevel);

            GebaeudeStufeLabel.text = gebaeude.CurrentGebaeudeLevel.ToString();

            for (var i = 0; i < slotCount; i++)
            {
                var slotView = slotViews[i];
                // The int index converts to the long key. A key that is present with a null value
                // counts as free.
                if (runningTrainings != null && runningTrainings.ContainsKey(i) && runningTrainings[i] != null)
                {
                    var runningTraining = runningTrainings[i];
                    // A run with zero or fewer seconds left shows as ready, and any other run
                    // shows as running. Each call wraps the run in a new wrapper, which the slot
                    // then remembers.
                    if (runningTraining.RestdauerForClient.TotalSeconds <= 0)
                    {
                        slotView.UpdateReadyState(new TrainingsablaufWrapper(runningTraining));
                    }
                    else
                    {
                        slotView.UpdateRunningState(new TrainingsablaufWrapper(runningTraining));
                    }
                }
                else
                {
                    slotView.UpdateFreeState();
                }
                
                slotView.gameObject.SetActive(true);
                slotView.SetBoostState(boost != null);
            }

            // Toggling the parent off and on again makes Unity call OnDisable and OnEnable on the
            // active components beneath it, including the slots just activated.
            if (TrainingsgebaeudeSlotParent != null)
            {
                TrainingsgebaeudeSlotParent.gameObject.SetActive(false);
                TrainingsgebaeudeSlotParent.gameObject.SetActive(true);
            }

            AufwertenShine.gameObject.SetActive(gebaeude.CanAufwerten);
        }

        /// <summary>
        /// Sorts each non-empty list by Raritaetsstufe, highest first, with ties ordered by
        /// localised name. For example, items with rarities 3, 1 and 3 named B, A and A become
        /// A(3), B(3), A(1). Null and empty lists are left as they are.
        /// </summary>
        private void OrderItems()
        {
            if (items == null) return;

            // The keys are copied first, because assigning items[key] while enumerating items.Keys
            // would invalidate the enumerator.
            var keys = items.Keys.ToList();

            foreach (var itemKey in keys)
            {
                if (!items.ContainsKey(itemKey) || items[itemKey] == null || items[itemKey].Count <= 0)
                {
                    continue;
                }

                // The localised name is fetched through ILoca for each item as its sort key.
                items[itemKey] = items[itemKey].OrderByDescending(x => x.Entity.Raritaetsstufe).ThenBy(x => IoC.Get<ILoca>().Get(x.Entity.Name)).ToList();

            }
        }

        /// <summary>
        /// The checks run in order, and the first failing check sets its message and returns. The
        /// finally block then publishes that message, but only if this view has not recorded a
        /// problem yet.
        /// </summary>
        private void TrackGhost(int tabId, int id, GameObject go, List<TrainingsitemTyp> tabs)
        {
            IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
            DynamicHorizontalList list = ItemSelect.List;
            string wrongistsValueInWrapper = string.Empty;
            try
            {
                if (tabs == null)
                {
                    wrongistsValueInWrapper = "Tabs are null";
                    return;
                }

                if (tabs.Count < tabId)
                {
                    wrongistsValueInWrapper = "Tab id is bigger than tab count";
                    return;
                }

                if (items.Count < tabs.Count)
                {
                    wrongistsValueInWrapper = "Tab Count bigger than count of tabs in items";
                    return;
                }

                if (items[tabs[tabId]] == null)
                {
                    wrongistsValueInWrapper = "Tab with id " + tabId + " is Null";
                    return;
                }

                if (!items.Keys.Contains(tabs[tabId]))
                {
                    wrongistsValueInWrapper = "Items do not contain the wanted tab";
                    return;
                }

                if (id < 0)
                {
                    wrongistsValueInWrapper = "Id is smaler than 0";
                    return;
                }

                if (id >= items[tabs[tabId]].Count)
                {
                    wrongistsValueInWrapper = "Id is larger than Items in current Tab";
                    return;
                }

                if (items[tabs[tabId]][id] == null)
                {
                    wrongistsValueInWrapper = "The itemwrapper is null";
                    return;
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(wrongistsValueInWrapper) && ghostItemTrackingProperties == null)
                {
                    ghostItemTrackingProperties = new GhostItemTrackingProperties(wrongistsValueInWrapper, list, id, tabId, tabs, items);
                    publishSubscribe.Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.GhostItem, ghostItemTrackingProperties.Init()));
                }
            }
        }
    }
}
