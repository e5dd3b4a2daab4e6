// Stand-in for PlayMaker's FsmStateAction (HutongGames.PlayMaker), a plain stand-in: the base of the project's actions; nothing runs them here.
namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }

        public bool Finished { get; private set; }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public void Finish()
        {
            Finished = true;
        }
    }
}
