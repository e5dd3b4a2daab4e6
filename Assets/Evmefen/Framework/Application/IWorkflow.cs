/*
 * Workflow contract that is also an event-system listener and exposes a read-only IsInitialized
 * flag beside Init.
 */
namespace Evmefen.Framework.Application
{
	public interface IWorkflow : Platform.EventSystem.IListener
	{
        bool IsInitialized { get; }
		void Init();
	}
}
