// Stand-in for PlayMaker's FsmString (HutongGames.PlayMaker), a plain stand-in: a value holder.
namespace HutongGames.PlayMaker
{
    public class FsmString
    {
        public string Value { get; set; }

        public static implicit operator FsmString(string value)
        {
            return new FsmString { Value = value };
        }
    }
}
