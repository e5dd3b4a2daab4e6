/*
 * Builds, for each phase of a match move, an ordered list of callbacks that each reload one shared
 * PlayMaker FSM with a different template and fill its variables with the ball, the goal, the
 * panel or the players involved. The caller is expected to run the returned actions in order. All
 * of them write to the same fsm field, so each one replaces whatever template the previous action
 * loaded. Init must be called before any action runs, because every action dereferences fsm and
 * most of them pass ball, tor or mainPanel. The lambdas read the model's fields only when they
 * run, so changes made to the model after the list is built are seen by actions that have not yet
 * run.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Platform
{
    public class SpielzugPhaseProvider : MonoBehaviour, ISpielzugPhaseProvider
    {
        /// <summary>
        /// Templates swapped into the shared FSM, one per kind of action; each Do method chooses
        /// which one to load.
        /// </summary>
        public FsmTemplate SetBallPositionFsm;
        public FsmTemplate ZweikampfFsm;
        public FsmTemplate PassFsm;
        public FsmTemplate BallAbnahmeFsm;
        public FsmTemplate ShootGoalFsm;
        public FsmTemplate ShootGoalTorwartFsm;
        public FsmTemplate FehlPassFsm;
        public FsmTemplate StuermenFsm;
        public FsmTemplate PickUpBallFsm;
        public FsmTemplate ShootOutsideFsm;
        public FsmTemplate WaitFsm;
        public FsmTemplate ShootGoalTorwartFailFsm;
        public FsmTemplate Dribbling;

        /// <summary>
        /// Its game object is handed to the Ballabnahme and Fehlpass templates through the
        /// FlyupTextParent variable.
        /// </summary>
        public Transform FlyupTextParentTransform;

        /// <summary>
        /// Target areas for a missed shot; TorschussFehlschlag chooses one list by side, and
        /// DoShootOutside picks the area nearest the shooter.
        /// </summary>
        public List<Transform> HeimTorOutsideAreas;
        public List<Transform> AuswaertsTorOutsideAreas;

        /// <summary>
        /// Set once by Init and reused by every action, which reconfigures it in place.
        /// </summary>
        private PlayMakerFSM fsm;

        private GameObject ball;
        private GameObject tor;
        private GameObject mainPanel;

        /// <summary>
        /// Durations in seconds, written into the wait template's float variable by DoWait.
        /// </summary>
        private const float DefaultWaitTimeInSeconds = 0.25f;
        private const float AfterTorschussFehlschlagWaitTime = 0.50f;
        private const float WaitTimeEndOfTurnInSeconds = 1;
        private const float FehlpassKeinVerteidigerWaitTime = 1.5f;

        /// <summary>
        /// Name of the float variable in the wait template that DoWait sets.
        /// </summary>
        private const string FsmVariableWaitTimeInSeconds = "WaitTimeInSeconds";

        /// <summary>
        /// Variable names looked up by the FindFsm calls in the loaded template, so they must match
        /// the names used inside each template.
        /// </summary>
        private const string Outside = "Outside";
        private const string Position = "Position";
        private const string Verteidiger = "Verteidiger";
        private const string Angreifer = "Angreifer";
        private const string Ball = "Ball";
        private const string Tor = "Tor";
        private const string MainPanel = "MainPanel";
        private const string Torwart = "Torwart";
        private const string FlyupTextParent = "FlyupTextParent";

        /// <summary>
        /// A duel between attacker and defender, after which the ball goes to model.Target rather
        /// than to the attacker.
        /// </summary>
        public List<Action> PassBedraengt(SpielzugPhaseModel model)
        {
            Debug.Log("PassBedraengt");
            var list = new List<Action>();
            list.Add(() => DoZweikampf(model.Angreifer, model.AngreiferBonus, model.Verteidiger, model.VerteidigerBonus));
            list.Add(() => DoPassBallTo(model.Target));

            return list;
        }

        /// <summary>
        /// A duel, then the ball is taken to model.Target, followed by the one-second end-of-turn
        /// wait.
        /// </summary>
        public List<Action> BallAbnahme(SpielzugPhaseModel model)
        {
            Debug.Log("BallAbnahme");

            var list = new List<Action>();
            list.Add(() => DoZweikampf(model.Angreifer, model.AngreiferBonus, model.Verteidiger, model.VerteidigerBonus));
            list.Add(() => DoBallAbnahme(model.Target));
            list.Add(() => DoWait(WaitTimeEndOfTurnInSeconds));

            return list;
        }

        /// <summary>
        /// A duel followed by a shot on goal with no keeper step; TorschussFreistehend is the same
        /// shot without the duel.
        /// </summary>
        public List<Action> TorschussBedraengt(SpielzugPhaseModel model)
        {
            Debug.Log("TorschussBedraengt");

            var list = new List<Action>();
            list.Add(() => DoZweikampf(model.Angreifer, model.AngreiferBonus, model.Verteidiger, model.VerteidigerBonus));
            list.Add(DoTorSchuss);

            return list;
        }

        public List<Action> TorschussFreistehend(SpielzugPhaseModel model)
        {
            Debug.Log("TorschussFreistehend");

            return new List<Action> {DoTorSchuss};
        }

        /// <summary>
        /// Waits 0.25 s, then shoots against the keeper, who is taken from model.Verteidiger.
        /// </summary>
        public List<Action> TorschussTorwart(SpielzugPhaseModel model)
        {
            Debug.Log("TorschussTorwart");
            var list = new List<Action>();

            list.Add(() => DoWait(DefaultWaitTimeInSeconds));
            list.Add(() => DoTorSchussTorwart(model.Angreifer, model.AngreiferBonus, model.Verteidiger, model.VerteidigerBonus));

            return list;
        }

        /// <summary>
        /// The ball is passed to the attacker, who then runs to the position of model.Verteidiger,
        /// read from its transform only when the second action runs.
        /// </summary>
        public List<Action> PassFreistehend(SpielzugPhaseModel model)
        {
            Debug.Log("PassFreistehend");
            var list = new List<Action>();

            list.Add(() => DoPassBallTo(model.Angreifer));
            list.Add(() => DoStuermen(model.Angreifer, model.Verteidiger));

            return list;
        }

        /// <summary>
        /// After the duel, the attacker dribbles with model.NextVerteidiger, not the duel's
        /// defender, set as the follower.
        /// </summary>
        public List<Action> DribblingBedraengt(SpielzugPhaseModel model)
        {
            Debug.Log("DribblingBedraengt");
            var list = new List<Action>();

            list.Add(() => DoZweikampf(model.Angreifer, model.AngreiferBonus, model.Verteidiger, model.VerteidigerBonus));
            list.Add(() => DoStuermenWithFollower(model.Angreifer, model.NextVerteidiger));

            return list;
        }

        public List<Action> Fehlpass(SpielzugPhaseModel model)
        {
            Debug.Log("Fehlpass");
            var list = new List<Action>();

            list.Add(() => DoFehlpass(model.Angreifer));
            list.Add(() => DoWait(WaitTimeEndOfTurnInSeconds));

            return list;
        }

        /// <summary>
        /// Stores the shared FSM and the scene objects that every action uses; it must run before
        /// any returned action is invoked.
        /// </summary>
        public void Init(PlayMakerFSM fsm, GameObject ball, GameObject tor, GameObject mainPanel)
        {
            this.fsm = fsm;
            this.ball = ball;
            this.tor = tor;
            this.mainPanel = mainPanel;
        }



      /// <summary>
      /// The same misplaced pass as Fehlpass, but followed by a 1.5 s wait instead of 1 s.
      /// </summary>
      public List<Action> FehlpassKeinVerteidiger(SpielzugPhaseModel model)
      {
        Debug.Log("FehlpassKeinVerteidiger");
        var list = new List<Action>();

        list.Add(() => DoFehlpass(model.Angreifer));
        list.Add(() => DoWait(FehlpassKeinVerteidigerWaitTime));

        return list;
      }

      /// <summary>
      /// Shoots wide at the outside area nearest the attacker, then waits for the time given by the
      /// caller.
      /// </summary>
      public List<Action> TorschussFehlschlag(SpielzugPhaseModel model, float waitTime)
        {
            Debug.Log("TorschussFehlschlag");

            // Any Spielzug value other than AuswaertsSpielzug uses the home areas.
            var outsides = model.Spielzug != Spielzug.AuswaertsSpielzug
                ? HeimTorOutsideAreas
                : AuswaertsTorOutsideAreas;

            var list = new List<Action>();

            list.Add(() => DoShootOutside(model.Angreifer.transform, outsides));
            list.Add(() => DoWait(waitTime));

            return list;
        }

        /// <summary>
        /// After a 0.25 s pause the fail template runs with the model's defender as keeper and its
        /// attacker as shooter, followed by a 0.5 s wait.
        /// </summary>
        public List<Action> TorschussTorwartFehlschlag(SpielzugPhaseModel model)
        {
            Debug.Log("TorschussTorwartFehlschlag");
            var list = new List<Action>();

            list.Add(() => DoWait(DefaultWaitTimeInSeconds));
            list.Add(() => DoShootGoalTorwart(model.Verteidiger, model.VerteidigerBonus, model.Angreifer, model.AngreiferBonus));
            list.Add(() => DoWait(AfterTorschussFehlschlagWaitTime));
            
            return list;
        }

        /// <summary>
        /// Returned apart from the phase lists; when invoked, it places the ball at the given
        /// attacker.
        /// </summary>
        public Action InitialAction(GameObject angreifer)
        {
            return () => { DoSetBallTo(angreifer); };
        }

        private void DoSetBallTo(GameObject to)
        {
            // The FSM is disabled while its template and variables are swapped and enabled again
            // afterwards; every Do method keeps this order, so the variables are already set when
            // the FSM is enabled.
            fsm.enabled = false;
            fsm.SetFsmTemplate(SetBallPositionFsm);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = to;
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.enabled = true;

        }

        private void DoPassBallTo(GameObject to)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(PassFsm);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = to;
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.enabled = true;
        }

        private void DoBallAbnahme(GameObject to)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(BallAbnahmeFsm);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = to;
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            // Unlike a plain pass, this template also receives the flyup text parent, as
            // DoFehlpass does.
            fsm.FsmVariables.FindFsmGameObject(FlyupTextParent).Value = FlyupTextParentTransform.gameObject;
            fsm.enabled = true;
        }

        private void DoTorSchuss()
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(ShootGoalFsm);
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.FsmVariables.FindFsmGameObject(Tor).Value = tor;
            fsm.FsmVariables.FindFsmGameObject(MainPanel).Value = mainPanel;
            fsm.enabled = true;
        }

        private void DoTorSchussTorwart(GameObject angreifer, int angreiferBonus, GameObject torwart, int verteidigerBonus)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(ShootGoalTorwartFsm);
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.FsmVariables.FindFsmGameObject(Tor).Value = tor;
            // The keeper goes into the Torwart variable here, whereas DoShootGoalTorwart puts it
            // into Verteidiger.
            fsm.FsmVariables.FindFsmGameObject(Torwart).Value = torwart;
            fsm.FsmVariables.FindFsmGameObject(MainPanel).Value = mainPanel;
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = angreifer;
            fsm.enabled = true;
        }

        private void DoZweikampf(GameObject angreifer, int angreiferBonus, GameObject verteidiger, int verteidigerBonus)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(ZweikampfFsm);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = angreifer;
            fsm.FsmVariables.FindFsmGameObject(Verteidiger).Value = verteidiger;
            fsm.FsmVariables.FindFsmGameObject(Tor).Value = tor;
            fsm.enabled = true;
        }

        private void DoFehlpass(GameObject to)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(FehlPassFsm);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = to;
            fsm.FsmVariables.FindFsmGameObject(FlyupTextParent).Value = FlyupTextParentTransform.gameObject;
            fsm.enabled = true;
        }

        private void DoStuermen(GameObject angreifer, GameObject to)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(StuermenFsm);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = angreifer;
            // Only the target's current position is copied, so the attacker runs to where that
            // object stands now and does not follow it if it moves later.
            fsm.FsmVariables.FindFsmVector3(Position).Value = to.transform.position;
            fsm.enabled = true;
        }
        
        private void DoStuermenWithFollower(GameObject angreifer, GameObject verteidger)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(Dribbling);
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = angreifer;
            fsm.FsmVariables.FindFsmGameObject(Verteidiger).Value = verteidger;
            fsm.FsmVariables.FindFsmGameObject(Tor).Value = tor;
            fsm.enabled = true;
        }

        private void DoPickUpBall(GameObject kicker)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(PickUpBallFsm);
            fsm.FsmVariables.FindFsmGameObject(Verteidiger).Value = kicker;
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.enabled = true;
        }

        /// <summary>
        /// Picks the outside area closest to the shooter and shoots the ball there; outsides needs
        /// at least one entry.
        /// </summary>
        private void DoShootOutside(Transform shooter, List<Transform> outsides)
        {
            Transform tmp = null;
            foreach (var item in outsides)
            {
                // The first entry seeds the search.
                if (!tmp)
                {
                    tmp = item;
                    continue;
                }

                // Only a strictly shorter distance replaces the pick, so ties keep the earlier
                // area; with distances 5, 3 and 3, the second entry wins.
                if (Vector3.Distance(tmp.position,shooter.position) > Vector3.Distance(item.position,shooter.position))
                {
                    tmp = item;
                }
            }
            // Moves the ball to the end of its parent's child order before the shot.
            ball.transform.SetAsLastSibling();
            fsm.enabled = false;
            fsm.SetFsmTemplate(ShootOutsideFsm);
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.FsmVariables.FindFsmGameObject(Outside).Value = tmp.gameObject;
            fsm.enabled = true;
        }

        /// <summary>
        /// Loads the wait template with a duration in seconds, for example 1 at the end of a turn.
        /// </summary>
        private void DoWait(float waitTime)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(WaitFsm);
            fsm.FsmVariables.FindFsmFloat(FsmVariableWaitTimeInSeconds).Value = waitTime;
            fsm.enabled = true;
        }

        /// <summary>
        /// Despite the parameter order, the keeper lands in Verteidiger and the shooter in
        /// Angreifer.
        /// </summary>
        private void DoShootGoalTorwart(GameObject torwart, int torwartBonus, GameObject schuetze, int schuetzeBonus)
        {
            fsm.enabled = false;
            fsm.SetFsmTemplate(ShootGoalTorwartFailFsm);
            fsm.FsmVariables.FindFsmGameObject(Ball).Value = ball;
            fsm.FsmVariables.FindFsmGameObject(Tor).Value = tor;
            fsm.FsmVariables.FindFsmGameObject(Verteidiger).Value = torwart;
            fsm.FsmVariables.FindFsmGameObject(Angreifer).Value = schuetze;
            fsm.enabled = true;
        }
    }
}
