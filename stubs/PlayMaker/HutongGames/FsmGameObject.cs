// Stand-in for PlayMaker's FsmGameObject (HutongGames.PlayMaker), a plain stand-in: a value holder.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmGameObject
    {
        public GameObject Value { get; set; }
    }
}
