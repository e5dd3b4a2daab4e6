/*
 * Declares Init, stores conversion data as a string, and exposes status, campaign, media source
 * and Facebook ad fields. It also sends purchase, level-up, tutorial-completion and registration
 * events.
 */
namespace Evmefen.Prilaza.Platform.Logging
{
    public interface IAppsFlyer
    {
        void Init();
        void SetConversionData(string conversionData);
        string GetStatus();
        string GetCampaign();
        string GetMediaSource();
        bool GetIsFacebook();
        string GetFbAd();
        string GetFbAdset();

        void SendPurchaseEvent(decimal eurPrice);
        void TrackLevelUp(int newLevel);
        
        void TrackTutorialCompletion();
        void TrackRegisterComplete();
    }
}
