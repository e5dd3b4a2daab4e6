// Stand-in for PlayMaker's FsmOwnerDefault (HutongGames.PlayMaker), a plain stand-in: the FSM's owner, or a given game object.
namespace HutongGames.PlayMaker
{
    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption { get; set; }

        public FsmGameObject GameObject { get; set; }
    }
}
