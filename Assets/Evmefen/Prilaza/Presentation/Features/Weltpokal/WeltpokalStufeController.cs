/*
 * Controls the stage tab. It holds the user wrapper and the resource flag, copies both onto the
 * view in SetupData, and forwards the tooltip, fly-up, extra-game animation and lootbox calls
 * directly to the view. The view uses the copied values during its UpdateView.
 */
using Evmefen.Prilaza.Application.Weltpokal;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalStufeController : TabItemController<WeltpokalStufeView>
    {
        public override string AssetName
        {
            get { return "WeltpokalStufePrefab"; }
        }

        public override string AssetPath
        {
            get { return "Assets/AssetBundles/Features/weltpokal/" + AssetName + ".prefab"; }
        }

        /// <summary>
        /// Read by the view for the stage, points, goals and extra-game data. It must be set before
        /// the data is pushed.
        /// </summary>
        public WeltpokalUserWrapper UserWrapper { get; set; }

        /// <summary>
        /// Decides the colour of the view's extra-game cost text, which is white only when this is
        /// true.
        /// </summary>
        public bool HasEnoughResource { get; set; }

        public void ShowToolTip(LootboxToolTipData data)
        {
            view.ShowToolTip(data);
        }

        public void SetFlyupText()
        {
            view.SetFlyupText();
        }

        public void SetUpAnimationZusatzspiel()
        {
            view.SetUpAnimationZusatzspiel();
        }

        /// <summary>
        /// lootboxIndex must be a valid index into the view's Ziele list, or the forwarded call
        /// throws.
        /// </summary>
        public void UpdateLootboxTrigger(int lootboxIndex)
        {
            view.UpdateLootboxTrigger(lootboxIndex);
        }

        protected override void SetupData()
        {
            // Base setup runs first, then both values are copied, so the view renders them on its
            // next UpdateView.
            base.SetupData();
            view.UserWrapper = UserWrapper;
            view.HasEnoughResource = HasEnoughResource;
        }
    }
}
