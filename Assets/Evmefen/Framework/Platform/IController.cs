/*
 * Screen controller contract covering init, show, hide and exit, scene unloading, locking,
 * presentation activation, sorting order, and registration of a screen type and Guid.
 */
using System;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;

namespace Evmefen.Framework.Platform
{
	public interface IController
	{
		bool PreventTransition { get; set; }
		void Init();
		void Show();
		void GetUiAdapter();
		/// <summary>
		/// Hide and Exit signal completion through the Action passed in, not through a return
		/// value.
		/// </summary>
		void Hide(Action onHideEnded);
		void Exit(Action onExitEnded);
        void UnloadScene();
        void Lock();
		void Unlock();
		BaseView GetView();
		void ActivatePresentation();
		void DeactivatePresentation();
		void SetSortingOrder(int orderPosition);
        void RegisterScreenTyp(ScreenTyp screenTyp);
        void RegisterGuid(Guid guid);
	}
}
