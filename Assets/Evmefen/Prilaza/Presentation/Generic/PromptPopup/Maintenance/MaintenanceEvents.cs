/*
 * Maintenance prompt click events, with two members.
 */
namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup.Maintenance
{
	public enum MaintenanceEvents
	{
		FacebookClick,
		ReloadClick
	}
}
