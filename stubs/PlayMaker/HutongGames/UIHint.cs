// Stand-in for PlayMaker's UIHint (HutongGames.PlayMaker), a plain stand-in.
namespace HutongGames.PlayMaker
{
    public enum UIHint
    {
        Variable,
        Tag,
        FsmString
    }
}
