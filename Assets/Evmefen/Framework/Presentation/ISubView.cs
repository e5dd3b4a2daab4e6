/*
 * Sub-view contract with a read-only IsReady flag beside a settable IsReadyCallback and lifecycle
 * calls.
 */
using System;

namespace Evmefen.Framework.Presentation
{
	public interface ISubView
	{
		bool IsReady { get; }

		Action IsReadyCallback { get; set; }
		void Init();
		void UpdateView();
		void Exit();
	}
}
