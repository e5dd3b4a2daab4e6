/*
 * Serializable base for an object interaction: the public InteractWithObject passes the calling
 * GameObject to the subclass's Interact.
 */
using System;
using UnityEngine;

namespace Evmefen.Framework.Ui
{
    [Serializable]
    public abstract class ActionConnection
    {
        public void InteractWithObject(GameObject caller)
        {
            Interact(caller);
        }

        protected abstract void Interact(GameObject caller);
    }
}
