/*
 * Tooltip source with an enabled flag, separate getters for the headline, text and fluff text, and
 * a callback.
 */
namespace Evmefen.Framework.CoreUnity
{
    public interface IToolTip
    {
        bool IsEnabled { get; }
        string GetToolTipText();
        string GetToolTipFluffText();
        string GetToolTipHeadline();
        void ExecuteCallback();
    }
}
