// Stand-in only: an available rewarded video, played to its end on the frame after it was shown (the SDK calls back later, on the main thread).
using UnityEngine;

public class IronSourceVideo : MonoBehaviour
{
    public IronSourcePlacement Placement;

    public void Update()
    {
        Destroy(gameObject);
        IronSourceEvents.RaiseRewardedVideoPlayed(Placement);
    }
}
