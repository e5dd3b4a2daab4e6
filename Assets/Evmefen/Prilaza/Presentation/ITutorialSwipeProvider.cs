/*
 * Fetches a tutorial swipe GameObject by swipe type through a callback.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	public interface ITutorialSwipeProvider
	{
		void Get(TutorialSwipeType swipeType, Action<GameObject> callback);
	}
}
