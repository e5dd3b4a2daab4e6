// Stand-in for PlayMaker's OwnerDefaultOption (HutongGames.PlayMaker), a plain stand-in.
namespace HutongGames.PlayMaker
{
    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject
    }
}
