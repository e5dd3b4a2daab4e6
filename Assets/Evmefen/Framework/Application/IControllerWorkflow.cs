/*
 * Extends IWorkflow with access to its IController, Lock and Unlock calls, and a read-only
 * presentation flag.
 */
using Evmefen.Framework.Platform;

namespace Evmefen.Framework.Application
{
	public interface IControllerWorkflow : IWorkflow
	{
		bool ChangePresentationStateBeneath { get; }
		IController GetThisController();
		void Unlock();
		void Lock();
	}
}
