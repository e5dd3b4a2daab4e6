// Stand-in for Unity's UnityEventBase: the listeners added at run time, called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate listener)
        {
            listeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            listeners.Remove(listener);
        }

        protected Delegate[] Listeners
        {
            get { return listeners.ToArray(); }
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }
}
