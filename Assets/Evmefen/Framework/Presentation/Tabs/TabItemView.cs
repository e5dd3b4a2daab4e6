/*
 * View for one tab item that, on Init, loads its button prefab from an asset bundle and becomes
 * ready only once that button exists. It then reports readiness through IsReadyCallback, which
 * SubController assigns before calling Init.
 */
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Application;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Presentation.Tabs
{
    public abstract class TabItemView : SubView, ITabItemView
    {
        public abstract string ButtonLocaKey { get; }
        public GameObject Content;

        public abstract string AssetBundleName { get; }
        public abstract string ButtonPrefabName { get; }

        private TabItemButtonView buttonView;

        public TabItemData TabItemData { get; set; }

        public override void Init()
        {
            base.Init();

            Bootstrap.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<GameObject>(AssetBundleName, ButtonPrefabName, ButtonLoaded));
        }

        /// <summary>
        /// buttonView is null until ButtonLoaded has run.
        /// </summary>
        public void SetActive(bool isActive)
        {
            Content.SetActive(isActive);
            this.buttonView.SetActive(isActive);
        }

        private void ButtonLoaded(GameObject loadedButton)
        {
            buttonView = GameObject.Instantiate(loadedButton, this.transform).GetComponent<TabItemButtonView>();
            // Placed last so the button draws above the tab's other children.
            buttonView.transform.SetAsLastSibling();
            this.buttonView.Init(this.ButtonLocaKey, TabItemData);
            IsReady = true;
            // Not null-checked, so a view created outside SubController must have the callback set
            // first.
            IsReadyCallback();
        }
    }
}
