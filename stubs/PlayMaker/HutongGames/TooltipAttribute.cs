// Stand-in for PlayMaker's TooltipAttribute (HutongGames.PlayMaker), a plain stand-in.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
