/*
 * Defines the tracking event catalogue and the ITrackingEvent contract. Each event carries a name,
 * a TrackingEvents type and an ITrackingProperties payload. The smaller enums classify player
 * gains and losses, video-ad boosts, and ad delivery start and end outcomes.
 */
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;

namespace Evmefen.Prilaza.Platform.Logging.Events
{
    /// <summary>
    /// Members take implicit values counting from 0 (ClubLevelUp is 0, MatchStarted is 1).
    /// Inserting or reordering entries therefore shifts every later number, which matters wherever
    /// these numbers are stored or compared.
    /// </summary>
    public enum TrackingEvents
    {
        ClubLevelUp,
        MatchStarted,
        LoginProcessFacebookConnected,
        LoginProcessFacebookDisconnected,
        TrainingTimeShortened,
        ShopItemPurchased,
        BuildingsystemBuildingClosed,
        BuildingsystemBuildingOpened,
        LoginProcessGameCenterConnected,
        LoginProcessGameCenterDisconnected,
        TrainingSlotStarted,
        TrainingSlotFinished,
        PlayerLevelUpgraded,
        PlayerSkillUpgraded,
        LoginProcessLoadingStarted,
        LoginProcessLoadingBar,
        LoginProcessLoadingLogin,
        LoginProcessLoadingFinished,
        PleaseWaitStarted,
        PleaseWaitFinished,
        BuildingsystemBuildingActivated,
        BuildingsystemBuildingPlaced,
        BuildingsystemBuildingBuilt,
        BuildingsystemBuildingMoved,
        BuildingsystemBuildingInstafinished,
        GoalcomboGoalCollected,
        GoalcomboGoalWasted,
        GoalcomboRewardCollected,
        AppFocusLost,
        AppFocusGot,
        FriendlyGamesTableOpened,
        FriendlyGamesTableClosed,
        StartMatchScreenOpened,
        StartMatchScreenClosed,
        LoginProcessAssetDownloadStartedFirstTime,
        LoginProcessAssetDownloadFinishedFirstTime,
        LoginProcessAssetDownloadStarted,
        LoginProcessAssetDownloadFinished,
        CoinsSpent,
        CashSpent,
        CashReceived,
        CoinsReceived,
        AppsFlyerAppStart,
        VideoAdStarted,
        VideoAdFinished,
        PurchaseSuccessEvent,
        PurchaseIAPFailedEvent,
        PurchaseBackendValidationFailedEvent,
        WorldCupFinished,
        PurchaseTryEvent,
        TutorialAdvice,
        PlayerGained,
        PlayerLost,
        SquadLimitReached,
        SpecialOfferDisplayed,
        SpecialOfferPurchase,
        LootboxOpened,
        PushAppOpened,
        PushSettingsChanged,
        GhostItem,
        FacebookConnected,
        LoginProcessSocialLoginFailed,
        BuildingUpgrade,
        CoinSource,
        DiamondSource,
        GemsSpent,
        PlayerPurchasedCoins,
        PlayerPurchasedChampionsPoints,
        PlayerSoldCoins,
        PlayerSoldChampionsPoints,
        ResourcesHardCashUsed,
        ResourcesSoftCashUsed,
        ResourcesPurchasedCoins,
        ResourcesPurchasedEuro
    }

    /// <summary>
    /// Purchased is 0, Youth is 1, Scouting is 2.
    /// </summary>
    public enum PlayerGainedType
    {
        Purchased,
        Youth,
        Scouting
    }

    public enum PlayerLostType
    {
        Sold,
        Retired
    }

    /// <summary>
    /// Four boost kinds on one line, from Training at 0 to Stamina at 3.
    /// </summary>
    public enum VideoAdBoostType
    {
        Training, Recreation, Skill, Stamina
    }

    /// <summary>
    /// Success is 0, and NoVideoAvailable and VideoStillRunning are the non-success values 1 and 2.
    /// </summary>
    public enum VideoAdDeliveryStartStatus
    {
        Success,
        NoVideoAvailable,
        VideoStillRunning
    }

    /// <summary>
    /// Success is 0 and Aborted is 1, so default(VideoAdDeliveryEndStatus) is Success.
    /// </summary>
    public enum VideoAdDeliveryEndStatus
    {
        Success,
        Aborted
    }
    
    /// <summary>
    /// Name is a string kept beside the enum Type, so the two are not bound to match;
    /// TrackingProperties supplies the key-value payload.
    /// </summary>
    public interface ITrackingEvent
    {
        string Name { get; }
        TrackingEvents Type { get; }
        ITrackingProperties TrackingProperties { get; }
    }
}
