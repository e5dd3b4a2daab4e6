/*
 * Renders the stage tab. It shows the stage number, games played, win/draw/loss counts, the
 * extra-game button with its cost, the goal markers placed along the progress bar, and the bar
 * itself. After a match, SetProgress rewinds the bar by the last match's points and replays them
 * one point per pulse. PunktePulseStartCallbackFromAnimation and BarPulseFinishedCallback each
 * schedule FireBarPulse after 0.5 s, FireBarPulse spends one point and plays breakthroughs at
 * goals hit exactly, and SetBarProgressFromAnimation advances the fill and counter. When no points
 * remain, BarFinished publishes AnimationPlayed and stops the pulse.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Application.Weltpokal;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Presentation.Tabs;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalStufeView : TabItemView
    {
        public List<Sprite> PokalObjects;

        public Image PokalImage;

        public Text PokalStufe;

        public Text PlayedGamesText;
        public Text PlayedGamesLocaText;
        public Text PlayedGamesMaxText;

        public Text PointsGainedText;

        public Button ZusatzspielButton;

        public Text ZusatzspielKostenText;
        /// <summary>
        /// Hidden together with the resource icon whenever an extra game cannot be bought. The cost
        /// text is still written.
        /// </summary>
        public GameObject ZusatzspielKostenTextParent;
        /// <summary>
        /// Index 1 is used for PrilazaCoins and index 0 for Euro or any other resource, so the list
        /// needs at least two entries.
        /// </summary>
        public List<Sprite> ZusatzspielKostenSprites;
        public Image ZusatzspielResourceImage;
        public FlyUpView ZusatzspielFlyUp;
        public Sprite ZusatzspielButtonBGPossible;
        public Sprite ZusatzspielButtonBGBlocked;

        public Text StatisticWin;
        public Text StatisticRemi;
        public Text StatisticLoose;

        public Slider BalkenSlider;
        /// <summary>
        /// Goal markers at or past this fraction of the bar are clamped to it. A goal at 100 of 100
        /// points therefore sits at 99% of the width instead of the right edge.
        /// </summary>
        public float LastZielThreshhold = 0.99f;
        public Text CurrentPunkteText;

        public LootboxInfoConfigNew Tooltip;
        /// <summary>
        /// Indexed by goal index. It needs at least as many entries as the stage entity has goals,
        /// because SetZiele and FireBarPulse index it up to that count.
        /// </summary>
        public List<WeltpokalStufeZielView> Ziele;

        public Animator ZusatzspielAnimator;
        public Animator BalkenAnimator;

        /// <summary>
        /// Bar fill from 0 to 1. During the replay it grows by 1/maxBalkenValue per point.
        /// </summary>
        private float currentProgress;
        /// <summary>
        /// Points shown on the counter. SetProgress rewinds it, then each replay step adds one.
        /// </summary>
        private int currentPoints;
        /// <summary>
        /// Points still to replay. Each pulse takes one, and reaching 0 or below ends the replay.
        /// </summary>
        private int pointsOfLastMatch;
        private ICountdownCallback countdownCallback;
        /// <summary>
        /// The stage's maximum points, used as the denominator of every bar fraction. If it is
        /// zero, the float divisions yield infinity or NaN rather than throwing.
        /// </summary>
        private int maxBalkenValue;

        public override string AssetBundleName
        {
            get { return "assets"; }
        }

        public override string ButtonPrefabName
        {
            get { return "TabButton"; }
        }

        public override string ButtonLocaKey
        {
            get { return "_INTERFACE_WELTPOKAL_STUFE_BUTTON_"; }
        }

        public WeltpokalUserWrapper UserWrapper { get; set; }

        public bool HasEnoughResource { get; set; }

        public override void Init()
        {
            base.Init();
            // Resolved once here and kept for scheduling pulses. Exit cancels it.
            countdownCallback = IoC.Get<ICountdownCallback>();
            ZusatzspielButton.onClick.AddListener(BuyZusatzspielAttempt);
            // Renders at once, so UserWrapper must already be assigned.
            UpdateView();
        }

        public override void UpdateView()
        {
            // Set first, because PositionZiel and SetProgress divide by it.
            maxBalkenValue = UserWrapper.StufeWrapper.MaxPunkteAnzahl;
            Tooltip.Hide();
            // Loads currentPoints and pointsOfLastMatch, which SetProgress needs. It must
            // therefore precede SetProgress.
            CalculateProgress();
            SetPokal();
            SetGamesPlayed();
            SetStatistik();
            SetZusatzspieleButton();
            SetZiele();
            // Runs last, because it rewinds currentPoints for the replay.
            SetProgress();
        }

        public void SetFlyupText()
        {
            // Any other status spawns no fly-up.
            switch (UserWrapper.GetZusatzSpielStatus())
            {
                case ZusatzSpielStatus.AlleZusatzspielGekauft:
                    ZusatzspielFlyUp.Init(Loca.Get("_INTERFACE_UI_WELTPOKAL_ZUSATZSPIEL_NICHT_MEHR_MOEGLICH_"));
                    ZusatzspielFlyUp.SpawnFlyUpText();
                    break;
                case ZusatzSpielStatus.NochNichtAlleSpieleGespielt:
                    ZusatzspielFlyUp.Init(Loca.Get("_INTERFACE_UI_WELTPOKAL_ZUSATZSPIEL_NOCH_NICHT_MOEGLICH_"));
                    ZusatzspielFlyUp.SpawnFlyUpText();
                    break;
                case ZusatzSpielStatus.BereitsAlleZieleErreicht:
                    ZusatzspielFlyUp.Init(Loca.Get("_INTERFACE_UI_WELTPOKAL_ZUSATZSPIEL_BEREITS_ALLE_ZIELE_ERREICHT_"));
                    ZusatzspielFlyUp.SpawnFlyUpText();
                    break;
            }
        }

        public void SetUpAnimationZusatzspiel()
        {
            ZusatzspielAnimator.SetTrigger("ZusatzSpielGekauft");
        }

        public void PunktePulseStartCallbackFromAnimation()
        {
            // Cancelling first keeps at most one pending pulse, even if the animation calls this
            // more than once.
            countdownCallback.Cancel();
            countdownCallback.Start(0.5F, FireBarPulse, gameObject);
        }

        public void SetBarProgressFromAnimation()
        {
            // With a maximum of 20, each step adds 0.05 to the fill and 1 to the counter.
            currentProgress += 1f / maxBalkenValue;
            currentPoints++;
            CurrentPunkteText.text = new IntLocaVar(currentPoints).GetValue();
            BalkenSlider.value = currentProgress;
        }

        public void BarPulseFinishedCallback()
        {
            // Schedules the next pulse only while points remain. The pulse that spent the last
            // point has already run BarFinished.
            if (pointsOfLastMatch > 0)
            {
                countdownCallback.Cancel();
                countdownCallback.Start(0.5F, FireBarPulse, gameObject);
            }
        }

        public void ShowToolTip(LootboxToolTipData data)
        {
            Tooltip.Hide();
            Tooltip.Data = data;
            // The tooltip is placed at the x of the goal's InfoGO, so data.LootboxIndex must index
            // Ziele.
            Tooltip.SetPosition(Ziele[data.LootboxIndex].InfoGO.transform.position.x);
            Tooltip.Init();
        }

        public override void Exit()
        {
            // Cancels any pending pulse, so that FireBarPulse does not run after the tab has
            // exited.
            countdownCallback.Cancel();
            base.Exit();
        }

        public void UpdateLootboxTrigger(int lootboxIndex)
        {
            Ziele[lootboxIndex].PlayLootedAnimation();
        }

        private void CalculateProgress()
        {
            currentPoints = UserWrapper.CompleteAmountOfPunkte;
            pointsOfLastMatch = UserWrapper.GetLastMatchPoints();

            // Plain concatenation, so 3 shows "+3" and 0 shows "+0".
            PointsGainedText.text = "+" + pointsOfLastMatch;
        }

        private bool IsDurchbruch(int index)
        {
            // True when the next point lands exactly on the goal. Checked before the step
            // increments currentPoints, a goal of 10 matches at currentPoints 9.
            return currentPoints + 1 == Ziele[index].NeededPoints;
        }

        private void FireBarPulse()
        {
            BalkenAnimator.SetTrigger("BarPulse");
            // Decremented before the goal check and BarFinished, so the pulse that spends the last
            // point also ends the replay.
            pointsOfLastMatch--;

            for (var i = 0; i < UserWrapper.StufeWrapper.Entity.WeltpokalZiele.Ziele.Count; i++)
                if (IsDurchbruch(i))
                    Ziele[i].PlayDurchbruchAnimation();

            BarFinished();
        }

        private void BarFinished()
        {
            // While points remain this returns early. Otherwise it notifies, stops the repeat,
            // cancels and clears PunktePulse.
            if (pointsOfLastMatch > 0)
                return;

            EventSystem.Notify(new WeltpokalEventPayload(WeltpokalEvents.AnimationPlayed));
            countdownCallback.StopRepeat();
            countdownCallback.Cancel();
            BalkenAnimator.SetBool("PunktePulse", false);
        }

        private void PositionZiel(WeltpokalStufeZielView ziel)
        {
            var rectTransformZiel = ziel.GetComponent<RectTransform>();
            var rectTransformSlider = BalkenSlider.GetComponent<RectTransform>();

            // A goal at 50 of 200 gives 0.25, which places the marker a quarter of the slider
            // width from x = 0. A goal at 200 gives 1.0, which is clamped to LastZielThreshhold.
            var percent = ziel.NeededPoints / (float)maxBalkenValue;
            var pos = percent >= LastZielThreshhold
                ? LastZielThreshhold
                : percent;

            Vector2 tempPos = rectTransformZiel.localPosition;
            var width = rectTransformSlider.rect.width;
            // Only local x changes. The marker's y keeps its prefab value.
            tempPos.x = Mathf.Lerp(0, width, pos);
            rectTransformZiel.localPosition = tempPos;
        }

        #region EventSystem

        private void BuyZusatzspielAttempt()
        {
            // Publishes the event whether the button shows as blocked or not. The view itself
            // checks nothing.
            EventSystem.Notify(new WeltpokalEventPayload(WeltpokalEvents.BuyZusatzspielPressed));
        }

        #endregion

        #region SetUpView

        private void SetPokal()
        {
            PokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
        }

        private void SetGamesPlayed()
        {
            PlayedGamesText.text = new IntLocaVar(UserWrapper.PlayedGames).GetValue();
            PlayedGamesLocaText.text = Loca.Get("_INTERFACE_UI_WELTPOKAL_ANZAHLSPIELE_HEADER_");
            PlayedGamesMaxText.text = new IntLocaVar(UserWrapper.AnzahlMaxPlayableGames).GetValue();
        }

        private void SetStatistik()
        {
            StatisticWin.text =
                new IntLocaVar(UserWrapper.GetErgebnisAnzal(WeltpokalErgebnis.Sieg)).GetValue();
            StatisticRemi.text =
                new IntLocaVar(UserWrapper.GetErgebnisAnzal(WeltpokalErgebnis.Unentschieden)).GetValue();
            StatisticLoose.text =
                new IntLocaVar(UserWrapper.GetErgebnisAnzal(WeltpokalErgebnis.Niederlage)).GetValue();
        }

        private void SetZusatzspieleButton()
        {
            var buttonImage = ZusatzspielButton.GetComponent<Image>();
            var isZusatzspielPossible = UserWrapper.IsZusatzspielKaufMoeglich();

            // The button always stays clickable. Only its sprite and the visibility of the cost
            // show the state.
            buttonImage.sprite = !isZusatzspielPossible ? ZusatzspielButtonBGBlocked : ZusatzspielButtonBGPossible;
            ZusatzspielKostenTextParent.SetActive(isZusatzspielPossible);
            ZusatzspielResourceImage.gameObject.SetActive(isZusatzspielPossible);

            ZusatzspielKostenText.text = new IntLocaVar(UserWrapper.NextZusatzSpielKosten).GetValue();
            // Cost text uses the colour keyed "color_kein_geld" when HasEnoughResource is false,
            // and white otherwise.
            ZusatzspielKostenText.color = !HasEnoughResource ? ColorProvider.Instance.TextColors["color_kein_geld"] : Color.white;

            Sprite zusatzspielResourceSprite = null;
            switch (UserWrapper.NextZusatzSpielResource)
            {
                case ResourceType.PrilazaCoins:
                    zusatzspielResourceSprite = ZusatzspielKostenSprites[1];
                    break;
                case ResourceType.Euro:
                default:
                    zusatzspielResourceSprite = ZusatzspielKostenSprites[0];
                    break;
            }

            ZusatzspielResourceImage.sprite = zusatzspielResourceSprite;
        }
        #endregion

        #region SetProgression

        private void SetProgress()
        {
            // In this case the bar jumps straight to the full total. No replay runs, no
            // AnimationPlayed is sent, and currentProgress is not updated.
            if (UserWrapper.AnimationBarPlayableAfterGameStart)
            {
                CurrentPunkteText.text = new IntLocaVar(currentPoints).GetValue();
                BalkenSlider.value = (float)currentPoints / (float)maxBalkenValue;
                return;
            }

            // Rewinds for the replay: with 45 total and 5 from the last match, the bar starts at
            // 40/max and five pulses bring it back to 45.
            currentPoints -= pointsOfLastMatch;
            currentProgress = currentPoints / (float)maxBalkenValue;
            CurrentPunkteText.text = new IntLocaVar(currentPoints).GetValue();
            BalkenSlider.value = currentProgress;

            // With points to replay, the PunktePulse bool starts the pulse animation. With none,
            // BarFinished notifies immediately.
            if (pointsOfLastMatch > 0)
                BalkenAnimator.SetBool("PunktePulse", true);
            else
                BarFinished();
        }

        private void SetZiele()
        {
            var foundLastLootboxIndexes = new List<int>();
            // Only when the lootbox animation is not flagged as playable does this fetch the
            // indexes reached by the last match. Those markers are flagged LastLootbox.
            if (!UserWrapper.AnimationLootboxPlayableAfterGameStart)
                foundLastLootboxIndexes = UserWrapper.GetReachedLootboxesAfterMatch();

            for (var i = 0; i < UserWrapper.StufeWrapper.Entity.WeltpokalZiele.Ziele.Count; i++)
            {
                var ziel = UserWrapper.GetZiel(i);
                var ziele = Ziele[i];

                // A null goal leaves that marker exactly as it was.
                if (ziel == null)
                    continue;

                ziele.Index = i;
                ziele.NeededPoints = ziel.AnzahlPunkte;
                ziele.CompleteAmountOfPunkte = UserWrapper.CompleteAmountOfPunkte;
                ziele.LootboxState = UserWrapper.ClaimableLootbox(i);
                ziele.LastLootbox = foundLastLootboxIndexes.Contains(ziele.Index);

                // Position and data are set before Init, because Init reads NeededPoints,
                // LootboxState and LastLootbox.
                PositionZiel(ziele);
                ziele.gameObject.SetActive(false);
                ziele.Init();
            }
        }
        #endregion
    }
}
