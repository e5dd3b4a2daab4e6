// Stand-in for PlayMaker's RequiredFieldAttribute (HutongGames.PlayMaker), a plain stand-in.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute
    {
    }
}
