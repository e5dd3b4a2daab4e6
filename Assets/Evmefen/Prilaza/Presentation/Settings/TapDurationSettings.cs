/*
 * Returns four fixed tap-detection constants through ITapDurationSettings. None of them can be
 * changed at runtime.
 */
namespace Evmefen.Prilaza.Presentation.Settings
{
    public class TapDurationSettings : ITapDurationSettings
    {
        private const float MaxTapDuration = 0.3f;
        private const float MaxDeltaMovementForTapConsideration = 10f;
        /// <summary>
        /// 0.4 lies above the tap maximum of 0.3, which leaves a gap between the two thresholds.
        /// </summary>
        private const float MinTapDurationForLongtap = 0.4f;
        private const float LongtapPressDuration = 1.2f;

        public float GetMaxTapDuration()
        {
            return MaxTapDuration;
        }

        public float GetMaxDeltaMovementForTapConsideration()
        {
            return MaxDeltaMovementForTapConsideration;
        }

        public float GetMinTapDurationForLongtap()
        {
            return MinTapDurationForLongtap;
        }

        public float GetLongtapPressDuration()
        {
            return LongtapPressDuration;
        }
    }
}
