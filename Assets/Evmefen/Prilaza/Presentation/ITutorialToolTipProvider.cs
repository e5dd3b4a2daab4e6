/*
 * Fetches a tooltip GameObject through a callback, with a bool that picks up or down anchoring.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	public interface ITutorialToolTipProvider
    {
        void Get(bool anchorUpOrDown, Action<GameObject> callback);
	}
}
