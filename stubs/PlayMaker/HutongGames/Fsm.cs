// Stand-in for PlayMaker's Fsm (HutongGames.PlayMaker), a plain stand-in: the owner of actions, passing their events on to its PlayMakerFSM.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        private readonly PlayMakerFSM owner;

        internal Fsm(PlayMakerFSM owner)
        {
            this.owner = owner;
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null)
            {
                return null;
            }

            return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? owner.gameObject : ownerDefault.GameObject.Value;
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                owner.SendEvent(fsmEvent.Name);
            }
        }
    }
}
