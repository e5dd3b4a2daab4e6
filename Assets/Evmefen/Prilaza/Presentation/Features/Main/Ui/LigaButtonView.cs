using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class LigaButtonView : MonoBehaviour
    {
        public Text Headline;
        public Text LigaTimerLabel;
        public Text LargeText;
        public GenericTooltipController Popup;
        public Text PopupHeader;
        public Text PopupDescription;
        public Text PopupRequirementLabel;
        public Text TodoBadgeText;
        public GameObject PopupClublevelRequirement;
        public Text PopupClublevelRequirementText;
        public Text LigaLevelText;

        public GameObject LockGameObject;
        public GameObject LigaLevel;
        public GameObject TodoBadge;

        public FlyUpView FlyUp;

        /// <summary>
        /// 3600 seconds is one hour, and at or below it the matchday timer turns red.
        /// </summary>
        private const int CountDownSecondsRed = 3600;

        private LigaWrapper model;
        private bool hasBelohnung;

        /// <summary>
        /// Resolved from IoC on every access, and SetUpTimer and Exit both go through it to start
        /// and cancel the countdown.
        /// </summary>
        private ICountdownCallback LigaAndSpielCountdownCallback => IoC.Get<ICountdownCallback>();
        
        public void Init(LigaWrapper ligaWrapper, bool hasBelohnung)
        {
            model = ligaWrapper;
            // Kept so the countdown handler can skip timer updates while a reward is pending.
            this.hasBelohnung = hasBelohnung;

            if (hasBelohnung)
            {
                ShowBelohnung(ligaWrapper.CurrentLigaLevel);
            }
            else
            {
                ShowCurrentLiga(ligaWrapper);
            }
        }

        public void ShowBelohnung(int currentLigaLevel)
        {
            var loca = IoC.Get<ILoca>();
            var button = GetComponent<Button>();
            // Listeners are cleared first so the reward click is the only action on the button.
            button.onClick.RemoveAllListeners();
            LigaLevelText.text = currentLigaLevel.ToString();
            LockGameObject.SetActive(false);

            TodoBadge.SetActive(true);
            // A pending reward always shows a badge of exactly one.
            TodoBadgeText.text = "1";
            
            // Reuses the season-ended look: headline hidden, large text shown and timer hidden.
            OnSaisonCompleted(loca);
            button.onClick.AddListener(() =>
            {
                IoC.Get<IEventSystem>().Notify(MainEvents.LigaGetReward);                
            });
        }
        
        public void Exit()
        {
            LigaAndSpielCountdownCallback.Cancel();
        }

        public void UpdateHeadlineAndTodoBadge(LigaWrapper wrapper)
        {
            model = wrapper;
            // The model is replaced even for an inactive league, but the headline and badge then
            // keep their old state.
            if (!model.IsActive) return;

            LigaLevelText.text = model.CurrentLigaLevel.ToString();

            // The matchday index is shown one higher, so 2 appears as 3.
            Headline.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_MAINUI_SPIELTAG_", (model.GetCurrentSpieltag() + 1).ToIntLocaVar());
            
            
            var openMatchdaysCount = 0;
            // Counts only upcoming games whose matchday is playable now. The badge text is written
            // only for a positive count, so a hidden badge keeps its old text.
            foreach (var possilbeGame in model.GetAnstehendeSpiele())
            {
                if (model.IsSpielVerfuegbar(possilbeGame.Spieltag))
                {
                    openMatchdaysCount++;
                }
            }

            TodoBadge.SetActive(openMatchdaysCount > 0);
            if (openMatchdaysCount > 0)
            {
                TodoBadgeText.text = openMatchdaysCount.ToString();
            }
        }
        /// <summary>
        /// Same as the overload above, but it reads the model stored by Init or the last update, so
        /// one of those must have run first.
        /// </summary>
        public void UpdateHeadlineAndTodoBadge()
        {
            if (!model.IsActive) return;

            LigaLevelText.text = model.CurrentLigaLevel.ToString();

            Headline.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_MAINUI_SPIELTAG_", (model.GetCurrentSpieltag() + 1).ToIntLocaVar());
            
            
            var openMatchdaysCount = 0;
            foreach (var possilbeGame in model.GetAnstehendeSpiele())
            {
                if (model.IsSpielVerfuegbar(possilbeGame.Spieltag))
                {
                    openMatchdaysCount++;
                }
            }

            TodoBadge.SetActive(openMatchdaysCount > 0);
            if (openMatchdaysCount > 0)
            {
                TodoBadgeText.text = openMatchdaysCount.ToString();
            }
        }
        
        
        private void ShowCurrentLiga(LigaWrapper ligaWrapper)
        {
            var button = GetComponent<Button>();
            // Clearing listeners keeps repeated calls from adding more actions to the one button.
            button.onClick.RemoveAllListeners();

            var loca = IoC.Get<ILoca>();

            // Defaults are set before the branches, so each branch only changes what differs. The
            // badge starts visible for any unlocked league.
            LigaLevelText.text = ligaWrapper.CurrentLigaLevel.ToString();
            LigaLevel.SetActive(ligaWrapper.IsFreigeschaltet);
            LockGameObject.SetActive(!ligaWrapper.IsFreigeschaltet);
            TodoBadge.SetActive(ligaWrapper.IsFreigeschaltet);

            LigaTimerLabel.gameObject.SetActive(false);
            Headline.gameObject.SetActive(true);
            LargeText.gameObject.SetActive(false);
            Popup.TooltipRoot.gameObject.SetActive(false);

            // Branch order matters: lock is checked first, then participants, then end, then
            // activity, and the active case is the fallback. So an unlocked league that has ended
            // but lacks participants shows the not-ready text.
            if (!ligaWrapper.IsFreigeschaltet)
            {
                var neededClublevel = ligaWrapper.Konfiguration.LigaFreischaltungClublevel;
                Headline.text = loca.Get("_INTERFACE_TOOLTIP_MAINUI_LEAGUE_LOCKED_TITLE_");
                PopupHeader.text = loca.Get("_INTERFACE_TOOLTIP_MAINUI_LEAGUE_LOCKED_TITLE_");
                PopupDescription.text = loca.Get("_INTERFACE_TOOLTIP_MAINUI_LEAGUE_LOCKED_CONTENT_");
                PopupClublevelRequirement.SetActive(true);
                PopupRequirementLabel.gameObject.SetActive(true);
                PopupRequirementLabel.text = loca.Get("_INTERFACE_TOOLTIP_MAINUI_LEAGUE_LOCKED_REQUIRED_");
                PopupClublevelRequirementText.text = neededClublevel.ToString();
                LigaTimerLabel.gameObject.SetActive(true);
                // The timer label shows a dash instead of a countdown while locked.
                LigaTimerLabel.text = "-";
                button.onClick.AddListener(() => { Popup.EnableTooltip(); });
            }
            else if (!ligaWrapper.HasLigaEnoughParticipants)
            {
                LargeText.gameObject.SetActive(true);  
                LargeText.text = loca.Get("_INTERFACE_BUTTON_MAINUI_LEAGUE_NOT_READY_"); 
                Headline.gameObject.SetActive(false);  
                TodoBadge.SetActive(false);
                button.onClick.AddListener(() =>
                {
                    FlyUp.Init(IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_MAINUI_LEAGUE_NOT_READY_"));
                    FlyUp.SpawnFlyUpText();
                });
                   
            }
            else if (ligaWrapper.HasLigaEnded)
            {
                Headline.text = loca.Get("_INTERFACE_BUTTON_MAINUI_STARTET_IN_");
                TodoBadge.SetActive(false);
                OnSaisonCompleted(loca);
                button.onClick.AddListener(() =>
                {
                    IoC.Get<IEventSystem>().Notify(MainEvents.LigaButtonInteracted);
                });
            }
            else if (!ligaWrapper.IsActive)
            {
                // An inactive league that has not started counts down to its start and gets no
                // click action. One that has started shows the season-ended text, also without a
                // click action.
                if (!ligaWrapper.HasLigaStarted)
                {
                    Headline.text = loca.Get("_INTERFACE_BUTTON_MAINUI_STARTET_IN_");
                    SetUpTimer(UpdateTimeToLigaStart);
                }
                else
                {
                    OnSaisonCompleted(loca);
                }
                TodoBadge.SetActive(false);
            }
            else
            {
                UpdateHeadlineAndTodoBadge(ligaWrapper);
                button.onClick.AddListener(() => { IoC.Get<IEventSystem>().Notify(MainEvents.LigaButtonInteracted); });
                SetUpTimer(UpdateTimeToSpieltagEnd);
            }
        }

        private void OnSaisonCompleted(ILoca loca)
        {
            Headline.gameObject.SetActive(false);
            LargeText.gameObject.SetActive(true);
            LargeText.text = loca.Get("_INTERFACE_BUTTON_MAINUI_SAISON_BEENDET_");
            LigaTimerLabel.gameObject.SetActive(false);
        }

        private void SetUpTimer(Action<TimeSpan> methodToExecute)
        {
            LigaTimerLabel.gameObject.SetActive(true);

            // Cancelling before starting keeps a single repeating callback when the state is
            // rebuilt.
            LigaAndSpielCountdownCallback.Cancel();
            LigaAndSpielCountdownCallback.StartAndRepeat(1f, methodToExecute);
            
            // Fills the label at once. Both handlers ignore their TimeSpan argument and read the
            // stored model instead.
            methodToExecute.Invoke(TimeSpan.Zero);
        }

        private void UpdateTimeToLigaStart(TimeSpan obj)
        {
            LigaTimerLabel.text = model.GetTimeToNextLiga().TotalSeconds.ToTimeLocaVar().GetValue();
        }

        private void UpdateTimeToSpieltagEnd(TimeSpan obj)
        {
            // Updates are skipped while inactive or while a reward is pending, so the label keeps
            // its last text.
            if (!model.IsActive) return;
            if (hasBelohnung) return;

            var remainingTimeToStartOfTheMatch = model.GetRemainingSpielTime(model.GetCurrentSpieltag()).TotalSeconds;
            LigaTimerLabel.text = remainingTimeToStartOfTheMatch.ToTimeLocaVar().GetValue();

            LigaTimerLabel.color = (remainingTimeToStartOfTheMatch <= CountDownSecondsRed)
                ? SingletonMonoBehaviour<ColorProvider>.Instance.RedCard
                : Color.white;

            // Blinks the label, visible for two of every three seconds. With 100.4 seconds left
            // the remainder is 1.4 and the label shows, while with 101.5 the remainder is 2.5 and
            // it hides.
            LigaTimerLabel.gameObject
                .SetActive(remainingTimeToStartOfTheMatch % 3 < 2);
        }
    }
}
