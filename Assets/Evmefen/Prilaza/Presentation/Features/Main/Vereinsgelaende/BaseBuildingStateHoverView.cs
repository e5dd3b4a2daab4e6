/*
 * Base for hover icons over buildings that rescale with camera zoom: it subscribes to the static
 * TouchCameraControl.ZoomChanged event in Awake and removes the handler in OnDestroy.
 */
#region

using System;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Presentation.CameraControls;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BaseBuildingStateHoverView : BaseView
    {
        public long GebaeudeInstanceId = 0;
        public Image ActiveImage;
        public Image ShineImage;
        public Sprite ActiveSprite;
        public Sprite InactiveSprite;

        public float MaxIconScale = 1;
        public float MinIconScale = 0.5f;

        public HoverOver3DElement HoverOver3DElement { get; set; }

        /// <summary>
        /// Removing the handler matters because the event is static and would otherwise keep
        /// calling into a destroyed view.
        /// </summary>
        public virtual void OnDestroy()
        {
            TouchCameraControl.ZoomChanged -= TouchCameraControlOnZoomChanged;
        }

        private void Awake()
        {
            TouchCameraControl.ZoomChanged += TouchCameraControlOnZoomChanged;
            HoverOver3DElement = GetComponent<HoverOver3DElement>();
        }

        private void TouchCameraControlOnZoomChanged(object sender, EventArgs e)
        {
            // Throws if ZoomChanged is raised with other event args; a zoom of 0 maps to
            // MaxIconScale and 1 to MinIconScale.
            var args = (CameraZoomChangedEventArgs) e;
            var newScale = args.CurrentZoomstufe.Remap(0, 1, MaxIconScale, MinIconScale);
            transform.GetRectTransform().localScale = new Vector3(newScale, newScale, 1);
        }
    }
}
