/*
 * Overlay of controls shown over a building while it is being placed or moved. ShowButtons,
 * ShowLongtap and HideAll toggle the two control groups, and FillCounter drives the long-tap
 * progress image. OnBuild and OnCancel turn taps into notifications on the IoC event system. Lock
 * and Unlock set isLocked; while it is set, OnBuild shows a localized fly-up message instead of
 * sending BuildBuilding, and the build button's images are tinted grey. IsMoveMode is set from
 * outside and decides which build-menu events OnCancel sends; it is cleared after every cancel.
 */
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class HoverBuildMenuView : HoverOver3DElement
    {
        public GameObject Longtap;
        public GameObject Buttons;
        public Image LongTapCounterFill;
        public Button BuildButton;
        public FlyUpView FlyUpView;
        /// <summary>
        /// Set by callers before a cancel can happen; OnCancel reads it and then resets it to
        /// false.
        /// </summary>
        public bool IsMoveMode;
        
        /// <summary>
        /// Starts unlocked, so building is allowed until Lock is called.
        /// </summary>
        private bool isLocked = false;

        public void ShowButtons(bool show)
        {
            Buttons.SetActive(show);
        }

        public void ShowLongtap(bool show)
        {
            Longtap.SetActive(show);
        }

        public void HideAll()
        {
            Buttons.SetActive(false);
            Longtap.SetActive(false);
        }

        public void FillCounter(float fill)
        {
            // Image.fillAmount works in the range 0 to 1; for example 0.5 fills half of a
            // filled-type image.
            LongTapCounterFill.fillAmount = fill;
        }

        public void OnBuild()
        {
            // A locked overlay only gives feedback and never raises the build event.
            if (isLocked)
            {
                FlyUpView.FlyUpText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FLYOUT_FALSCHE_POSITION_");
                FlyUpView.SpawnFlyUpText();
                return;
            }
            
            IoC.Get<IEventSystem>().Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.BuildBuilding));
        }

        public void OnCancel()
        {
            // DisableBauModus is raised first on both paths, before any build-menu event.
            IoC.Get<IEventSystem>().Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.DisableBauModus));
        
            if (IsMoveMode)
            {
                // if we are moving back to the buildmenu, the whole initialization process starts like loading the procduction buildings etc
                // everything takes so long that the move menu is already shown before we call show buildmenu here 
                // so we need to tell the buildmenu that it will soon be called again/must restart initialization or wait with the hiding of the move mode
                IoC.Get<IEventSystem>().Notify(MainEvents.ReturnFromBuildMenu);
                // In move mode the build menu is first told via ReturnFromBuildMenu that it will
                // be needed again, and then told to hide.
                IoC.Get<IEventSystem>().Notify(new BuildMenuEventPayload(BuildMenuEvents.HideBuildMenu));
            }
            else
            {
                // Outside move mode, cancelling leads straight back to the build menu.
                IoC.Get<IEventSystem>().Notify(new BuildMenuEventPayload(BuildMenuEvents.ShowBuildMenu));
            }
            
            // Reset so that a later cancel takes the normal path unless a caller sets move mode
            // again.
            IsMoveMode = false;
        }
        
        public void Lock()
        {
            isLocked = true;
            
            // Grey only changes colour; isLocked is what actually blocks building.
            SetColors(Color.grey);
        }
        
        public void Unlock()
        {
            isLocked = false;
            
            SetColors(Color.white);
        }

        public void ShowNotEnoughResourcesFlyOut()
        {
            FlyUpView.FlyUpText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FLYOUT_NICHT_GENUG_CASH_");
            FlyUpView.SpawnFlyUpText();
        }

        public void HideFlyOutText()
        {
            // Hides the animator's object but leaves the text in place; SpawnFlyUpText is expected
            // to show it again.
            FlyUpView.FlyUpAnimator.gameObject.SetActive(false);
        }
        
        private void SetColors(Color color)
        {
            // GetComponentsInChildren includes the button's own Image as well as its active child
            // images.
            foreach (var image in BuildButton.GetComponentsInChildren<Image>())
            {
                image.color = color;
            }
        }
    }
}
