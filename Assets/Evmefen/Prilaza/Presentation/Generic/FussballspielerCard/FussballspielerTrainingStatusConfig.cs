/*
 * Drives a card's training status panel from the candidate's running training. Init fetches the
 * countdown service once; with a training running it restarts a one-second repeating UpdateView
 * and sets the training-type icon. UpdateView sets the finish-now button, cost, remaining time,
 * glow and checkmark from the remaining duration, tweening the countdown text between ticks. The
 * two On handlers raise card events for finishing now or collecting, and OnDestroy stops the
 * countdown.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.EventSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerTrainingStatusConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public GameObject TrainingStatusPanel;
        public Image TrainingIcon;
        public Sprite StandardTrainingSprite;
        public Sprite ErholungsTrainingSprite;
        public Sprite FaehigkeitsTrainingSprite;
        public Sprite KonditionsTrainingSprite;
        public GameObject AbschliessenButton;
        public GameObject RemainingTimePanel;
        public Text AbschliessenCostText;
        public Text RemainingTimeText;
        public GameObject GlowPanel;
        public GameObject Checkmark;

        private Trainingsablauf runningTraining;
        private FussballspielerCandidate currentCandidate;
        /// <summary>
        /// Set by Show and cleared by Hide; in UpdateView it only gates the finish-now button.
        /// </summary>
        private bool isShown;
        private ICountdownCallback countdownCallback;
        /// <summary>
        /// Seconds last written to the countdown text. It is null before the first update and after
        /// the training finishes, which makes the next update write the value directly instead of
        /// tweening.
        /// </summary>
        private double? currentDisplayedTime = null;


        public void Init(FussballspielerCandidate fussballspieler)
        {
            if (countdownCallback == null)
            {
                countdownCallback = IoC.Get<ICountdownCallback>();
            }
            currentCandidate = fussballspieler;
            runningTraining = fussballspieler.CurrentRunningTraining;
            if (runningTraining != null)
            {
                // Cancelling first keeps a reused card from running a second countdown left over
                // from an earlier candidate.
                countdownCallback.Cancel();
                countdownCallback.StartAndRepeat(1, UpdateView);
                UpdateTrainingsIcon();
            }
            TrainingStatusPanel.SetActive(true);
            // With a training running, Hide ends up showing the panel because it calls Show;
            // without one it hides the panel and stops the countdown.
            Hide();
        }

        public void Show()
        {
            if (runningTraining == null)
            {
                return;
            }

            isShown = true;
            TrainingStatusPanel.SetActive(true);
            // Refreshes immediately so the panel is correct before the first countdown tick.
            UpdateView(System.TimeSpan.Zero);
        }

        public void Hide()
        {
            isShown = false;
            if (runningTraining != null)
            {
                Show();
            }
            else
            {
                TrainingStatusPanel.SetActive(false);
                countdownCallback.Cancel();
            }
        }

        /// <summary>
        /// Raises SofortBeendenTraining for the stored candidate; before Init it does nothing.
        /// </summary>
        public void OnSofortBeenden()
        {
            if (currentCandidate == null)
            {
                return;
            }
            IoC.Get<IEventSystem>().Notify(new FussballspielerCardEventPayload
            {
                EventType = FussballspielerCardEvents.SofortBeendenTraining,
                FussballspielerCandidate = currentCandidate
            });

        }

        public void OnAbholen()
        {
            if (currentCandidate == null)
            {
                return;
            }
            IoC.Get<IEventSystem>().Notify(new FussballspielerCardEventPayload
            {
                EventType = FussballspielerCardEvents.TrainingAbholen,
                FussballspielerCandidate = currentCandidate
            });
        }

        private void UpdateView(System.TimeSpan timeSpan)
        {
            if (runningTraining == null)
            {
                return;
            }
            var remainingTime = runningTraining.RestdauerForClient;
            // Zero or negative remaining time counts as finished.
            bool trainingIsFinished = remainingTime.TotalSeconds <= 0;
            AbschliessenButton.SetActive(isShown && !trainingIsFinished);
            // The price comes from TrainingsRepository for the candidate's training setup and the
            // remaining time, and is rewritten on every tick.
            AbschliessenCostText.text = TrainingsRepository.GetSofortBeendenPrice(currentCandidate.Trainingskonfiguration,
                runningTraining.RestdauerForClient).ToString();
            RemainingTimePanel.SetActive(!trainingIsFinished);
            GlowPanel.SetActive(trainingIsFinished);
            Checkmark.SetActive(trainingIsFinished);

            if (!trainingIsFinished)
            {
                // After the first tick the text tweens linearly over one second from the last
                // shown value to the new one, for example from 125 to 124 seconds, matching the
                // tick interval.
                if (currentDisplayedTime.HasValue)
                {
                    var targetTime = runningTraining.RestdauerForClient.TotalSeconds;
                    var from = currentDisplayedTime.Value;
                    iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", targetTime, "time", 1f, "easetype", iTween.EaseType.linear, "onupdate", "OnAnimateTimeValue"));
                }
                else
                {
                    OnAnimateTime(runningTraining.RestdauerForClient.TotalSeconds);
                }

                currentDisplayedTime = runningTraining.RestdauerForClient.TotalSeconds;
            }
            else
            {
                currentDisplayedTime = null;
            }
        }

        /// <summary>
        /// iTween calls this by name through the onupdate key, so the method name must match that
        /// string.
        /// </summary>
        void OnAnimateTimeValue(float value)
        {
            OnAnimateTime(value);
        }

        void OnAnimateTime(double value)
        {
            RemainingTimeText.text = value.ToTimeLocaVar().GetValue();
        }

        private void UpdateTrainingsIcon()
        {
            // With no running item the icon stays as it was; types outside the four cases leave it
            // unchanged as well.
            if (currentCandidate.CurrentRunningTrainingItem == null)
            {
                return;
            }

            switch (currentCandidate.CurrentRunningTrainingItem.Entity.Typ)
            {
                case TrainingsitemTyp.Standardtraining:
                    TrainingIcon.sprite = StandardTrainingSprite;
                    break;
                case TrainingsitemTyp.Erholung:
                    TrainingIcon.sprite = ErholungsTrainingSprite;
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    TrainingIcon.sprite = FaehigkeitsTrainingSprite;
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    TrainingIcon.sprite = KonditionsTrainingSprite;
                    break;
            }
        }

        private void ShowCollapsed()
        {
            UpdateView(System.TimeSpan.Zero);
        }

        private void OnDestroy()
        {
            // Stops the repeating callback so UpdateView is not invoked after this object is
            // destroyed.
            if (countdownCallback != null)
            {
                countdownCallback.Cancel();
            }
        }
    }
}
