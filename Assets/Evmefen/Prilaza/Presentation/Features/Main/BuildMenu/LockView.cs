/*
 * Passes an unlock notification on to whatever Action BuildMenuEntryView stored in Callback.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.BuildMenu
{
    public class LockView : MonoBehaviour
    {
        public Action Callback;

        public void OnUnlock()
        {
            Callback.Invoke();
        }
    }
}
