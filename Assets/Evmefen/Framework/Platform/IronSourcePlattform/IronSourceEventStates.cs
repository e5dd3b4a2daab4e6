/*
 * States in a rewarded video's lifecycle, with None as the zero value.
 */
namespace Evmefen.Framework.Platform.IronSourcePlattform
{
    public enum IronSourceEventStates
    {
        None,
        VideoStarted,
        VideoCompleted,
        VideoAborted,
        UserRewarding,
        Error
    }
}
