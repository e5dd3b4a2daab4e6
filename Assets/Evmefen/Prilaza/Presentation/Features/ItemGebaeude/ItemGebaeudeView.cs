/*
 * Shows an item building: its localized name, its current level, and for each reward level one row
 * of item cards unlocked there. Init wires the upgrade and close buttons and then calls
 * UpdateView, which rebuilds every row from scratch; UpdateSchloss later refreshes unlock state on
 * the IItemFreischaltungConfig components below this view.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Framework.Presentation;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemGebaeude {
    public class ItemGebaeudeView : BaseView {

        public Text GebaeudeName;
        public Text GebaeudeStufe;
        public Button AufwertenButton;
        public Button CloseButton;
        public ItemGebaeudeStufeView StufePrefab;
        public Transform StufenParent;
        // die Itemkarte (TrainingsCardView) mit ihrem Freischaltungs-Schalter
        public UiAnimatorSwitchImageConfig ItemCardPrefab;

        private readonly List<ItemGebaeudeStufeView> stufen = new List<ItemGebaeudeStufeView>();
        /// <summary>
        /// Kept from the last UpdateView for UpdateSchloss, so UpdateSchloss needs UpdateView to
        /// have run first.
        /// </summary>
        private RewardItemEntity rewardItemEntity;

        public void Init(GebaeudeWrapper gebaeudeWrapper, RewardItemEntity rewardItemEntity) {
            this.AufwertenButton.onClick.RemoveAllListeners();
            this.AufwertenButton.onClick.AddListener(() => this.EventSystem.Notify(new ItemGebaeudePayload(ItemGebaeudeEvents.AufwertenButtonInteracted)));
            this.CloseButton.onClick.RemoveAllListeners();
            this.CloseButton.onClick.AddListener(this.Close);

            this.UpdateView(gebaeudeWrapper, rewardItemEntity);
        }

        public void UpdateView(GebaeudeWrapper gebaeudeWrapper, RewardItemEntity rewardItemEntity) {
            this.rewardItemEntity = rewardItemEntity;
            this.GebaeudeName.text = this.Loca.Get(gebaeudeWrapper.Entity.Name);
            this.GebaeudeStufe.text = gebaeudeWrapper.CurrentGebaeudeLevel.ToString();

            // Old rows are destroyed and the list cleared before rebuilding, so repeated updates
            // do not stack rows; the cards are children of the rows and go with them.
            foreach (ItemGebaeudeStufeView stufe in this.stufen) {
                Destroy(stufe.gameObject);
            }
            this.stufen.Clear();

            // je Gebäudestufe eine Reihe mit den Items, die sie freischaltet
            for (int i = 0; i < rewardItemEntity.RewardGebaeudeStufeItems.Count; i++) {
                RewardGebaeudeStufeItem stufeItem = rewardItemEntity.RewardGebaeudeStufeItems[i];
                ItemGebaeudeStufeView stufe = Instantiate(this.StufePrefab, this.StufenParent);
                // Rows are numbered from 1: index 0 is shown as level 1.
                stufe.UpdateView(i + 1);
                this.stufen.Add(stufe);

                foreach (TrainingsitemRewardWrapper item in stufeItem.GetTrainingsitemWrappersDistinct()) {
                    // Each card is created from the switch-config prefab and set up through the
                    // TrainingsCardView on the same object, with the level it belongs to.
                    Instantiate(this.ItemCardPrefab, stufe.PrefabParent).GetComponent<TrainingsCardView>().Init(item, stufeItem);
                }
            }
        }

        public void UpdateSchloss(string itemUniqueId) {
            // The first level whose state for this id is not None is used; if none matches, First
            // throws InvalidOperationException.
            RewardGebaeudeStufeItem stufeItem = this.rewardItemEntity.RewardGebaeudeStufeItems.First(x => x.GetState(itemUniqueId) != ItemFreischaltungState.None);

            // Every config found gets the same level and id; GetComponentsInChildren without
            // arguments finds only active objects.
            foreach (IItemFreischaltungConfig config in this.GetComponentsInChildren<IItemFreischaltungConfig>()) {
                config.UpdateView(stufeItem, itemUniqueId);
            }
        }
    }
}
