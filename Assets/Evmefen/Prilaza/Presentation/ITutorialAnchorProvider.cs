/*
 * Fetches a tutorial anchor GameObject by name through a callback.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	public interface ITutorialAnchorProvider
    {
        void Get(string tutorialAnchorName, Action<GameObject> callback);
	}
}
