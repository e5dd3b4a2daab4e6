/*
 * Builds and plays one move of a match report. Init stores the result and sets up the phase
 * provider with the FSM, the ball and the attacked goal. It then instantiates an object for every
 * lined-up player and hands those objects and their lineup anchors to the view. Init also queues
 * an initial action followed by the provider's actions for up to three phases, and each phase is
 * given the next phase's attacker as its target. Each NextPhase call runs and removes the first
 * queued action. When the queue is empty, it notifies ShowEreignis or Hide. A tap hides the view
 * while its canvas group is interactable.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug
{
    public class SpielzugController : BaseController<SpielzugView>
    {
        public GameObject Ball;
        public GameObject HeimTor;
        public GameObject AuswaertsTor;
        public GameObject AkteurPrefab;
        public GameObject HeimStatistPrefab;
        public GameObject AuswaertsStatistPrefab;
        public FussballspielerPositionProvider FussballspielerPositionProvider;
        public SpielzugPhaseProvider SpielzugPhaseProvider;
        public Transform AkteureParent;
        public Transform StatistenParent;
        public PlayMakerFSM Fsm;

        public float AfterTorShotWaitTime = 1;

        /// <summary>
        /// Animation steps, consumed from the front by NextPhase.
        /// </summary>
        private List<Action> spielzugAnimation;

        /// <summary>
        /// Instantiated player objects keyed by lineup position. Only players with a real entity
        /// get an entry.
        /// </summary>
        private Dictionary<Fussballspielerposition, GameObject> heimTeam;
        /// <summary>
        /// Lineup anchors per position, filled from FussballspielerPositionProvider before any
        /// players are generated.
        /// </summary>
        private Dictionary<Fussballspielerposition, RectTransform> heimTransforms;

        private Dictionary<Fussballspielerposition, GameObject> auswaertsTeam;
        private Dictionary<Fussballspielerposition, RectTransform> auswaertsTransforms;

        private SpielzugResult spielzugResult;
        /// <summary>
        /// Set by AddPhase when a phase carries a card event. A later card phase overwrites it.
        /// When it is non-null, the end of the queue shows the event instead of hiding.
        /// </summary>
        private KartenEvent kartenEvent;

        /// <summary>
        /// Maps each lineup anchor to the object placed on it. The view copies each anchor's world
        /// position onto its object.
        /// </summary>
        private Dictionary<RectTransform, GameObject> newPositions;

        private TKTapRecognizer tapRecognizer;

	    public void Init(SpielzugResult result, SpielberichtWrapper spielBericht)
        {
            base.Init();

            spielzugResult = result;

            // The provider must be initialised first, because AddPhase below calls its phase
            // builders.
            SpielzugPhaseProvider.Init(GetComponent<PlayMakerFSM>(),Ball,GetTor(result.Spielzug), gameObject);

            // Anchors are fetched before GenerateFussballSpieler, because AddFussballspieler looks
            // positions up in these dictionaries.
            heimTransforms = FussballspielerPositionProvider.GetAllTransforms(Fussballteam.Heim);
            auswaertsTransforms = FussballspielerPositionProvider.GetAllTransforms(Fussballteam.Auswaerts);

            GenerateFussballSpieler();

            view.Init(newPositions, spielBericht.Entity.HeimTeamName, spielBericht.Entity.AuswaertsTeamName);

            spielzugAnimation = new List<Action>();
            // GetAngreiferGameObject reads Phase1's fields, so Phase1 must be set at this point.
            spielzugAnimation.Add(SpielzugPhaseProvider.InitialAction(GetAngreiferGameObject(result.Phase1)));

            // Phases are chained so each one knows the next. Phase3 is added without a successor,
            // which leaves its model's Target and NextVerteidiger unset.
            if (result.Phase1 != null)
            {
                AddPhase(result.Phase1, result.Phase2);
            }

            if (result.Phase2 != null)
            {
                AddPhase(result.Phase2, result.Phase3);
            }

            if (result.Phase3 != null)
            {
                AddPhase(result.Phase3);
            }

            Show();
            // Show is followed by NextPhase, so the initial action runs straight away. Every later
            // step waits for an external NextPhase call.
            NextPhase();

            RegisterTap();
        }

        public override void Exit(Action onExitEnded)
        {
            // Removing the recognizer stops taps from posting Hide once the controller has exited.
            TouchKit.removeGestureRecognizer(tapRecognizer);
            base.Exit(onExitEnded);
        }

        public void NextPhase()
        {
            // Example: an initial action plus two phases of three actions each takes seven calls
            // that each run one action. The eighth call sends the closing notification.
            if (spielzugAnimation.Count > 0)
            {
                spielzugAnimation[0]();
                spielzugAnimation.RemoveAt(0);
            }
            else
            {
                // An event is shown when a card event was recorded or the move produced a scorer.
                // Otherwise the move view is simply hidden.
                if (kartenEvent != null || spielzugResult.Torschuetze != null)
                {
                    EventSystem.Notify(SpielzugEvents.ShowEreignis);
                }
                else
                {
                    EventSystem.Notify(SpielzugEvents.Hide);
                }
            }
        }

        private void GenerateFussballSpieler()
        {
            newPositions = new Dictionary<RectTransform, GameObject>();

            heimTeam = new Dictionary<Fussballspielerposition, GameObject>();
            foreach (var fussballspieler in spielzugResult.Heimteam)
            {
                AddFussballspieler(fussballspieler, true, spielzugResult.IsActeur(fussballspieler));
            }

            auswaertsTeam = new Dictionary<Fussballspielerposition, GameObject>();
            foreach (var fussballspieler in spielzugResult.AuswaertsTeam)
            {
                AddFussballspieler(fussballspieler, false, spielzugResult.IsActeur(fussballspieler));
            }
        }

        private void AddFussballspieler(SpielberichtFussballspielerWrapper fussballspieler, bool isHeim, bool isAkteur)
        {
            // Players without an entity or with an empty Id get no object and no dictionary entry.
            // Phase lookups for them fall back to the bare anchor in GetAngreiferGameObject and
            // GetVerteidigerGameObject.
            if (fussballspieler.Entity == null || fussballspieler.Entity.Id == Guid.Empty) return;

            GameObject fussballspielerWrapper;
            RectTransform position;

            if (isAkteur)
            {
                fussballspielerWrapper = Instantiate(AkteurPrefab);
                fussballspielerWrapper.transform.localPosition = Vector3.zero;
                // Passing false keeps the local values, so the actor starts at its new parent's
                // origin.
                fussballspielerWrapper.transform.SetParent(AkteureParent, false);

                var controller = fussballspielerWrapper.GetComponent<SpielzugAkteur>();
                controller.Init(fussballspieler, isHeim);
            }
            else
            {
                // Non-participants use a team-specific extra prefab that only shows a position
                // label and follows the ball.
                var prefab = isHeim ? HeimStatistPrefab : AuswaertsStatistPrefab;
                fussballspielerWrapper = Instantiate(prefab);
                fussballspielerWrapper.transform.SetParent(StatistenParent, false);

                var controller = fussballspielerWrapper.GetComponent<SpielzugStatist>();
                controller.SetPositionText(fussballspieler.AufgestelltePosition);
                controller.Target = Ball.transform;
            }
            // Scale is reset after reparenting so instances keep unit size regardless of the
            // prefab.
            fussballspielerWrapper.transform.localScale = Vector3.one;

            position = GetFussballspielerAufstellungsPosition(isHeim, fussballspieler);

            // Dictionary.Add throws if two players share the same anchor or lineup position.
            newPositions.Add(position, fussballspielerWrapper);

            if (isHeim)
            {
                heimTeam.Add(fussballspieler.AufgestelltePosition, fussballspielerWrapper);
            }
            else
            {
                auswaertsTeam.Add(fussballspieler.AufgestelltePosition, fussballspielerWrapper);
            }
        }

        private RectTransform GetFussballspielerAufstellungsPosition(bool isHeim,SpielberichtFussballspielerWrapper fussballspieler)
        {
            // The indexer throws KeyNotFoundException if the provider has no anchor for this
            // position.
            return (isHeim ? heimTransforms : auswaertsTransforms)[fussballspieler.AufgestelltePosition].GetComponent<RectTransform>();
        }

        /// <summary>
        /// Returns the goal being attacked. A home move targets the away goal, and every other
        /// Spielzug value targets the home goal.
        /// </summary>
        private GameObject GetTor(Evmefen.Shared.Enums.Spielzug spielzug)
        {
            switch (spielzug)
            {
                case Evmefen.Shared.Enums.Spielzug.HeimSpielzug:
                    return AuswaertsTor;
                default:
                    return HeimTor;
            }
        }

        /// <summary>
        /// The attacker comes from the attacking side's instantiated players. The player must have
        /// been generated, or the lookup throws.
        /// </summary>
        private GameObject GetAngreifer(SpielberichtFussballspielerWrapper fussballSpieler)
        {
            if (spielzugResult.Spielzug == Evmefen.Shared.Enums.Spielzug.HeimSpielzug)
            {
                return heimTeam[fussballSpieler.AufgestelltePosition];
            }
            return auswaertsTeam[fussballSpieler.AufgestelltePosition];
        }

        /// <summary>
        /// Returns the attacking side's anchor object rather than a player, for phases without a
        /// real attacker.
        /// </summary>
        private GameObject GetAngreiferTransform(Fussballspielerposition position)
        {
            if (spielzugResult.Spielzug == Evmefen.Shared.Enums.Spielzug.HeimSpielzug)
            {
                return heimTransforms[position].gameObject;
            }
            return auswaertsTransforms[position].gameObject;
        }

        /// <summary>
        /// The defender is looked up on the side opposite the attacking team.
        /// </summary>
        private GameObject GetVerteidiger(SpielberichtFussballspielerWrapper fussballSpieler)
        {
            if (spielzugResult.Spielzug == Evmefen.Shared.Enums.Spielzug.HeimSpielzug)
            {
                return auswaertsTeam[fussballSpieler.AufgestelltePosition];
            }
            return heimTeam[fussballSpieler.AufgestelltePosition];
        }

        private GameObject GetVerteidigerTransform(Fussballspielerposition position)
        {
            if (spielzugResult.Spielzug == Evmefen.Shared.Enums.Spielzug.HeimSpielzug)
            {
                return auswaertsTransforms[position].gameObject;
            }
            return heimTransforms[position].gameObject;
        }

        /// <summary>
        /// Uses the instantiated player when the phase has a real attacker entity. Otherwise it
        /// uses the anchor for AngreiferPosition, so the animation still has an object to move to.
        /// </summary>
        private GameObject GetAngreiferGameObject(PhasenResult phaseResult)
        {
            if (phaseResult.Angreifer != null && phaseResult.Angreifer.Entity != null && phaseResult.Angreifer.Entity.Id != Guid.Empty)
            {
                return GetAngreifer(phaseResult.Angreifer);
            }
            return GetAngreiferTransform(phaseResult.AngreiferPosition);
        }

        private GameObject GetVerteidigerGameObject(PhasenResult phaseResult)
        {
            if (phaseResult.Verteidiger != null && phaseResult.Verteidiger.Entity != null && phaseResult.Verteidiger.Entity.Id != Guid.Empty)
            {
                return GetVerteidiger(phaseResult.Verteidiger);
            }
            return GetVerteidigerTransform(phaseResult.VerteidigerPosition);
        }

        /// <summary>
        /// Converts one phase into provider actions and appends them to the queue. Card phases and
        /// unmapped result types add nothing.
        /// </summary>
        private void AddPhase(PhasenResult phaseResult, PhasenResult nextPhase = null)
        {
            // A card phase contributes no animation, only the event shown at the end of the move.
            if (phaseResult.KartenEvent != null)
            {
                kartenEvent = phaseResult.KartenEvent;
                return;
            }

            List<Action> action = null;

            SpielzugPhaseModel model = new SpielzugPhaseModel();
            
            if (nextPhase != null)
            {
                // The next phase's attacker is where this phase sends the ball, and the next
                // defender is the one who will face it.
                model.Target = GetAngreiferGameObject(nextPhase);
                model.NextVerteidiger = GetVerteidigerGameObject(nextPhase);
            }

            model.Angreifer = GetAngreiferGameObject(phaseResult);
            model.AngreiferBonus = phaseResult.AngreiferBonus;

            model.Verteidiger = GetVerteidigerGameObject(phaseResult);
            model.VerteidigerBonus = phaseResult.VerteidigerBonus;

            model.Spielzug = spielzugResult.Spielzug;

            // Several result types share one animation. For example, all three Fehlpass variants
            // use Fehlpass. Result types not listed leave action null.
            switch (phaseResult.PhasenResultType)
            {
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.Fehlpass:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.FehlpassHartnaeckigerverteidiger:
	            case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.FehlpassTorwart:
					action = SpielzugPhaseProvider.Fehlpass(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.FehlpassKeinVerteidiger:
                    action = SpielzugPhaseProvider.FehlpassKeinVerteidiger(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.PassBedraengt:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.PassHartnaeckigerverteidiger:
                    action = SpielzugPhaseProvider.PassBedraengt(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.PassFreistehend:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.DribblingFreistehend:
                    action = SpielzugPhaseProvider.PassFreistehend(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.DribblingBedraengt:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.DribblingHartnaeckigerverteidiger:
                    action = SpielzugPhaseProvider.DribblingBedraengt(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.PassBedraengtFehlschlag:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.Ballabnahme:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.BallabnahmeHartnaeckigerverteidiger:
                    // When the defender wins the ball, the defender becomes the target instead of
                    // the next attacker.
                    model.Target = GetVerteidigerGameObject(phaseResult);
                    action = SpielzugPhaseProvider.BallAbnahme(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussTorwart:
                    action = SpielzugPhaseProvider.TorschussTorwart(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussBedraengt:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussHartnaeckigerverteidiger:
                    action = SpielzugPhaseProvider.TorschussBedraengt(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussFreistehend:
                    action = SpielzugPhaseProvider.TorschussFreistehend(model);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussBedraengtFehlschlag:
                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussHartnaeckigerverteidigerFehlschlag:
                    // Only failed shots under pressure receive the configured pause after the
                    // shot.
                    action = SpielzugPhaseProvider.TorschussFehlschlag(model, AfterTorShotWaitTime);
                    break;

                case Domain.Repositories.Features.SpielzugFeature.PhasenResultType.TorschussTorwartFehlschlag:
                    action = SpielzugPhaseProvider.TorschussTorwartFehlschlag(model);
                    break;
            }

            if (action == null) return;

            foreach (var a in action)
            {
                spielzugAnimation.Add(a);
            }

        }

        private void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += r =>
            {
                // Taps are ignored while the canvas group is not interactable, for example during
                // transitions.
                if (canvasGroup.interactable)
                {
                    EventSystem.Notify(SpielzugEvents.Hide);
                }
            };
            TouchKit.addGestureRecognizer(tapRecognizer);
        }
    }
}
