/*
 * Drives the match-result screen: it shows the score, team names, league places and a header for
 * win, loss or draw. After a start delay it tweens the team XP and income up from zero and then
 * enables the buttons. Claiming copies the income into a public field, notifies ClaimMatch, counts
 * the claim label back down to zero and flies the money particles to their target. When the
 * count-down finishes, it may notify HeimWon, then waits a delay that grows with home goals before
 * it notifies CloseScreen. The tween callbacks share currentTeamXp and currentGewinn, so the
 * count-down starts from the value stored when the count-up completed.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using System.Collections;
using System.Linq;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.TorserieLootbox;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis
{
    public class ErgebnisView : BaseView
    {
        /// <summary>
        /// Resolved through IoC on each access, not cached.
        /// </summary>
        private static ILoca Localization => IoC.Get<ILoca>();

        /// <summary>
        /// Objects that only a league match shows; all of them are switched on or off together.
        /// </summary>
        public List<GameObject> LigaUi;

        public Text Header;
        public Text HeimGoals;
        public Text HeimTeamName;
        public Sprite HeimTeamIcon;
        public Text AuswaertsGoals;
        public Text AuswaertsTeamName;
        public Sprite AuswaertsTeamIcon;
        public Text Gewinn;
        public Button DetailsButton;
        public Button ReplayButton;

        /// <summary>
        /// Filled only in OnClosePressed; ErgebnisWorkflow reads it through the controller when it
        /// handles ClaimMatch.
        /// </summary>
        public int Zuschauereinnahmen;

        public Button ClaimButton;
        public Text ClaimButtonLabelAbholen;
        public Text ClaimButtonLabelGewinn;
        public Text TeamXp;

        public RectTransform MoneyParticleTarget;
        public List<RectTransform> MoneyParticles;
        public AnimationCurve MoneyParticleAnimationCurve;
        public AnimationCurve MoneyParticleScaleAnimationCurve;

        public Text LigaPlatzierungHome;
        public Text LigaPlatzierungAuswaerts;
        /// <summary>
        /// Upper limit for the close delay that scales with home goals.
        /// </summary>
        public float MaxScreenCloseDelayWhenAnimating;
        public float InitialWaitTime = 1;
        public float WaitForUpdateStarLabelTime = 0.1f;
        public float TimeForStarUpdate = 0.35f;
        public float WaitForMoveToNextStarUpdate = 0.25f;
        public float TimeForClaim = 3f;
        public float WaitForNextMoneyParticle = 0.2f;
        public float ScreenCloseDelayPerFootball = 0.4f;

        private ErgebnisModel model;
        private int currentTeamXp;
        private int currentGewinn;
        /// <summary>
        /// Recomputed in Init from the home goals; the default applies only if the count-down ends
        /// before Init.
        /// </summary>
        private float screenCloseDelayWhenAnimating = 2f;
        private int heimGoals;

        public void Init(ErgebnisModel ergebnisModel, List<LigaTabelleEntryWrapper> ligaData)
        {
            model = ergebnisModel;

            // A null table means the match is not a league match; an empty list still counts as a
            // league match.
            bool isLigaMatch = ligaData != null;
            LigaUi.ForEach(x => x.SetActive(isLigaMatch));
            if (isLigaMatch)
            {
                // The place is the table index plus one, so first in the list shows 1, and a club
                // name that is not found (index -1) shows 0.
                LigaPlatzierungHome.text = Localization.Get(LocaKey._INTERFACE_CONTENT_ERGEBNISSCREEN_PLATZIERUNG_.ToString(),
                        (ligaData.FindIndex(x => x.Clubname == model.Spielbericht.HeimTeamName) + 1)
                    .ToIntLocaVar());
                LigaPlatzierungAuswaerts.text = Localization.Get(LocaKey._INTERFACE_CONTENT_ERGEBNISSCREEN_PLATZIERUNG_.ToString(),
                        (ligaData.FindIndex(x => x.Clubname == model.Spielbericht.AuswaertsTeamName) + 1)
                    .ToIntLocaVar());
            }


            switch (model.WinnerOfMatch)
            {
                case MatchWinner.Home:
                    Header.text = Localization.Get(LocaKey._INTERFACE_TITLE_ERGEBNISSCREEN_SIEG_.ToString());
                    break;
                case MatchWinner.Enemy:
                    Header.text = Localization.Get(LocaKey._INTERFACE_TITLE_ERGEBNISSCREEN_NIEDERLAGE_.ToString());
                    break;
                case MatchWinner.Draw:
                    Header.text = Localization.Get(LocaKey._INTERFACE_TITLE_ERGEBNISSCREEN_UNENTSCHIEDEN_.ToString());
                    break;
            }

            // An empty or null team name falls back to the localized standard club name.
            HeimTeamName.text = !string.IsNullOrEmpty(model.Spielbericht.HeimTeamName)
                ? model.Spielbericht.HeimTeamName
                : IoC.Get<ILoca>().Get(LocaKey._STANDARD_NAME_CLUB_.ToString());

            heimGoals = model.Spielbericht.HeimTore;
            HeimGoals.text = heimGoals.ToString();

            // Example: 3 home goals at 0.4 s each give 1.2 s, reduced to
            // MaxScreenCloseDelayWhenAnimating if that is smaller; with 0 goals the delay is 0.
            screenCloseDelayWhenAnimating = Mathf.Clamp(heimGoals * ScreenCloseDelayPerFootball, 0, MaxScreenCloseDelayWhenAnimating);

            AuswaertsTeamName.text = !string.IsNullOrEmpty(model.Spielbericht.AuswaertsTeamName)
                ? model.Spielbericht.AuswaertsTeamName
                : IoC.Get<ILoca>().Get(LocaKey._STANDARD_NAME_CLUB_.ToString());
            AuswaertsGoals.text = model.Spielbericht.AuswaertsTore.ToString();

            // Counters start at zero so the count-up tween has a start value to interpolate from.
            TeamXp.text = "0";
            Gewinn.text = "0";

            ClaimButtonLabelGewinn.text = "0";


            // Buttons stay locked until AfterInit has waited and started the count-up.
            SetButtonsInteractable(false);

            foreach (RectTransform moneyParticle in MoneyParticles)
            {
                // Particles are hidden at scale zero with their animators off until
                // AnimateMoneyParticles starts each one.
                moneyParticle.GetComponent<Animator>().enabled = false;
                moneyParticle.localScale = new Vector3(0, 0, 1);
            }

            StartCoroutine(AfterInit());
        }

        public void OnClosePressed()
        {
            // Locking the buttons stops a second claim or replay while the claim animation runs.
            SetButtonsInteractable(false);

            // This must be set before the notify, because the workflow's ClaimMatch handler reads
            // it right away.
            Zuschauereinnahmen = model.Spielbericht.Zuschauereinnahmen;
            EventSystem.Notify(ErgebnisEvents.ClaimMatch);
            StartCoroutine(AfterClaim());
        }

        public void OnReplayPressed()
        {
            EventSystem.Notify(ErgebnisEvents.Replay);
        }

        private void SetButtonsInteractable(bool interactable)
        {
            DetailsButton.interactable = interactable;
            ReplayButton.interactable = interactable;
            ClaimButton.interactable = interactable;
        }

        private IEnumerator AfterInit()
        {
            //	show result
            int xpPerFussballspieler = model.Spielbericht.EarnedTeamXp / model.Spielbericht.HeimMatchplan.Aufstellung.Count;

            int zuschauerEinnahmen = model.Spielbericht.Zuschauereinnahmen;

            yield return new WaitForSeconds(InitialWaitTime);

            CountValuesUp(xpPerFussballspieler, zuschauerEinnahmen);

            // The buttons are enabled as soon as the tween starts, not when it completes.
            SetButtonsInteractable(true);
        }

        private void CountValuesUp(int newTeamXp, int newGewinn)
        {
            var rewardOutline = ClaimButtonLabelGewinn.GetComponent<Outline>();

            // One linear tween from 0 to 1 drives both counters; each update interpolates from the
            // current stored value toward the new one.
            iTween.ValueTo(gameObject,
                iTween.Hash("from", 0,
                    "to", 1,
                    "time", TimeForStarUpdate,
                    "easetype", iTween.EaseType.linear,
                    "onstart", new Action<object>(value => { rewardOutline.enabled = true; }),
                    "onupdate", new Action<object>(value =>
                    {
                        // Example: from 0 toward 2000 income at tween value 0.5 gives 1000;
                        // fractions are cut off when converted to int.
                        float newResultXp = currentTeamXp + (newTeamXp - currentTeamXp) * (float) value;
                        TeamXp.text = ((int) newResultXp).ToSignWithNumberLocaVar().GetValue();

                        float newResult = currentGewinn + (newGewinn - currentGewinn) * (float) value;
                        NumberGroupSeparatorLocaVar newResultLoca = ((int) newResult).ToNumberGroupSeparatorLocaVar();
                        Gewinn.text = "+" + newResultLoca.GetValue();
                        // The claim button label repeats the same grouped amount through a
                        // localized format.
                        ClaimButtonLabelGewinn.text = Localization.Get(LocaKey._INTERFACE_BUTTON_ERGEBNISSCREEN_ABHOLEN_KEY1_.ToString(),
                            newResultLoca);
                    }),
                    "oncomplete", new Action<object>(value =>
                    {
                        // The new totals are stored only here, so a later count-down uses them as
                        // its start value.
                        currentTeamXp = newTeamXp;
                        currentGewinn = newGewinn;
                        rewardOutline.enabled = false;
                    })
                )
            );
        }

        private IEnumerator AfterClaim()
        {
            CountGewinnDown();
            AnimateMoneyParticles();
            // Both tweens run on their own; the coroutine ends after one frame.
            yield return null;
        }

        private void CountGewinnDown()
        {
            iTween.ValueTo(gameObject,
                iTween.Hash(
                    "from", 1,
                    "to", 0,
                    "time", TimeForClaim,
                    "easetype", iTween.EaseType.linear,
                    "onupdate", new Action<object>(value =>
                    {
                        // Scales the stored income from full to zero over TimeForClaim; when done,
                        // OnGewinnCountedDown decides how to close.
                        float newResult = currentGewinn * (float) value;
                        NumberGroupSeparatorLocaVar newResultLoca = ((int) newResult).ToNumberGroupSeparatorLocaVar();
                        ClaimButtonLabelGewinn.text = Localization.Get(LocaKey._INTERFACE_BUTTON_ERGEBNISSCREEN_ABHOLEN_KEY1_.ToString(),
                            newResultLoca);
                    }),
                    "oncomplete", new Action<object>(OnGewinnCountedDown)
                )
            );
        }

        private IEnumerator WaitForTorserieAnim(float delay)
        {
            yield return new WaitForSeconds(delay);
            // ErgebnisWorkflow handles CloseScreen by registering the Ended notification on exit
            // and then closing.
            EventSystem.Notify(ErgebnisEvents.CloseScreen);
        }

        private void AnimateMoneyParticles()
        {
            for (int i = 0; i < MoneyParticles.Count; i++)
            {
                // The particle and start position are declared inside the loop, so each tween's
                // callbacks use their own particle.
                var moneyParticle = MoneyParticles[i];
                var startPosition = MoneyParticles[i].localPosition;

                // Each particle travels for TimeForClaim minus the total stagger, so the last one
                // lands when the claim count-down ends; with 5 particles, 3 s and a 0.2 s stagger,
                // each travels 2.2 s and they start at 0, 0.2, 0.4, 0.6 and 0.8 s.
                float waitDelay = TimeForClaim - (MoneyParticles.Count - 1) * WaitForNextMoneyParticle;
                float travelDelay = i * WaitForNextMoneyParticle;

                iTween.ValueTo(gameObject,
                    iTween.Hash("from", 0,
                        "to", 1,
                        "delay", travelDelay,
                        "time", waitDelay,
                        "easetype", iTween.EaseType.linear,
                        "onstart", new Action<object>(value =>
                        {
                            moneyParticle.GetComponent<Animator>().enabled = true;
                        }),
                        "onupdate", new Action<object>(value =>
                        {
                            float location = (float) value;
                            // The two curves map tween progress to the fraction of the way to the
                            // target and to the scale.
                            float newMoneyParticlePosition = MoneyParticleAnimationCurve.Evaluate(location);
                            float newMoneyParticleScale = MoneyParticleScaleAnimationCurve.Evaluate(location);
                            moneyParticle.localPosition = startPosition +
                                                          (MoneyParticleTarget.localPosition - startPosition) *
                                                          newMoneyParticlePosition;
                            moneyParticle.localScale = Vector3.one * newMoneyParticleScale;
                        }),
                        "oncomplete", new Action<object>(value =>
                        {
                            // Each particle notifies MoneyAnimFinished on its own, so the event
                            // fires once per particle.
                            moneyParticle.gameObject.SetActive(false);
                            EventSystem.Notify(ErgebnisEvents.MoneyAnimFinished);
                        })
                    )
                );
            }
        }

        private void OnGewinnCountedDown(object value)
        {
            // HeimWon is raised only for a home win; draws and losses go straight to the close
            // delay.
            if (model.WinnerOfMatch == MatchWinner.Home)
                EventSystem.Notify(ErgebnisEvents.HeimWon);

            // The extra delay is used only when the home side scored; otherwise the screen closes
            // on the next frame.
            StartCoroutine(WaitForTorserieAnim(heimGoals>0 ? screenCloseDelayWhenAnimating : 0) );
        }
    }
}
