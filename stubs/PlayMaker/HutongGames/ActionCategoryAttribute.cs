// Stand-in for PlayMaker's ActionCategoryAttribute (HutongGames.PlayMaker), a plain stand-in.
using System;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category)
        {
            Category = category;
        }

        public ActionCategoryAttribute(ActionCategory category)
            : this(category.ToString())
        {
        }

        public string Category { get; private set; }
    }
}
