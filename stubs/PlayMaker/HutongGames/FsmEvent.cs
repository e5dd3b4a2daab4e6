// Stand-in for PlayMaker's FsmEvent (HutongGames.PlayMaker), a plain stand-in: a named event.
namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        public FsmEvent(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
