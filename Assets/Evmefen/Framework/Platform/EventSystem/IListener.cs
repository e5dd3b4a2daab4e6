/*
 * Listener contract for the event system, exposing only the read-only AutoDeregister flag.
 */
namespace Evmefen.Framework.Platform.EventSystem
{
	public interface IListener
	{
		bool AutoDeregister { get; }
	}
}
