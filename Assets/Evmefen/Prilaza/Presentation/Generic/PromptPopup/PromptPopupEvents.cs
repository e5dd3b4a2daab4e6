/*
 * Prompt popup events, with Close as the zero value.
 */
namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup
{
	public enum PromptPopupEvents
	{
		Close,
		Click_Ok,
		Click_Cancel
	}
}
