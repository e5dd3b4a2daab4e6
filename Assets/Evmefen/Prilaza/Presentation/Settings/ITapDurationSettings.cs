/*
 * Tap gesture thresholds as floats: maximum tap duration and movement, plus minimum long-tap
 * duration and long-tap press duration.
 */
namespace Evmefen.Prilaza.Presentation.Settings
{
    public interface ITapDurationSettings
    {
        float GetMaxTapDuration();
        float GetMaxDeltaMovementForTapConsideration();
        float GetMinTapDurationForLongtap();
        float GetLongtapPressDuration();
    }
}
