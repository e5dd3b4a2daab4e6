/*
 * Base view for SubController, with empty lifecycle hooks plus a readiness flag and callback. A
 * view that finishes loading asynchronously sets IsReady and then calls IsReadyCallback.
 */
using System;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Presentation
{
    public class SubView : MonoBehaviour, ISubView
    {
        public IEventSystem EventSystem
        {
            // Resolved from IoC on each access, not cached.
            get
            {
                return IoC.Get<IEventSystem>();
            }
        }

        public ILoca Loca
        {
            get { return IoC.Get<ILoca>(); }
        }
        
        public bool IsReady { get; set; }

        public Action IsReadyCallback { get; set; }

        public virtual void Init()
        {
        }

        public virtual void UpdateView()
        {
        }

        public virtual void Exit()
        {
        }
    }
}
