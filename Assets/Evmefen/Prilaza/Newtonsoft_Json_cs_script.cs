#if !NEWTONSOFT_JSON_PACKAGE // the real Newtonsoft.Json package serves these
namespace Newtonsoft.Json.ObservableSupport
{
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
    public interface INotifyPropertyChanging
    {
        event PropertyChangingEventHandler PropertyChanging;
    }
    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
    public enum NotifyCollectionChangedAction
    {
        Add = 0,
        Remove = 1,
        Replace = 2,
        Move = 3,
        Reset = 4,
    }
}
namespace Newtonsoft.Json.Converters
{
    public enum JsonDateTimeSerializationMode
    {
        Local = 0,
        Utc = 1,
        Unspecified = 2,
        RoundtripKind = 3,
    }
}
namespace Newtonsoft.Json.Converters
{
    internal interface IXmlNode
    {
        System.Xml.XmlNodeType NodeType { get; }
        string LocalName { get; }
        System.Collections.Generic.IList<Newtonsoft.Json.Converters.IXmlNode> ChildNodes { get; }
        System.Collections.Generic.IList<Newtonsoft.Json.Converters.IXmlNode> Attributes { get; }
        Newtonsoft.Json.Converters.IXmlNode ParentNode { get; }
        string Value { get; set; }
        Newtonsoft.Json.Converters.IXmlNode AppendChild(Newtonsoft.Json.Converters.IXmlNode newChild);
        string NamespaceURI { get; }
        object WrappedNode { get; }
    }
}
namespace Newtonsoft.Json.Linq {
    public enum JTokenType
    {
        None = 0,
        Object = 1,
        Array = 2,
        Constructor = 3,
        Property = 4,
        Comment = 5,
        Integer = 6,
        Float = 7,
        String = 8,
        Boolean = 9,
        Null = 10,
        Undefined = 11,
        Date = 12,
        Raw = 13,
        Bytes = 14,
        Guid = 15,
        Uri = 16,
        TimeSpan = 17,
    }
    public interface IJEnumerable<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable where T : Newtonsoft.Json.Linq.JToken
    {
        Newtonsoft.Json.Linq.IJEnumerable<Newtonsoft.Json.Linq.JToken> this[object key] { get; }
    }
}

namespace Newtonsoft.Json.Utilities
{
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);

    internal interface IWrappedDictionary : System.Collections.IDictionary, System.Collections.IEnumerable, System.Collections.ICollection
    {
        object UnderlyingDictionary { get; }
    }

    internal interface IWrappedList : System.Collections.IList, System.Collections.IEnumerable, System.Collections.ICollection
    {
        object UnderlyingList { get; }
    }

    internal interface IWrappedCollection : System.Collections.IList, System.Collections.IEnumerable, System.Collections.ICollection
    {
        object UnderlyingCollection { get; }
    }

    internal delegate T Creator<T>();
    public delegate object D1();
}

namespace Newtonsoft.Json.Serialization
{
    public interface IContractResolver
    {
        Newtonsoft.Json.Serialization.JsonContract ResolveContract(System.Type type);
    }

    public interface IValueProvider
    {
        void SetValue(object target, object value);
        object GetValue(object target);
    }

    public interface IReferenceResolver
    {
        object ResolveReference(object context, string reference);
        string GetReference(object context, object value);
        bool IsReferenced(object context, object value);
        void AddReference(object context, string reference, object value);
    }
    public delegate object ObjectConstructor<T>(params object[] args);

