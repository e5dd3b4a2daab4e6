/*
 * Drives the Spielbericht intro. It builds one actor per lined-up player for both teams, moves
 * them onto their position slots with staggered delays, shows each team's Spielsystem card and
 * strength badges in turn, and then reveals the Anpfiff button. The controller calls Init, then
 * GenerateAufstellung, then MoveFussballspieler; after that, Invoke timers chain HeimBasic,
 * AuswaertsBasic and ShowAnpfiffButton. currentIntroAnimationStep is the shared progress marker.
 * Each step method records itself and returns if the marker already reached it, so a tap that
 * skips ahead and the later timed call cannot run one step twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Framework.Ui;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro
{
    public class IntroView : BaseView
    {
        public SafeZone Spielfeld;
        
        public GameObject Akteur;
        public GameObject ItemCard;

        public Transform StartPointL;
        public Transform StartPointR;
        public Transform CardStartL;
        public Transform CardStartR;
        public Transform HeimTeamTransform;
        public Transform AuswaertsTeamTransform;
        
        public FsmTemplate FussballspielerMoveTemplate;
        
        public FsmTemplate ShowCardImpactFsmTemplate;
        
        public GameObject BadgesParent;

        public GameObject AnpfiffButton;
        public GameObject AnpfiffButtonStartPosition;
        
        public TitelLeisteView TitelLeiste;

        public float ImportantPositionRadius = 1.74f;

        public float WaitDelayBeforeStart = 2;
        public float WaitDelayBetweenFussballspieler = 0.3f;
        public float WaitDelayBetweenTeams = 2;
        public float WaitDelayBeforeScale = 3f;
        public float WaitDelayBetweenScales = 0.05f;
        
        public float WaitDelayPreShowCards = 0.5f;
        public float WaitDelayAfterShowCard = 2f;
        public float WaitDelayAfterCardImpact = 2f;
        public float WaitDelayPostShowCards = 0.5f;

        /// <summary>
        /// Slot order in which players enter. MoveFussballspieler reverses this list in place for
        /// the away team, and the reversed order stays on the component afterwards.
        /// </summary>
        public List<FussballspielerPositionSlot> EntryOrder = new List<FussballspielerPositionSlot>();
        /// <summary>
        /// Positions listed here start from StartPointL for the home team and from StartPointR for
        /// the away team.
        /// </summary>
        public List<FussballspielerPositionSlot> SidesOrderLeft = new List<FussballspielerPositionSlot>();
        
        /// <summary>
        /// Keyed by lined-up position and filled by GenerateTeam. Every later step iterates these
        /// two dictionaries.
        /// </summary>
        private Dictionary<Fussballspielerposition, SpielberichtIntroAkteur> heimTeam;
        private Dictionary<Fussballspielerposition, SpielberichtIntroAkteur> auswaertsTeam;

        private readonly List<FussballspielerPositionSlot> heimPositions = new List<FussballspielerPositionSlot>();
        private readonly List<FussballspielerPositionSlot> auswaertsPositions = new List<FussballspielerPositionSlot>();

        /// <summary>
        /// Only moves forward. Step methods compare against it with &gt;= and then overwrite it
        /// with their own value.
        /// </summary>
        private IntroAnimationStep currentIntroAnimationStep;
        
        private SpielberichtWrapper wrappedSpielbericht;
            
        public void Init(SpielberichtWrapper wrappedSpielbericht)
        {
            // Collects the target slots from this view's children once. MoveFussballspieler looks
            // them up by position.
            var slots = gameObject.GetComponentsInChildren<FussballspielerPositionSlot>();
            heimPositions.AddRange(slots.Where(x => x.Team == Fussballteam.Heim));
            auswaertsPositions.AddRange(slots.Where(x => x.Team == Fussballteam.Auswaerts));
            
            AnpfiffButton.SetActive(false);
            // The button starts inactive and at zero scale. ShowAnpfiffButton activates it and
            // lets its FSM animate it in.
            AnpfiffButton.transform.localScale = Vector3.zero;

            TitelLeiste.Init(wrappedSpielbericht.Entity.HeimTeamName, wrappedSpielbericht.Entity.AuswaertsTeamName);
            this.wrappedSpielbericht = wrappedSpielbericht;
        }

        private TKTapRecognizer tapRecognizer;
        
        public void Exit()
        {
            // The recognizer exists only after RegisterTap has run, half a second into
            // MoveFussballspieler. Before that, there is nothing to remove.
            if(tapRecognizer == null)
            {
                return;
            }
            TouchKit.removeGestureRecognizer(tapRecognizer);
        }
        
        /// <summary>
        /// Builds both teams and then notifies SetupFussballspielerDone. This must happen after
        /// Init, because the later steps read the dictionaries built here.
        /// </summary>
        public void GenerateAufstellung(List<SpielberichtFussballspielerWrapper> heimAufstellung, List<SpielberichtFussballspielerWrapper> auswaertsAufstellung)
        {
            this.heimTeam = this.GenerateTeam(heimAufstellung, true);
            this.auswaertsTeam = this.GenerateTeam(auswaertsAufstellung, false);
            
            EventSystem.Notify(IntroEvents.SetupFussballspielerDone);
        }

        public void MoveFussballspieler()
        {
            if (this.currentIntroAnimationStep >= IntroAnimationStep.MoveFussballspieler)
            {
                return;
            }
            
            this.currentIntroAnimationStep = IntroAnimationStep.MoveFussballspieler;
            
            // With the default values, home actors get start delays 2, 2.3, 2.6… and scale delays
            // 3, 2.7, 2.4…, so each pair keeps the same sum of 5.
            var delay = WaitDelayBeforeStart;
            var scaleDelay = WaitDelayBeforeScale;
            
            foreach (var order in this.EntryOrder)
            {
                foreach (var pair in this.heimTeam)
                {
                    // Scans the team for the actor at this slot's position. Slots with no actor
                    // are skipped and do not advance the delay.
                    if (order.SpielerPosition != pair.Key)
                    {
                        continue;
                    }

                    pair.Value.MoveAkteur(this.FussballspielerMoveTemplate, this.heimPositions.FirstOrDefault(x => x.SpielerPosition == order.SpielerPosition), this.HeimTeamTransform, delay, scaleDelay);
                    delay += WaitDelayBetweenFussballspieler;
                    scaleDelay -= WaitDelayBetweenFussballspieler;
                    break;
                }
            }
            
            // The away team starts 2 seconds after the last home actor. Its scale delay restarts
            // at 3, so its start-plus-scale sum is a new constant.
            delay += WaitDelayBetweenTeams;
            scaleDelay = WaitDelayBeforeScale;
            this.EntryOrder.Reverse();
            foreach (var order in this.EntryOrder)
            {
                foreach (var pair in this.auswaertsTeam)
                {
                    if (order.SpielerPosition != pair.Key)
                    {
                        continue;
                    }

                    pair.Value.MoveAkteur(this.FussballspielerMoveTemplate, this.auswaertsPositions.FirstOrDefault(x => x.SpielerPosition == order.SpielerPosition), this.AuswaertsTeamTransform, delay, scaleDelay);
                    delay += WaitDelayBetweenFussballspieler;
                    scaleDelay -= WaitDelayBetweenFussballspieler;
                    break;
                }
            }
            
            // HeimBasic is timed to run after the last actor's delay plus the scale wait. A tap in
            // this phase calls it earlier, and the guard then turns this timed call into a no-op.
            Invoke("HeimBasic", delay + WaitDelayBeforeScale);
            // Taps are accepted only half a second after the entry starts.
            Invoke("RegisterTap", 0.5f);
        }
        
        public void ShowAnpfiffButton()
        {
            if (this.currentIntroAnimationStep >= IntroAnimationStep.ShowAnpfiffButton)
            {
                return;
            }
            
            this.currentIntroAnimationStep = IntroAnimationStep.ShowAnpfiffButton;
            var fsm = this.AnpfiffButton.GetComponent<PlayMakerFSM>();
            // The guard above makes sure this listener is added only once.
            this.AnpfiffButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                EventSystem.Notify(IntroEvents.AnpiffButtonPressed);
            });
            
            this.AnpfiffButton.SetActive(true);
            // The FSM is disabled while StartPosition is written and then re-enabled, so it starts
            // with the new value.
            fsm.enabled = false;
            fsm.FsmVariables.FindFsmVector3("StartPosition").Value = this.AnpfiffButtonStartPosition.transform.position;
            fsm.enabled = true;
        }

        private void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += (TKTapRecognizer r) =>
            {
                // Each tap jumps ahead by one phase. During the entry it snaps every actor to its
                // end state and starts HeimBasic. During a team's card phase it finishes that
                // team's badges, removes its card and starts the next phase. Later steps ignore
                // taps.
                switch (this.currentIntroAnimationStep)
                {
                    case IntroAnimationStep.MoveFussballspieler:
                        foreach (var pair in this.heimTeam)
                        {
                            pair.Value.FinishMoveAkteur();
                        }
                        foreach (var pair in this.auswaertsTeam)
                        {
                            pair.Value.FinishMoveAkteur();
                        }
                        
                        this.HeimBasic();
                        break;
                    case IntroAnimationStep.HeimBasic:
                        this.FinishCardPhase(true);
                        this.AuswaertsBasic();
                        break;
                    case IntroAnimationStep.AuswaertsBasic:
                        this.FinishCardPhase(false);
                        this.ShowAnpfiffButton();
                        break;
                }
            };
            TouchKit.addGestureRecognizer(tapRecognizer);
        }

        private void FinishCardPhase(bool isHeim)
        {
            // Jumps each actor's FSM to its finished badge state and destroys every card under the
            // team's card anchor.
            var targetTeam = isHeim ? this.heimTeam : this.auswaertsTeam;
            foreach (var pair in targetTeam)
            {
                pair.Value.FinishGewichtungAndStaerke();
            }

            var cardParent = isHeim ? this.CardStartL : this.CardStartR;
            foreach (var child in cardParent.GetAllImmediateChildren())
            {
                Destroy(child.gameObject);
            }
        }

        private void HeimBasic()
        {
            if (this.currentIntroAnimationStep >= IntroAnimationStep.HeimBasic)
            {
                return;
            }

            this.currentIntroAnimationStep = IntroAnimationStep.HeimBasic;
            
            this.CreateCard(this.wrappedSpielbericht.Entity.HeimMatchplanEntities.Spielsystem, true);
            this.ShowCardImpact(this.wrappedSpielbericht.BasicSpielsystemIntroPhase, this.wrappedSpielbericht.ImportantHeimPositions, true, true);
            // Schedules the away card phase after the card display time plus the impact display
            // time, which is 4 seconds with the default values.
            Invoke("AuswaertsBasic", WaitDelayAfterShowCard + WaitDelayAfterCardImpact);
        }

        private void AuswaertsBasic()
        {
            if (this.currentIntroAnimationStep >= IntroAnimationStep.AuswaertsBasic)
            {
                return;
            }

            this.currentIntroAnimationStep = IntroAnimationStep.AuswaertsBasic;
            
            this.CreateCard(this.wrappedSpielbericht.Entity.AuswaertsMatchplanEntities.Spielsystem, false);
            this.ShowCardImpact(this.wrappedSpielbericht.BasicSpielsystemIntroPhase, this.wrappedSpielbericht.ImportantAuswaertsPositions, false, true);
            // Reveals the Anpfiff button after the same 4-second wait used by the home phase.
            Invoke("ShowAnpfiffButton", WaitDelayAfterShowCard + WaitDelayAfterCardImpact);
        }

        private Dictionary<Fussballspielerposition, SpielberichtIntroAkteur> GenerateTeam(List<SpielberichtFussballspielerWrapper> team, bool isHeimTeam)
        {
            var akteurTeam =
                new Dictionary<Fussballspielerposition, SpielberichtIntroAkteur>();
                
            foreach (var fussballspieler in team)
            {
                // Players with no entity or an empty Id get no actor, so their position is absent
                // from the dictionary.
                if (fussballspieler.Entity == null ||
                    fussballspieler.Entity.Id == Guid.Empty)
                {
                    continue;
                }

                var leftSpieler = this.SidesOrderLeft.FirstOrDefault(x => x.SpielerPosition == fussballspieler.AufgestelltePosition) != null;
                if (!isHeimTeam)
                {
                    // The away team enters from the opposite side: a position listed in
                    // SidesOrderLeft starts on the right for the away team.
                    leftSpieler = !leftSpieler;
                }
                
                var akteurGo = Instantiate(this.Akteur);
                akteurGo.transform.localPosition = Vector3.zero;
                // Because worldPositionStays is false, the zero local position is kept relative to
                // the chosen start point.
                akteurGo.transform.SetParent(leftSpieler ? this.StartPointL : this.StartPointR, false);
                
                var akteur = akteurGo.GetComponent<SpielberichtIntroAkteur>();
                akteur.Init(fussballspieler, this.FussballspielerMoveTemplate, isHeimTeam);
                if (this.Spielfeld.IsApplied())
                {
                    akteur.AvatarPlane.Radius = this.Spielfeld.GetDiffRatio();
                }
                
                // Dictionary.Add throws if two players share the same lined-up position.
                akteurTeam.Add(fussballspieler.AufgestelltePosition, akteur);
            }

            return akteurTeam;
        }

        /// <summary>
        /// Passes each actor its strength bonus for this phase, or 0 when the phase has no entry
        /// for that position. Both callers pass isBasic true, so the actor loads
        /// ShowCardImpactFsmTemplate.
        /// </summary>
        private void ShowCardImpact(IntroPhase phase, Dictionary<Fussballspielerposition, bool> importantPositions, bool isHeim, bool isBasic)
        {
            var staerkebonus = isHeim ? phase.HeimStaerkeBonus : phase.AuswaertsStaerkeBonus;
            var targetTeam = isHeim ? this.heimTeam : this.auswaertsTeam;

            foreach (var pair in targetTeam)
            {
                var position = pair.Key;
                var staerke = 0;
                if (staerkebonus.ContainsKey(position))
                {
                    staerke = staerkebonus[position];
                }
                
                pair.Value.SetGewichtungAndStaerke(this.ShowCardImpactFsmTemplate, staerke, isBasic, this.BadgesParent, this.WaitDelayAfterShowCard);
            }
        }

        private void CreateCard(Evmefen.Shared.Entities.Items.Item item, bool isHeim)
        {
            var card = Instantiate(this.ItemCard);
            // The card keeps its world position when parented. The pivot goes to its right edge
            // for the home side and its left edge for the away side, so the card grows away from
            // its anchor.
            card.transform.SetParent(isHeim ? this.CardStartL : this.CardStartR, true);
            var cardTransform = (RectTransform)card.transform;
            cardTransform.pivot = new Vector2(isHeim ? 1 : 0, 0.5f);
            var view = card.GetComponent<SpielberichtIntroItemCard>();
            view.Init(item);
        }
    }
}
