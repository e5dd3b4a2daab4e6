/*
 * Tooltip content set in the inspector, which ToolTipHandler finds on a long press. IsEnabled
 * mirrors the component's enabled flag. ExecuteCallback runs the optional Callback, and the
 * handler calls it before deciding whether to show anything.
 */
using System;
using Evmefen.Framework.CoreUnity;
using UnityEngine;

namespace Evmefen.Framework.Presentation.ToolTip
{
    [Serializable]
    public class ToolTipText : MonoBehaviour, IToolTip
    {
        public Action Callback;

        public string Text = string.Empty;
        public string FluffText = string.Empty;
        public string Headline = string.Empty;

        public bool IsEnabled
        {
            get
            {
                return this.enabled;
            }
        }

        public string GetToolTipText()
        {
            return Text;
        }

        public string GetToolTipFluffText()
        {
            return FluffText;
        }

        public string GetToolTipHeadline()
        {
            return Headline;
        }

        public void ExecuteCallback()
        {
            if (Callback != null)
            {
                Callback();
            }
        }
    }
}
