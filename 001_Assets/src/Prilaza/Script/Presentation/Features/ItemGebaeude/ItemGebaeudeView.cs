using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Framework.Presentation;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemGebaeude {
    public class ItemGebaeudeView : BaseView {

        public Text GebaeudeName;
        public Text GebaeudeStufe;
        public Button AufwertenButton;
        public Button CloseButton;
        public ItemGebaeudeStufeView[] Stufen;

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

            for (int i = 0; i < this.Stufen.Length; i++) {
                this.Stufen[i].UpdateView(i + 1);
            }
        }

        public void UpdateSchloss(string itemUniqueId) {
            RewardGebaeudeStufeItem stufeItem = this.rewardItemEntity.RewardGebaeudeStufeItems.First(x => x.GetState(itemUniqueId) != ItemFreischaltungState.None);

            foreach (IItemFreischaltungConfig config in this.GetComponentsInChildren<IItemFreischaltungConfig>()) {
                config.UpdateView(stufeItem, itemUniqueId);
            }
        }
    }
}
