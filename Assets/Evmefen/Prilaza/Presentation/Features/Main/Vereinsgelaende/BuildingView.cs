/*
 * Reacts to a tap on a building by bouncing it and asking the scene's TouchCameraControl to focus
 * on it at the same time. Only after both finish does it raise a VereinsgelaendeEventPayload with
 * its ID, type and configured event.
 */
#region

using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BuildingView : MonoBehaviour
    {
        public long GebaeudeInstanceId;
        public GebaeudeTyp GebaeudeTyp;
        public VereinsgelaendeEvents Event;
        public string UniqueId { get; set; }

        public bool LockAfterCallback = true;
        public bool ZoomActive = true;

        private bool cameraAnimationReady;
        private bool buildingAnimationReady;
        private bool canTweenStart = true;

        public virtual void Callback()
        {
            // Ignores taps while a previous bounce and focus are still pending, and always for
            // SucheReisende buildings.
            if (!canTweenStart || GebaeudeTyp == GebaeudeTyp.SucheReisende)
            {
                return;
            }
            canTweenStart = false;
            cameraAnimationReady = false;
            buildingAnimationReady = false;

            TweenIn();

            var boxCollider = GetComponent<BoxCollider>();
            var pos = transform.position;
            if (boxCollider != null)
            {
                // Focuses the collider's center; a 20 by 10 collider shifts the point by 10 in x
                // and 5 in z.
                pos = pos + new Vector3(boxCollider.size.x, 0, boxCollider.size.z) / 2;
            }
            FindObjectOfType<TouchCameraControl>().Select(pos, ZoomActive, () =>
            {
                cameraAnimationReady = true;
                OnComplete();
            });
        }

        /// <summary>
        /// The y values are world heights, so the building rises to 2 and settles at 0. iTween
        /// calls TweenOut and then BuildingAnimationFinished by name, so renaming either breaks the
        /// chain and leaves canTweenStart false, ignoring all later taps.
        /// </summary>
        private void TweenIn()
        {
            iTween.MoveTo(gameObject, iTween.Hash(
                "y", 2,
                "time", 0.125f,
                "easetype", iTween.EaseType.easeOutCubic,
                "oncomplete", "TweenOut"));
        }

        private void TweenOut()
        {
            iTween.MoveTo(gameObject, iTween.Hash(
                "y", 0,
                "time", 0.125f, 
                "easetype", iTween.EaseType.easeInCubic,
                "oncomplete", "BuildingAnimationFinished"));
        }

        private void BuildingAnimationFinished()
        {
            buildingAnimationReady = true;
            OnComplete();
        }

        private void OnComplete()
        {
            // Called by both the camera callback and the end of the bounce; only the second of the
            // two calls gets past this check.
            if (!cameraAnimationReady || !buildingAnimationReady)
            {
                return;
            }

            canTweenStart = true;
            Debug.Log(VereinsgelaendeEvents.Interacted + " " + GebaeudeInstanceId + " [" + GebaeudeTyp + "]");
            IoC.Get<IEventSystem>().Notify(new VereinsgelaendeEventPayload(GebaeudeInstanceId, GebaeudeTyp, Event));
        }
    }
}
