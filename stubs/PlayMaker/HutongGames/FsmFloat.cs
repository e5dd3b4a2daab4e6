// Stand-in for PlayMaker's FsmFloat (HutongGames.PlayMaker), a plain stand-in: a value holder.
namespace HutongGames.PlayMaker
{
    public class FsmFloat
    {
        public float Value { get; set; }
    }
}
