// Stand-in for PlayMaker's ActionCategory (HutongGames.PlayMaker), a plain stand-in.
namespace HutongGames.PlayMaker
{
    public enum ActionCategory
    {
        GameObject,
        Transform
    }
}
