/*
 * A PlayMaker action that moves a GameObject with iTween along a three-point path to a target.
 * When the tween completes, it finishes the state and fires FinishedEvent. Leaving the state stops
 * any tween still running on the moved object.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Aufstellung
{
    [ActionCategory(ActionCategory.GameObject)]
    public class SpielberichtIntroActorMove : FsmStateAction
    {
        [UIHint(UIHint.Variable)]
        [HutongGames.PlayMaker.Tooltip("GameObject to move")]
        public FsmGameObject GameObject;

        [HutongGames.PlayMaker.Tooltip("GameObject to move to")]
        public FsmGameObject Target;

        [HutongGames.PlayMaker.Tooltip("The point over wich the actor should move")]
        public FsmGameObject PassingPoint;

        [HutongGames.PlayMaker.Tooltip("The Wait time before starting the tween")]
        public FsmFloat Delay;

        [HutongGames.PlayMaker.Tooltip("The duration of the animation")]
        public FsmFloat Time;
        
        public FsmEvent FinishedEvent;

        public override void OnEnter()
        {
            // If the mover or the target is missing, the action returns without starting a tween,
            // so FinishedEvent is never sent.
            if (GameObject.Value == null || Target.Value == null)
            {
                return;
            }
            
            // The middle point keeps the mover's own x, takes PassingPoint's y and sets z to 0.
            // The first leg therefore changes only height before the second leg heads to the
            // target.
            var path = new[]
            {
                this.GameObject.Value.transform.position,
                new Vector3(GameObject.Value.transform.position.x, this.PassingPoint.Value.transform.position.y, 0),
                this.Target.Value.transform.position
            };

            iTween.MoveTo(GameObject.Value.gameObject, iTween.Hash(
                "path", path,
                "delay", this.Delay.Value,
                "time", this.Time.Value,
                "oncomplete", new System.Action<object>(value => this.SetFinished()),
                "easetype", iTween.EaseType.linear)
            );
        }
        
        public override void OnExit()
        {
            base.OnExit();
            // Stops tweens still running on the mover, so leaving the state early does not leave
            // it moving.
            iTween.Stop(this.GameObject.Value);
        }

        private void SetFinished()
        {
            this.Finish();
            this.Fsm.Event(this.FinishedEvent);
        }
    }
}
