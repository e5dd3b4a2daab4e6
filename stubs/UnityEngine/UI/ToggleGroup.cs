// Stand-in for Unity's UI ToggleGroup: exactly one of its toggles is on once one was turned on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> toggles = new List<Toggle>();

        internal void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
            {
                toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            toggles.Remove(toggle);
        }

        /// <summary>
        /// This acts like Unity's group with allowSwitchOff always false, and the stub has no way
        /// to change that.
        /// </summary>
        internal bool IsOnlyOn(Toggle toggle)
        {
            return toggles.All(t => t == toggle || !t.isOn);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
            {
                if (t != toggle && t.isOn)
                {
                    t.isOn = false;
                }
            }
        }
    }
}
