/*
 * Framework-wide event identifiers for UI actions, asset loading and command execution.
 */
namespace Evmefen.Framework
{
	public enum FrameworkEvents
	{
		UiOpenPopup,
		UiClosePopup,
		UiOpenPage,
		UiClosePage,
		UiShowTooltip,
		UiClickedOnClickable,
		UiDragStart,
		UiDragEnd,
		/// <summary>
		/// The explicit 8 matches UiDrop's implicit position, so the members after it run from 9
		/// (AssetLoadingStart) to 14 (CommandExecutionFail).
		/// </summary>
		UiDrop = 8,
		AssetLoadingStart,
		AssetLoadingSuccess,
		AssetLoadingFail,
		TriggerCommand,
		CommandExecutionSuccess,
		CommandExecutionFail
	}
}