    internal interface IMetadataTypeAttribute
    {
        System.Type MetadataClassType { get; }
    }

}
namespace Newtonsoft.Json.Schema
{
    [System.Flags]
    public enum JsonSchemaType
    {
        None = 0,
        String = 1,
        Float = 2,
        Integer = 4,
        Boolean = 8,
        Object = 16,
        Array = 32,
        Null = 64,
        Any = 127,
    }
    public enum UndefinedSchemaIdHandling
    {
        None = 0,
        UseTypeName = 1,
        UseAssemblyQualifiedName = 2,
    }
    public delegate void ValidationEventHandler(object sender, Newtonsoft.Json.Schema.ValidationEventArgs e);
}
#endif
namespace Evmefen.Prilaza.Application.AppStart.Commands
{
    public enum LoginAppStartCommandEvents
    {
        PressedOkOnFailedPromptPopup,
    }
}
namespace Evmefen.Prilaza.Application.Weltpokal
{
    public enum ZusatzSpielStatus
    {
        AlleZusatzspielGekauft,
        NochNichtAlleSpieleGespielt,
        Moeglich,
        BereitsAlleZieleErreicht,
    }
}
namespace Evmefen.Prilaza.Application
{
    public enum SpielberichtEvents
    {
        SponsorEnded,
        IntroEnded,
        TextSpielberichtEnded,
        Ended,
    }
}
namespace Evmefen.Prilaza.Domain
{
    public enum CommunicationErrorEvent
    {
        HttpError,
    }
}
namespace Evmefen.Prilaza.Domain.Entities
{
    public interface IEntityItemWrapper
    {
        Evmefen.Shared.Entities.Items.Item Item { get; }

    }
    public interface IItemRewardWrapper
    {
        Evmefen.Prilaza.Domain.Entities.ItemFreischaltungState ItemFreischaltungState { get; set; }

    }
    public enum ClubLevelMenuState
    {
        Stufenaufstieg,
        FreigeschalteteGebaeude,
        Belohnung,
        BelohnungNothing,
    }
    public enum KategorieType
    {
        Raritaetsstufe,
        TrainingsType,
    }
    public enum GratisLootboxStatus
    {
        OnCooldown,
        IsClaimable,
    }
    public enum ItemFreischaltungState
    {
        Locked,
        ReadyToUnlock,
        Unlocked,
        None,
    }
    public enum PurchaseType
    {
        Shop,
        SpecialOffer,
    }
}

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IClublevelRepository
    {
        int Get();
        int GetFame();
        int GetCurrentRelativeFame();
        int GetNextClublevelRelativeFame();
        void SetCache(int fameComplete);
        void AddFame(int fame);
        bool IsMaxClublevel();
        int GetNextLevel();
        int GetClublevelFromFame(int fame);
        bool IsLastClublevelBelohnungCurrent();
        Evmefen.Prilaza.Domain.Entities.LootboxContentWrapper GetLastClublevelBelohnung();
        bool HasClublevelBelohnung();
    }
    public interface IBuildMenuRepository
    {
        void SetCache(System.Collections.Generic.List<string> availableBauMenuGebaeude);
        System.Collections.Generic.Dictionary<Evmefen.Prilaza.Domain.Entities.BuildMenuTabWrapper, System.Collections.Generic.List<Evmefen.Prilaza.Domain.Entities.BuildMenuEntryWrapper>> Get();
        void UnlockBuildMenuEntry(string uniqueId, System.Action<bool> callback);
        void UpdateCache(Evmefen.Shared.Entities.Gebaeude gebaeude, int instanceCount);
        bool HasUnlockedBuildMenuEntry(string uniqueId);
        int GetAmountOfBuildMenuBadges();
    }
    public interface IBaseItemInventarStackRepository<TEntity> where TEntity : Evmefen.Shared.Entities.Items.Item
    {
        System.Collections.Generic.IList<Evmefen.Shared.UIEntities.ItemInventarStack<TEntity>> GetAllItemInventarStacks();
        System.Collections.Generic.Dictionary<Evmefen.Prilaza.Domain.Entities.Kategorie, System.Collections.Generic.IList<Evmefen.Shared.UIEntities.ItemInventarStack<TEntity>>> GetKategorienWithAllItemInventarStacks();
        void Add(TEntity entity);
        void Remove(TEntity entity);
        void UseCurrent();
    }
}

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IDefensivTaktikItemRepository : Evmefen.Prilaza.Domain.Repositories.Contracts.IBaseItemInventarStackRepository<Evmefen.Shared.Entities.Items.TaktikItemBase>
    {
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.TaktikItemBase> GetDefensivTaktikItems();
    }

    public interface IFussballspielerAufstellungRepository
    {
        System.Collections.Generic.Dictionary<Evmefen.Shared.Enums.Fussballspielerposition, Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate> Get();
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.AufstellungsEntry> GetEntries();
        void Set(System.Guid fussballspielerId, Evmefen.Shared.Enums.Fussballspielerposition position, System.Action<bool> callback);
        bool IsBereitsAufgestellt(System.Guid fussballspielerId);
        System.Collections.Generic.IList<System.Guid> GetFussballspielerGuidsForMannschaftsteil(Evmefen.Shared.Enums.Mannschaftsteil mannschaftsteil);
        void SetCache(System.Collections.Generic.Dictionary<Evmefen.Shared.Enums.Fussballspielerposition, System.Guid> aufstellung);
        void Init(Evmefen.Prilaza.Domain.Repositories.Contracts.ISpielsystemRepository repro);
        bool IsTorwartInAufstellung();
        Evmefen.Prilaza.Presentation.MyTeamUi.MyTeamUiSpielerstaerkeData GetSpielerstaerkeUebersichtData(Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate candidate, Evmefen.Shared.Enums.Fussballspielerposition position, Evmefen.Prilaza.Domain.Repositories.Contracts.ITaktikSlotRepository taktikSlotRepo);
        Evmefen.Prilaza.Presentation.MyTeamUi.MyTeamUiSpielerstaerkeModel GetSpielerStaerkeModel(Evmefen.Prilaza.Domain.Repositories.Contracts.ITaktikSlotRepository taktikSlotRepo);
        System.Collections.Generic.Dictionary<Evmefen.Shared.Enums.Fussballspielerposition, System.Guid> GetCache();
        void RemovePlayerFromPositions(Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate candidate);
    }

    public interface IFussballspielerRepository
    {
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Fussballspieler> GetAll();
        Evmefen.Shared.Entities.Fussballspieler Get(System.Guid id);
        Evmefen.Shared.Entities.Fussballspieler GetStaerkste();
        void Refresh();
        void Refresh(System.Action callback);
        void SetCache(System.Collections.Generic.List<Evmefen.Shared.Entities.Fussballspieler> team);
        System.Collections.Generic.Dictionary<Evmefen.Shared.Enums.Mannschaftsteil, System.Collections.Generic.List<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate>> GetForSelection();
        bool CanStaerkeAufwerten(Evmefen.Shared.Entities.Fussballspieler fussballspieler);
        Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate StaerkeAufwerten(Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate fussballspielerCandidate);
        bool CanFaehigkeitAufwerten(Evmefen.Shared.Entities.FaehigkeitsSlot faehigkeitsSlot, bool checkIfEnoughResources);
        void FaehigkeitAufwerten(Evmefen.Shared.Entities.Fussballspieler entity, Evmefen.Prilaza.Domain.Entities.FaehigkeitsslotWrapper faehigkeitWrapper);
        void AddStatistics(Evmefen.Shared.Entities.Spielbericht spielbericht);
        Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate GetCandidate(System.Guid id);
        Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate GetCandidate(Evmefen.Shared.Entities.Fussballspieler fussballspieler);
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate> GetAllCandidates();
        void ReduceFrische(System.Guid id, int frischekosten);
        void RaiseTp(Evmefen.Shared.Entities.Fussballspieler spieler, int tp);
        void RaiseFrische(Evmefen.Shared.Entities.Fussballspieler spieler, int frische);
        void RaiseMaxFrische(Evmefen.Shared.Entities.Fussballspieler spieler, int maxFrische);
        void RaiseFaehigkeitspunkte(Evmefen.Shared.Entities.Fussballspieler spieler, long faehigkeitsId, int punkte);
        bool IsStaerkeMax(Evmefen.Shared.Entities.Fussballspieler fussballspieler);
        bool IsFaehigkeitSlotMaxLevel(Evmefen.Shared.Entities.FaehigkeitsSlot faehigkeitSlot);
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Fussballspieler> GetAllNotInTraining();
        bool HasEnoughCashForAufwertung(Evmefen.Shared.Entities.Fussballspieler fussballspieler);
        bool HasAnyFussballSpielerAufwertbar();
        int GetAmountOfAufwertbarSpieler();
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate> GetNotClamiedBirthdays();
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate> GetCandidates(System.Collections.Generic.List<System.Guid> ids);
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate> GetCandidates(System.Collections.Generic.List<Evmefen.Shared.Entities.Fussballspieler> fussballspieler);
        void ClaimBirthdays(System.Collections.Generic.List<System.Guid> spielerGuids, System.Action<System.Collections.Generic.IList<Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup.FamilyContainer>> callback);
        void RestartBirthdayTimer();
        void KarriereVerlaengern(System.Collections.Generic.List<System.Guid> spielerGuids);
        void AcceptKarriereEndeBirthdays(System.Collections.Generic.List<System.Guid> spielerGuids, System.Action<System.Collections.Generic.IList<Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup.FamilyContainer>> nachwuchsCallback);
        void GetFussballspielerKarriereEnde(System.Collections.Generic.List<System.Guid> ids, System.Action<System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate>> callback);
        void RemoveSpielerFromCache(System.Guid spielerGuid);
        void RemoveSpielerFromCache(System.Collections.Generic.List<System.Guid> spielerGuids);
        void AddFussballspieler(Evmefen.Shared.Entities.Fussballspieler fussballspieler, System.Action<Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate> addedAndAvatarBuilded);
        int GetCostForAufwertung(Evmefen.Shared.Entities.Fussballspieler fussballspieler);
    }

    public interface IEntityRepository<TEntity>
    {
        void Get(long id, System.Action<TEntity> callback);
        void GetAll(System.Action<System.Collections.Generic.IList<TEntity>> callback);
    }

    public interface IGebaeudeRepository
    {

        Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper GetGebaeudeWrapper(long gebaeudeInstanceId);

        Evmefen.Shared.Entities.Gebaeude GetGebaeude(string uniqueId);

        void SetCache(System.Collections.Generic.Dictionary<long, Evmefen.Shared.Entities.GebaeudeInstance> gebaeudeInstances);

        void GebaeudeAufwerten(long gebaeudeInstanceId, System.Action<bool> callback);

        Evmefen.Prilaza.Presentation.Features.Aufwerten.AufwertenModel GetAufwertenModel(long gebaeudeInstanceId);

        long GetGebaeudeIdByGebaeudeInstanceId(long gebaeudeInstanceId);

        string GetGebaeudeUniqueId(long gebaeudeInstanceId);

        int GetTrainingSlotCount(long gebaeudeInstanceId);

        int GetNextTrainingSlotCount(long gebaeudeInstanceId);

        string GetTrainingsGebaeudeName(long gebaeudeId);

        bool IsBuildingMaxedOut(long gebaeudeInstanceId);

        int GetInstanceCount(string uniqueId);

        void AddGebaeude(long instanceId, Evmefen.Shared.Entities.Gebaeude gebaeude);

        Evmefen.Shared.Entities.GebaeudeInstance GetGebaeudeInstance(long instanceId);

        System.Collections.Generic.Dictionary<long, Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper> GetCurrentBaustellenStates();

        void ClaimBaustelle(long gebaeudeInstanceId, System.Action<Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper> callback);

        void BaustelleFertigstellen(long gebaeudeInstanceId, System.Action callback);

        int GetSofortFertigstellenCosts(long gebaeudeInstanceId);

        bool CanSofortFertigstellen(long gebaeudeInstanceId);

        System.Collections.Generic.List<Evmefen.Shared.Entities.GebaeudeInstance> GetGebaeudeInstances();

        long GetSerieGebaeudeInstanceId(Evmefen.Shared.Enums.LootboxBedingung bedingung);

        bool IsGebaeudeRenoviert(long gebaeudeInstanceId);

        Evmefen.Prilaza.Domain.Entities.RewardItemEntity GetRewardItemEntity(long gebaeudeInstanceId);

        bool IsGebaeudeInBau(string uniqueId);

        bool IsAnyGebaeudeInBau();

        bool IsAnyGebaeudeBuildedAndNotClaimed();

        bool IsGebaeudeBuildedAndNotClaimed(string uniqueId);

        bool IsGebaeudeBuildComplete(string uniqueId);

        long FindInstanceByUniqueId(string uniqueId);

        Evmefen.Prilaza.Domain.Entities.NextGebaeudeUnlockEntity GetNextClublevelGebaeudeUnlocks(int level);

        System.Collections.Generic.List<Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper> GetLootboxGebaeudeInstances();

        System.Collections.Generic.List<Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper> GetGebaeudeInstancesByGebaeudeTyp(Evmefen.Shared.Enums.GebaeudeTyp typ);

        System.Collections.Generic.List<Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper> GetAllGebaeudeInstances();

        System.Collections.Generic.Dictionary<long, Evmefen.Prilaza.Domain.Repositories.Features.ItemGebaeudeStatesModel> GetItemGebaeudeStates();

        System.Collections.Generic.Dictionary<long, Evmefen.Prilaza.Domain.Repositories.Features.GeneralGebaeudeStatesModel> GetGeneralGebaeudeStates(Evmefen.Shared.Enums.GebaeudeTyp typ);
    }

}
namespace Evmefen.Prilaza.Domain.Repositories
{
    public enum ClublevelRepositoryEvents
    {
        ClublevelChanged,
        FameChanged,
        ClublevelupBelohnungReceived,
    }
    public enum EloRatingRepositoryEvents
    {
        RatingChanged,
    }
    public enum FreundschaftsSpieleTabelleRepositoryEvents
    {
        SeasonEnded,
    }
    public enum LigaRepositoryEvents
    {
        SpielTagGruppeChanged,
        LigaIsUpdated,
        SpieltageUpdated,
    }
    public enum ResourcesRepositoryEvents
    {
        CoinsChanged,
        PsychologieChanged,
        CashChanged,
        KraftChanged,
        TechnikChanged,
    }
    public enum ResumeEvents
    {
        OnResume,
    }
    public enum TutorialRepositoryEvent
    {
        SceneEntered,
        SceneLeft,
        PreScene,
    }
}
namespace Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled
{
    public interface IFussballspielerDisabled
    {
        bool IsDisabled(Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate fussballspielerCandidate);
        bool HasEnoughFrische(Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate fussballspielerCandidate);
    }
}
namespace Evmefen.Prilaza.Domain.Entities.Tutorials.Hints
{
    public enum InteractionTutorialHintType
    {
        SetSpielsystemInteract = 1,
        LeistungszentrumInteract = 2,
        GegnertaktikraumInteract = 3,
        TaktikraumCloseInteract = 4,
        AnpfiffInteract = 5,
        OpenShopInteract = 6,
        BuyInteract = 7,
        CloseShopInteract = 8,
        OpenTrainingsraumInteract = 9,
        SetTrainingsItemInteract = 10,
        StartTrainingInteract = 11,
    }
}
namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
    public interface ITutorial
    {
        Evmefen.Prilaza.Domain.Entities.Tutorials.Tutorial Id { get; }
        void RegisterOnFinished(System.Action finishedCallback);
        void Activate();
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.Tutorials.Hints.InteractionTutorialHint> GetInteractionTutorialHints();
        System.Collections.Generic.IList<Evmefen.Prilaza.Domain.Entities.Tutorials.Hints.ItemTutorialHint> GetItemTutorialHints();
        Evmefen.Prilaza.Domain.Entities.Tutorials.Hints.IdTutorialHint GetIngameshopKategorieTutorialHint();
        Evmefen.Prilaza.Domain.Entities.Tutorials.Hints.UniqueIdTutorialHint GetIngameshopContainerTutorialHint();
        bool IsFinished();
    }
    public enum Tutorial
    {
        SetSpielsystem = 0,
        StartMatch = 1,
        BuyForschungsdokumentTrainingsraum = 2,
        UnlockIngameShopKategorie = 3,
        BuyTrainingItem = 4,
        SetTrainingItem = 5,
        StartTraining = 6,
    }
}
namespace Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler
{
    public interface ITutorialCommandHandler
    {
        Evmefen.Shared.Entities.Tutorial.TutorialAbschnitt GetAbschnitt(Assets.Evmefen.Framework.Network.Commands.IBackendEventCommand executedCommand, Evmefen.Prilaza.Domain.Entities.Tutorials.TutorialProgressWrapper tutorialProgress);
    }
    public interface ITutorialCommandCacheHandler
    {
        void HandleCache(Assets.Evmefen.Framework.Network.Commands.IBackendEventCommand executedCommand);
    }
    public interface ITutorialCommandHandlerProvider
    {
        Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler.ITutorialCommandHandler GetTutorialCommandHandler(Evmefen.Shared.Entities.BackendEvent backendEvent);
        Evmefen.Prilaza.Domain.Entities.Tutorials.CommandHandler.ITutorialCommandCacheHandler GetTutorialCommandCacheHandler(Evmefen.Shared.Entities.BackendEvent backendEvent);
    }
}

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IGebaeudeStufenRepository
    {
        bool HasUpgradableBuilding();
        void AddUpgradableBuilding(Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper gebaeudeWrapper);
        Evmefen.Prilaza.Domain.Entities.GebaeudeWrapper GetAndClearUpgradableBuilding();
    }

    public interface IGegenspielerRepository
    {
        void SetCache(Evmefen.Shared.Entities.Gegenspieler gegenspieler);
        Evmefen.Shared.Entities.Gegenspieler GetCache();
        void GetGegenspieler(System.Action<Evmefen.Prilaza.Domain.Entities.GegenspielerWrapper> callback);
        void Refresh();
    }
}
namespace Evmefen.Prilaza.Domain.Repositories
{
    public interface IWeltpokalRanglisteRepository
    {
        void SetCache(int currentstufe);
    }
}

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IDataPackageRepository
    {
        void Get(System.Action<Evmefen.Shared.Entities.DataPackage> callback);
        Evmefen.Shared.Entities.DataPackage GetCache();
        int GetSecondsTillNewSeasonStarts();
        void Refresh(System.Action<Evmefen.Shared.Entities.DataPackage> callback);
        string GetBoostReward();
        Evmefen.Shared.Entities.Items.Item GetItem(string uniqueId);
        void SetCache(Evmefen.Shared.Entities.DataPackage dataPackage);
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.Spielsystem> GetAllSpielsystem();
        Evmefen.Shared.Entities.Items.Spezialaktion GetSpezialaktion(long id);
        Evmefen.Shared.Entities.Items.Spielsystem GetSpielsystem(long id);
        Evmefen.Shared.Entities.Items.Spielerfaehigkeit GetSpielerFaehigkeit(long faehigkeit);
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.Spezialaktion> GetAllSpezialaktion();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Lootbox> GetLootboxes();
        Evmefen.Shared.Entities.Lootbox GetLootbox(string lootboxName);
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.Forschungsdokument> GetAllForschungsdokumente();
        Evmefen.Shared.Entities.Items.Forschungsdokument GetForschungsdokument(long id);
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.TrainingsItem> GetAllTrainingItems();
        Evmefen.Shared.Entities.Items.TrainingsItem GetTrainingsItem(long id);
        Evmefen.Shared.Entities.Items.ZwischenItem GetZwischenItem(long id);
        // Fussballspieler
        int GetMinimumFussballspielerInAufstellung();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.IngameShopKategorie> GetAllIngameShopKategories();
        // Spielerstaerke
        Evmefen.Shared.Enums.Raritaetsstufe GetRaritaetsstufe(string uniqueId);
        Evmefen.Shared.Entities.Trainingskonfiguration GetTrainingskonfiguration();
        Evmefen.Shared.Entities.ClubnameKonfiguration GetClubnameKonfiguration();
        Evmefen.Shared.Entities.BitteWartenConfiguration GetBitteWartenConfiguration();
        Evmefen.Shared.Entities.ClientMetadataKonfiguration GetClientMetadataKonfiguration();
        Evmefen.Shared.Entities.FameKonfiguration GetFameKonfiguration();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.LootboxRef> GetAllLootboxRefs();
        Evmefen.Shared.Entities.Items.LootboxRef GetLootboxRef(long id);
        Evmefen.Shared.Entities.Items.LootboxRef GetLootboxRef(string uniqueId);
        int GetMaxXp(Evmefen.Shared.Enums.FussballspielerTalentStufe stufe, int spielerstaerke);
        int GetMaxTp(Evmefen.Shared.Enums.FussballspielerTalentStufe stufe, int spielerstaerke);
        Evmefen.Shared.Entities.FussballspielerAufwertungEntry GetFussballspielerAufwertungEntry(
            Evmefen.Shared.Enums.FussballspielerTalentStufe stufe, int spielerstaerke);
        // Training
        float GetTrainingBoostMultiplier();
        System.Collections.Generic.List<Evmefen.Shared.Entities.Items.TrainingsItem> GetTrainingsItems();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.Items.ZwischenItem> GetAllZwischenItems();
        // General Gebaude
        System.Collections.Generic.IList<Evmefen.Shared.Entities.TrainingsGebaeude> GetAllTrainingGebaeude();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.LootboxGebaeude> GetAllLootboxGebaeude();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.ItemGebaeude> GetAllItemGebaeude();
        System.Collections.Generic.IList<Evmefen.Shared.Entities.DekoGebaeude> GetAllDekoGebaeude();
        Evmefen.Shared.Entities.TrainingsGebaeude GetTrainingsGebaeude(long gebaeudeId);
        Evmefen.Shared.Entities.LootboxGebaeude GetLootboxGebaeude(long gebaeudeId);
        Evmefen.Shared.Entities.ItemGebaeude GetItemGebaeude(long gebaeudeId);
        Evmefen.Shared.Entities.DekoGebaeude GetDekoGebaeude(long gebaeudeId);
        Evmefen.Shared.Entities.FeatureGebaeude GetFeatureGebaeude(long gebaeudeId);
        Evmefen.Shared.Entities.Transfermarkt.TransfermarktGebaeude GetTransfermarktGebaeude();
        Evmefen.Shared.Entities.Kaderlimit.MannschaftsquartierGebaeude GetMannschaftsquartierGebaeude();
        System.Collections.Generic.List<Evmefen.Shared.Entities.Gebaeude> GetAllGebaeude();
        // Training
        Evmefen.Shared.Entities.Items.TrainingsItem GetTrainingsItemForSpielerfaehigkeit(string uniqueId);
        // Baumenu
        Evmefen.Shared.Entities.Baumenu GetBauMenu();
        Evmefen.Shared.Entities.MalusFussballspielerPositionen GetMalusFussballspielerPositionen();
        // Taktik
        System.Collections.Generic.Dictionary<Evmefen.Shared.Enums.Fussballspielerposition, int> GetSpielsystemGewichtugskorrektur();
        System.Collections.Generic.List<Evmefen.Shared.Entities.Items.TaktikItemOffensiv> GetOffensivTaktikItems();
        System.Collections.Generic.List<Evmefen.Shared.Entities.Items.TaktikItemDefensiv> GetDefensivTaktikItems();
        System.Collections.Generic.List<Evmefen.Shared.Entities.TaktikSlot> GetOffensivTaktikSlots();
        System.Collections.Generic.List<Evmefen.Shared.Entities.TaktikSlot> GetDefensivTaktikSlots();
        Evmefen.Shared.Entities.Items.Item GetOffensivTaktikItem(long id);
        Evmefen.Shared.Entities.Items.Item GetDefensivTaktikItem(long id);
        // Ligasystem
        Evmefen.Shared.Entities.Ligasystem.LigaKonfiguration GetLigaKonfiguration();
        Evmefen.Shared.Entities.Weltpokal.WeltpokalKonfiguration GetWeltpokalKonfiguration();
        Evmefen.Shared.Entities.HoverIconKonfiguration GetHoverIconKonfiguration();
        int GetClublevel(int fame);
        Evmefen.Shared.Entities.Lootbox GetLootboxByRef(string lootboxRef);
        Evmefen.Shared.Entities.Tutorial.TutorialKonfiguration GetTutorialKonfiguration();
        Evmefen.Shared.Entities.Spieleralterung.AlterungsEffektKonfiguration GetFussballSpielerAlterungsConfig(Evmefen.Shared.Enums.FussballspielerTalentStufe stufe);
        Evmefen.Shared.Entities.Spieleralterung.SpieleralterungKonfiguration GetSpielerAlterungKonfiguration();
        System.Collections.Generic.List<Evmefen.Shared.Entities.FussballspielerTalent> GetFussballspielerTalents();
        Evmefen.Shared.Entities.Transfermarkt.TransfermarktPreisKonfiguration GetTransfermarktPreisKonfiguration();
        Evmefen.Shared.Entities.SpecialOffers.SpecialOfferKonfiguration GetSpecialOfferKonfiguration();
        Evmefen.Shared.Entities.Itemliste GetItemListe(string uniqueId);
        void GetDatapackageVersion(System.Action<Evmefen.Shared.Entities.EvmefenVersion> callbackDatapackageReceived);
        Evmefen.Shared.Entities.GoldCashFormula GetGoldCashFormula();
    }
}
