// Stand-in for PlayMaker's FsmInt (HutongGames.PlayMaker), a plain stand-in: a value holder.
namespace HutongGames.PlayMaker
{
    public class FsmInt
    {
        public int Value { get; set; }
    }
}
