/*
 * Sub-controller lifecycle: init, prefab instantiation and cleanup, view updates and exit, plus a
 * settable content-loaded callback.
 */
using System;

namespace Evmefen.Framework.Presentation
{
	public interface ISubController
	{
		Action ContentLoadedCallback { get; set; }
		void Init();
		void InstantiatePrefab();
		void CleanupPrefab();
		void UpdateView();
		void Exit();
	}
}
