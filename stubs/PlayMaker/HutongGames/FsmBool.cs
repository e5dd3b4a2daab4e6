// Stand-in for PlayMaker's FsmBool (HutongGames.PlayMaker), a plain stand-in: a value holder.
namespace HutongGames.PlayMaker
{
    public class FsmBool
    {
        public bool Value { get; set; }

        public static implicit operator FsmBool(bool value)
        {
            return new FsmBool { Value = value };
        }
    }
}
