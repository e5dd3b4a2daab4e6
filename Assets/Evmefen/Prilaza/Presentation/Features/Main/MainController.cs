/*
 * Switches the main scene between the live game world and a static screenshot. Lock captures a
 * snapshot once per lock cycle, shows the screenshot panel, and turns off the world, the camera,
 * the overlay panels and multi-touch. Unlock reverses all of that and re-arms the snapshot. Every
 * scene reference is null-checked, so any of them may be left unassigned. MainEventsPayload
 * carries an event with either a player candidate or a training item.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.CameraControls;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.ShadowGeneration;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class MainEventsPayload
    {
        public MainEvents Event;

        public FussballspielerCandidate PayloadCandidate;
        public TrainingsitemWrapper TrainingItemWrapperPayload;

        /// <summary>
        /// Each constructor sets Event and one payload field; the other field stays null.
        /// </summary>
        public MainEventsPayload(MainEvents @event, FussballspielerCandidate payloadCandidate)
        {
            Event = @event;
            PayloadCandidate = payloadCandidate;
        }

        public MainEventsPayload(MainEvents @event, TrainingsitemWrapper payloadCandidate)
        {
            Event = @event;
            TrainingItemWrapperPayload = payloadCandidate;
        }
    }

    public class MainController : BaseController<MainView>
    {
        public List<TutorialHintGameWorld> TutorialHintsGameWorld;

        public GameObject WorldCamera;
        public GameWorldScreenshotCamera ScreenShotCamera;
        public GameObject ScreenshotPanel;
        public GameObject GameWorld;

        public GameObject MainUiButtonsParentPanel;
        public GameObject BuildMenuPanel;
        public GameObject BuildingLabelsPanel;
        public GameObject TutorialAnchorsPanel;
        public GameObject TutorialGameObject;

        public ShadowController ShadowController;

        /// <summary>
        /// Set by Init. Before Init, Lock still calls base.Lock and disables multi-touch but shows
        /// no screenshot.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Starts true and is cleared after a snapshot, so repeated Lock calls without an Unlock
        /// reuse the first snapshot. Unlock sets it again.
        /// </summary>
        private bool takeScreenshot = true;

        public override void Unlock()
        {
            base.Unlock();
            ShowWorld();

            // Multi-touch is on only while the live world is shown.
            Input.multiTouchEnabled = true;
            takeScreenshot = true;
        }

        public override void Lock()
        {
            base.Lock();
            if (initialized)
            {
                ShowScreenShot();
            }

            Input.multiTouchEnabled = false;
        }

        public override void Init()
        {
            base.Init();

            initialized = true;
        }

        /// <summary>
        /// The coroutine runs on this MonoBehaviour, so it stops if this object is deactivated or
        /// destroyed.
        /// </summary>
        public void UpdateShadows()
        {
            StartCoroutine(ShadowController.UpdateShadows());
        }

        private void ShowScreenShot()
        {
            // The snapshot is taken before GameWorld and WorldCamera are deactivated below, so the
            // world is still active when it is captured.
            if (ScreenShotCamera != null && takeScreenshot)
            {
                ScreenShotCamera.TakeGameWorldSnapshot();
                takeScreenshot = false;
            }

            if (ScreenshotPanel != null)
            {
                ScreenshotPanel.SetActive(true);
            }

            if (MainUiButtonsParentPanel != null)
            {
                MainUiButtonsParentPanel.SetActive(false);
            }

            if (BuildMenuPanel != null)
            {
                BuildMenuPanel.SetActive(false);
            }

            if (BuildingLabelsPanel != null)
            {
                BuildingLabelsPanel.SetActive(false);
            }

            if (TutorialAnchorsPanel != null)
            {
                TutorialAnchorsPanel.SetActive(false);
            }

            if (GameWorld != null)
            {
                GameWorld.SetActive(false);
            }

            if (WorldCamera != null)
            {
                WorldCamera.SetActive(false);
            }
        }

        /// <summary>
        /// Mirrors ShowScreenShot: every object hidden there is shown again, and the screenshot
        /// panel is hidden.
        /// </summary>
        private void ShowWorld()
        {
            if (ScreenshotPanel != null)
            {
                ScreenshotPanel.SetActive(false);
            }

            if (MainUiButtonsParentPanel != null)
            {
                MainUiButtonsParentPanel.SetActive(true);
            }

            if (BuildMenuPanel != null)
            {
                BuildMenuPanel.SetActive(true);
            }

            if (BuildingLabelsPanel != null)
            {
                BuildingLabelsPanel.SetActive(true);
            }

            if (TutorialAnchorsPanel != null)
            {
                TutorialAnchorsPanel.SetActive(true);
            }

            if (GameWorld != null)
            {
                GameWorld.SetActive(true);
            }

            if (WorldCamera != null)
            {
                WorldCamera.SetActive(true);
            }
        }
    }
}
