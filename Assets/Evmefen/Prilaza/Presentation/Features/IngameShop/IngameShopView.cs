/*
 * Builds the in-game shop screen and animates its currency labels. AddKategorie creates one
 * category view per category wrapper, with that category's containers, under the shared layout
 * parent. The created views are kept in creation order so that MoveScrollRect can find a category
 * by its shop position; Show and UpdateView both scroll through it. CashChanged and CoinsChanged
 * start two-second iTween value tweens. The tween's per-frame callbacks rewrite the label and the
 * stored current value, so a later tween starts from wherever the earlier one had reached.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.ItemDetails;
using Evmefen.Shared.Entities.Items;
using Evmefen.Prilaza.Presentation.Features.IngameShopItemDetail;

namespace Evmefen.Prilaza.Presentation.Features.IngameShop {
    public class IngameShopView : BaseView {
        public RectTransform KategorienTransform;
        public ScrollRect ScrollRect;

        public GameObject KategorienPrefab;
        public GameObject BannerPrefab;

        public Text CoinsText;
        public Text CashText;

        public IngameShopStartPosition StartPosition;

        /// <summary>
        /// Holds the category views in the order they were added; index 0 is the target for the Top
        /// position.
        /// </summary>
        private List<IngameShopKategorieView> kategorieViews = new List<IngameShopKategorieView>();

        private int currentCash;
        private int currentCoins;

        public void AddKategorie(IngameShopKategorieWrapper katWrapper) {
            var kategorieView = Instantiate<GameObject>(KategorienPrefab, KategorienTransform).
                GetComponent<IngameShopKategorieView>();

            kategorieView.Init(katWrapper);

            foreach (var container in katWrapper.Containers) {
                kategorieView.AddContainer(container);
            }

            kategorieViews.Add(kategorieView);
        }

        public void AddBanner(IngameShopContainerWrapper specialOffer) {
            // The banner becomes a sibling of the category views, so it counts toward the child
            // count and sibling indices that MoveScrollRect uses.
            Instantiate<GameObject>(BannerPrefab, KategorienTransform);
        }

        public void UpdateView(IngameShopStartPosition startPosition) {
            MoveScrollRect(startPosition);
        }

        public override void Show() {
            base.Show();
            MoveScrollRect(StartPosition);
        }

        public void Buy() {
            EventSystem.Notify<IngameShopItemDetailEvents>(IngameShopItemDetailEvents.Buy);
        }

        public void MoveScrollRect(int startPosition) {
            // Casts a raw int, for example one passed from a UI event, to the start position enum.
            MoveScrollRect((IngameShopStartPosition)startPosition);
        }

        public void MoveScrollRect(IngameShopStartPosition startPosition) {
            IngameShopKategorieView target;

            if (startPosition == IngameShopStartPosition.Top) {
                // An empty list makes this indexing throw, so the null check below is never
                // reached for Top.
                target = kategorieViews[0];
            }
            else {
                target = kategorieViews.FirstOrDefault(x => x.ShopKategorie.ShopPosition == startPosition);
            }

            if (target == null) {
                Debug.LogError("The given category: " + startPosition.ToString() + "could not be found");
                return;
            }

            var groupSetup = this.ScrollRect.content.GetComponent<VerticalLayoutGroup>();

            var mySibIndex = target.transform.GetSiblingIndex();
            var maxSibIndex = target.transform.parent.childCount;

            // Treats every child as equal in height. Content 1000 with padding 50 top and 50
            // bottom gives 900; with 3 children and the target at sibling index 2, the distance is
            // 900 / 3 * 2 = 600.
            var labelHeight = this.ScrollRect.content.rect.height - groupSetup.padding.bottom - groupSetup.padding.top;

            var scrollingDistance = (labelHeight) / maxSibIndex * mySibIndex;

            // When less than one viewport height remains below the target, it jumps to the bottom.
            // Using the numbers above, 900 - 600 = 300, which is less than a 400 viewport, so the
            // position becomes 0. Otherwise the content moves to 600 - 1000 * 0.5 = 100.
            if (labelHeight - scrollingDistance < ScrollRect.viewport.rect.height) {
                ScrollRect.verticalNormalizedPosition = 0;
            }
            else{
                var scrollnewPos =(scrollingDistance - this.ScrollRect.content.rect.height*0.5f);
                this.ScrollRect.content.anchoredPosition = new Vector2(0, scrollnewPos);
            }
        }

        public void CashChanged(int cash) {
            // iTween calls OnCountDownValue by name on this GameObject every frame, starting from
            // the last value shown.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", currentCash, "to", cash,"time", 2f, "onupdate", "OnCountDownValue"));
        }

        public void CoinsChanged(int coins) {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", currentCoins, "to", coins, "time", 2f, "onupdate", "OnCoinsCountDownValue"));
        }

        internal void SetCoins(int value) {
            currentCoins = value;
            // Sets the label and the tween baseline immediately, without animation; coins use the
            // same cash formatting.
            CoinsText.text = value.ToCashLocaVar().GetValue();
        }

        internal void SetCash(int value) {
            currentCash = value;
            CashText.text = value.ToCashLocaVar().GetValue();
        }

        private void OnCountDownValue(float value) {
            // Tweened values are floats and are rounded to whole amounts before display.
            OnCountDown(Mathf.RoundToInt(value));
        }

        private void OnCountDown(int value) {
            currentCash = value;
            CashText.text = value.ToCashLocaVar().GetValue();
        }

        private void OnCoinsCountDownValue(float value) {
            OnCoinsCountDown(Mathf.RoundToInt(value));
        }

        private void OnCoinsCountDown(int value) {
            currentCoins = value;
            CoinsText.text = value.ToCashLocaVar().GetValue();
        }
    }
}
