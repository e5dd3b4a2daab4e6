// Stand-in for PlayMaker's UIHintAttribute (HutongGames.PlayMaker), a plain stand-in.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Field)]
    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
            Hint = hint;
        }

        public UIHint Hint { get; private set; }
    }
}
