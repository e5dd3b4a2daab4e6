/*
 * Base for controllers that spawn a view prefab and then drive the view through SetupData, Init,
 * UpdateView and Exit. The prefab comes from the inspector-assigned Prefab or, when that is empty,
 * from an asset bundle. ContentLoadedCallback fires only once the controller has finished
 * ContentLoaded and the view reports IsReady, whichever of the two happens last.
 */
using System;
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Platform;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform.Loca;

namespace Evmefen.Framework.Presentation
{
    public abstract class SubController<TView> : MonoBehaviour, IViewLoader, ISubController where TView : ISubView
    {
        public abstract string AssetName { get; }

        public virtual string AssetBundleName
        {
            get
            {
                return "assets";
            }
        }

        public abstract string AssetPath { get; }

        public GameObject Prefab;

        protected TView view;
        private bool isControllerReady;

        #region Lifecycle

        public GameObject SpawnedPrefab { get; set; }

        public Action ContentLoadedCallback { get; set; }

        /// <summary>
        /// An empty Prefab field selects asset-bundle loading.
        /// </summary>
        public bool IsAssetbundle => this.Prefab == null;

        public virtual void Init()
        {
            InstantiatePrefab();
        }

        public void InstantiatePrefab()
        {
            // Destroys any earlier instance, so repeated calls leave a single spawned view.
            CleanupPrefab();

            if (IsAssetbundle == true)
            {
                // The coroutine runs on Bootstrap.Instance, so its lifetime follows that object
                // rather than this one.
                Bootstrap.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<GameObject>(AssetBundleName, AssetName, ContentLoaded));
            }
            else
            {
                ContentLoaded(Prefab);
            }
        }

        public void CleanupPrefab()
        {
            GameObject.Destroy(this.SpawnedPrefab);
            this.SpawnedPrefab = null;
        }

        public void ContentLoaded(GameObject loadedGameObject)
        {
            this.SpawnedPrefab = GameObject.Instantiate(loadedGameObject, this.transform);
            this.view = this.SpawnedPrefab.GetComponent<TView>();
            // The callback is handed over before view.Init. A view that becomes ready during Init
            // therefore calls back while isControllerReady is still false, and the later call
            // below fires ContentLoadedCallback. A view that becomes ready afterwards fires it
            // through its own callback.
            view.IsReadyCallback = ControllerReady;

            this.SetupData();
            this.view.Init();

            isControllerReady = true;
            ControllerReady();
        }

        protected abstract void SetupData();

        /// <summary>
        /// Needs view, so it is only valid after ContentLoaded has run.
        /// </summary>
        public void UpdateView()
        {
            this.SetupData();
            this.view.UpdateView();
        }

        public void Exit()
        {
            this.view.Exit();
        }

        #endregion
        
        private void ControllerReady()
        {
            if (!isControllerReady || !view.IsReady)
            {
                return;
            }

            if (ContentLoadedCallback != null)
            {
                ContentLoadedCallback.Invoke();
            }
        }
    }
}
