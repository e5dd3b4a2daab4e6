/*
 * Fetches a tutorial arrow GameObject by type and color through a callback.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	public interface ITutorialArrowProvider
    {
	    void Get(TutorialArrowType type, TutorialArrowColor color, Action<GameObject> callback);
	}
}
