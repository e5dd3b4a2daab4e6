/*
 * Extends the controller workflow contract with two parameterless exit hooks, OnContainerExit and
 * ExitSubWorkflow.
 */
namespace Evmefen.Framework.Application
{
	public interface IContainerSubWorkflow : IControllerWorkflow
	{
		void OnContainerExit();
		void ExitSubWorkflow();
	}
}
