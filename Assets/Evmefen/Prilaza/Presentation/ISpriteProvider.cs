/*
 * Fetches a Sprite by name through a callback, not a return value.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	public interface ISpriteProvider
	{
		void Get(string spriteName, Action<Sprite> callback);
    }
}
