// Stand-in for PlayMaker's FsmVector3 (HutongGames.PlayMaker), a plain stand-in: a value holder.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmVector3
    {
        public Vector3 Value { get; set; }
    }
}
