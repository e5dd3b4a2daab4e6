/*
 * Prompt button layouts, with Custom as the fourth value.
 */
namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup
{
	public enum PromptPopupType
	{
		Ok,
		OkCancel,
		YesNo,
        Custom
	}
}
