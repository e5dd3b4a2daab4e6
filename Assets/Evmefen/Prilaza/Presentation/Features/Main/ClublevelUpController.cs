/*
 * Drives the club level-up screen. Init picks the level-up category, shows the old and new level
 * through the view and arms a tap that tells the PlayMaker state machine to finish its animation.
 * ShowNextBuildings then drops that tap, lists the buildings unlocked next and wires the single
 * button either to the reward screen or to closing. The other public methods only forward to the
 * state machine or raise ClublevelupEvents, so the screen's flow is steered by whoever listens to
 * those events.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Platform.IronSourcePlattform;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class ClublevelUpController : BaseController<ClublevelUpView>
    {
        public PlayMakerFSM Fsm;
        public List<GameObject> ClubLevelUpKategoGameObjects;
        public GameObject NextClubLevelUpIcon;
        public Button GebaeudeFreigeschaltetButton;
        public Text GebaeudeFreigeschaltetButtonText;
        public CanvasGroup BackgroundDisable;
        private TKTapRecognizer tapRecognizer;

        public void SetClubLevelMenuUi(ClubLevelMenuState clubeClubLevelMenuState)
        {
            // Reparents the next-level icon under this controller on every call, whichever
            // category is picked.
            NextClubLevelUpIcon.transform.SetParent(transform);

            if (ClubLevelUpKategoGameObjects != null && ClubLevelUpKategoGameObjects.Count > 0)
            {
                // Hides every category first so exactly one stays visible. The enum's integer
                // value is used as a list index, so the list order must match the enum and the
                // value must be below Count.
                ClubLevelUpKategoGameObjects.ForEach(e => e.SetActive(false));
                int index = (int)clubeClubLevelMenuState;
                ClubLevelUpKategoGameObjects[index].SetActive(true);
            }
            else
            {
                Debug.LogError($"No Subtap added for the Menus");
            }
        }

        public void DisableBackground()
        {
            BackgroundDisable.alpha = 0;
        }

        public void Init(int currentClublevel)
        {
            // The category is set before base.Init and before showing, so the first visible frame
            // already has the level-up category.
            SetClubLevelMenuUi(ClubLevelMenuState.Stufenaufstieg);

            base.Init();
            view.Show(currentClublevel);
            Show();
            // The tap stays registered until ShowNextBuildings removes it, and each tap sends
            // "FinishAnimation" to Fsm.
            RegisterTap();
        }

        public void StartMainLevelupAnimation()
        {
            Fsm.SendEvent("StartAnimation");
        }

        public void SwitchToBelohnung()
        {
            EventSystem.Notify(ClublevelupEvents.ClubLevelUpBelohnungsScreenSwitch);
        }

        public void GetBelohnung()
        {
            EventSystem.Notify(ClublevelupEvents.ClubLevelClaimLootbox);
        }

        public void CloseClubLevelUp()
        {
            EventSystem.Notify(ClublevelupEvents.ClubLevelFinshed);
        }

        public void ShowNextBuildings(bool hasBelohnung, NextGebaeudeUnlockEntity nextGebaeudeUnlockEntity)
        {
            // Relies on Init having run, since tapRecognizer is only set in RegisterTap.
            DeRegisterTap();
            RegisterFunktionToButton(hasBelohnung);
            view.ShowNextBuildings(nextGebaeudeUnlockEntity);
        }

        private void RegisterFunktionToButton(bool hasBelohnung)
        {
            // Clearing first keeps repeated calls from stacking handlers, so one click raises only
            // one event.
            GebaeudeFreigeschaltetButton.onClick.RemoveAllListeners();

            if (hasBelohnung)
            {
                GebaeudeFreigeschaltetButtonText.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_LEVEL_UP_BELOHNUNG_");
                GebaeudeFreigeschaltetButton.onClick.AddListener(SwitchToBelohnung);
            }
            else
            {
                GebaeudeFreigeschaltetButtonText.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_LEVEL_UP_CLOSE_");
                GebaeudeFreigeschaltetButton.onClick.AddListener(CloseClubLevelUp);
            }
        }

        private void OnFsmFinished()
        {
            EventSystem.Notify(ClublevelupEvents.BigAnimationFinished);
        }
        
        private void DeRegisterTap()
        {
            TouchKit.removeGestureRecognizer(tapRecognizer);
        }

        private void RegisterTap()
        {
            // A new recognizer is created on each call, and DeRegisterTap removes only the one
            // last stored here.
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += r => Fsm.SendEvent("FinishAnimation");
            TouchKit.addGestureRecognizer(tapRecognizer);
        }

    }
}
