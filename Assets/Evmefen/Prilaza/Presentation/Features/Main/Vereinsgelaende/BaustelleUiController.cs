/*
 * Opens and closes the hover panel of one Baustelle building. Show looks up the matching
 * BaustelleBuildingStateHoverView in the scene by instance ID, fills in its cost and timer,
 * enables its button, scales the panel in and registers a full-screen touch recognizer. A later
 * touch that is neither on UI nor on the same building raises BaustellenEvents.HideView. Hide
 * disables the button, removes the recognizer and scales the panel out.
 */
#region

using System.Linq;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BaustelleUiController : BaseController<BaustelleBuildingStateHoverView>
    {
        private TKAnyTouchRecognizer anyTouchRecognizer;
        private GebaeudeWrapper gebaeudeWrapper;

        public override void Init()
        {
        }

        public void Show(GebaeudeWrapper wrapper, int cost)
        {
            gebaeudeWrapper = wrapper;
            view = FindObjectsOfType<BaustelleBuildingStateHoverView>().FirstOrDefault(x => x.GebaeudeInstanceId == wrapper.GebaeudeInstanceId);

            // With no matching view in the scene, nothing is registered and the panel stays
            // closed.
            if (view == null)
            {
                return;
            }
            RegisterAnyTouch();
            view.Show(cost);
            view.UpdateTime(wrapper);
            view.SetButtonInteractableState(true);
            iTween.ScaleTo(view.PanelParent, iTween.Hash(
                "scale", Vector3.one,
                "time", 0.3f,
                "easetype", iTween.EaseType.easeInOutBack));
        }

        /// <summary>
        /// Expects a prior Show that found a view; with view still null this throws.
        /// </summary>
        public void Hide()
        {
            view.SetButtonInteractableState(false);
            TouchKit.removeGestureRecognizer(anyTouchRecognizer);
            iTween.ScaleTo(view.PanelParent, iTween.Hash(
                "scale", Vector3.zero,
                "time", 0.3f,
                "easetype", iTween.EaseType.easeInOutBack));
        }

        public void RegisterAnyTouch()
        {
            // The recognizer covers a 1920 by 1080 rectangle starting at the origin.
            anyTouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, 1920, 1080));
            anyTouchRecognizer.onEnteredEvent += (recognizer) =>
            {
                if (UiExtensions.IsPointerOverUiObject() || view == null)
                {
                    return;
                }

                var ignoreClose = false;
                RaycastHit hit;
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    var ground = hit.transform.GetComponent<BuildingStateView>();
                    if (ground != null)
                    {
                        // Tapping the building whose panel is open keeps it open; any other
                        // building or empty ground closes it.
                        ignoreClose = ground.GebaeudeInstanceId == gebaeudeWrapper.GebaeudeInstanceId;
                    }
                }

                if (!ignoreClose)
                {
                    IoC.Get<IEventSystem>().Notify(BaustellenEvents.HideView);
                }
            };
            TouchKit.addGestureRecognizer(anyTouchRecognizer);
        }
    }
}
