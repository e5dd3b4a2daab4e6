/*
 * Sub-workflow contract with a settable ready callback beside a read-only IsReady flag, plus
 * lifecycle calls.
 */
using System;

namespace Evmefen.Framework.Application
{
	public interface ISubWorkflow : IBaseWorkflow
	{
		Action IsReadyCallback { get; set; }
        bool IsReady { get; }
		void ControllerLoaded();
		void Exit();
		void Update();
	}
}
