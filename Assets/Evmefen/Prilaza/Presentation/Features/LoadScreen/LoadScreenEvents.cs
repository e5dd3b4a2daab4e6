/*
 * Load screen actions: open the store or enter maintenance mode.
 */
namespace Evmefen.Prilaza.Presentation.Features.LoadScreen
{
	public enum LoadScreenEvents
	{
		OpenStore,
		MaintenanceMode
	}
}
