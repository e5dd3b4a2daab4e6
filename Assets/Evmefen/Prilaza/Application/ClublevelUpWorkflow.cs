/*
 * Runs the club-level-up sequence as a chain of events, each handler starting the next UI step.
 * The first FameUpdated scales and glows the club level. At max level the fame fade steps are
 * skipped; otherwise the fame bar fades out, resets and fades in. The main animation then runs,
 * the next buildings are shown, and the reward can be claimed as a lootbox. ClaimedDone or
 * ClubLevelFinshed refreshes fame and level and then exits. Init(UiMainController) must be used,
 * because it supplies uiMainController to the handlers and subscribes to repository events; Exit
 * unsubscribes.
 */
using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.ClaimLootbox;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Features.Main.Ui;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class ClublevelUpWorkflow :
        ControllerWorkflow<ClublevelUpController>,
        IListenerEventPayload<ClublevelupEvents>,
        IListenerEventPayload<ClaimLootboxEvents>
    {
        private UiMainController uiMainController;
        /// <summary>
        /// Starts false. BigAnimationFinished sets it false and marks this workflow busy when the
        /// reward is not current, and ClublevelRepositoryChanged sets it true and clears that busy
        /// state.
        /// </summary>
        private bool isClublevelbelohnungUptodate;
        /// <summary>
        /// The first FameUpdated starts the scale-and-glow step. Any later FameUpdated exits and
        /// notifies ClublevelUpCompleted.
        /// </summary>
        private bool firstFameUpdate = true;

        public IClublevelRepository ClublevelRepository
        {
            get { return IoC.Get<IClublevelRepository>(); }
        }

        /// <summary>
        /// Returns false for every value except ClaimedDone, so other events are reported as not
        /// handled here.
        /// </summary>
        public bool IsHandled(ClaimLootboxEvents eventPayload)
        {
            switch (eventPayload)
            {
                case ClaimLootboxEvents.ClaimedDone:
                    UpdateFame();
                    UpdateClublevel();
                    Exit();
                    return true;
            }

            return false;
        }

        public bool IsHandled(ClublevelupEvents eventPayload)
        {
            switch (eventPayload)
            {
                case ClublevelupEvents.FameUpdated:
                    if (this.firstFameUpdate)
                    {
                        this.firstFameUpdate = false;
                        this.uiMainController.ScaleAndGlowClublevel();
                    }
                    else
                    {
                        Exit();
                        EventSystem.Notify(ClublevelupEvents.ClublevelUpCompleted);
                    }

                    return true;
                case ClublevelupEvents.ClublevelScalingAndGlowCompleted:
                    if (!IoC.Get<IClublevelRepository>().IsMaxClublevel())
                    {
                        this.uiMainController.FadeOutFameInFameBalken();
                    }
                    else
                    {
                        StartMainLevelupAnimation();
                    }

                    return true;
                case ClublevelupEvents.FadeOutFameCompleted:
                    // Example: below max level the bar is set to 0 out of
                    // GetNextClublevelRelativeFame() and fades back in. FadeInFameCompleted then
                    // starts the main animation.
                    if (!ClublevelRepository.IsMaxClublevel())
                    {
                        this.uiMainController.SetFame(0, ClublevelRepository.GetNextClublevelRelativeFame());
                        this.uiMainController.FadeInFameBalken();
                    }
                    else
                    {
                        StartMainLevelupAnimation();
                    }

                    return true;
                case ClublevelupEvents.FadeInFameCompleted:
                    StartMainLevelupAnimation();
                    return true;
                case ClublevelupEvents.BigAnimationFinished:
                    Controller.SetClubLevelMenuUi(ClubLevelMenuState.FreigeschalteteGebaeude);

                    // Marks the workflow busy, keyed on this, until ClublevelRepositoryChanged
                    // sees ClublevelupBelohnungReceived. If the reward is already current, no busy
                    // state is set.
                    if (!IoC.Get<IClublevelRepository>().IsLastClublevelBelohnungCurrent())
                    {
                        this.isClublevelbelohnungUptodate = false;
                        IoC.Get<IBusyNotifier>().SetToBusy(this);
                    }

                    bool hasClublevelBelohnung = IoC.Get<IClublevelRepository>().HasClublevelBelohnung();
                    // Looks up the unlocks that follow the current club level.
                    int clubLevel = IoC.Get<IClublevelRepository>().Get();
                    NextGebaeudeUnlockEntity nextUnlockEntity =
                        IoC.Get<IGebaeudeRepository>().GetNextClublevelGebaeudeUnlocks(clubLevel);
                    Controller.ShowNextBuildings(
                        hasClublevelBelohnung,
                        nextUnlockEntity);

                    return true;
                case ClublevelupEvents.ClubLevelUpBelohnungsScreenSwitch:
                    Controller.SetClubLevelMenuUi(ClubLevelMenuState.Belohnung);
                    return true;
                case ClublevelupEvents.ClubLevelClaimLootbox:
                    Controller.SetClubLevelMenuUi(ClubLevelMenuState.BelohnungNothing);

                    LootboxContentWrapper wrapper = IoC.Get<IClublevelRepository>().GetLastClublevelBelohnung();
                    // Sets the static tracking lootbox before the content is processed and the
                    // claim workflow starts.
                    Evmefen.Prilaza.Platform.Logging.TrackingProperties.LootboxTrackingProperties.Lootbox = wrapper.Lootbox;
                    IoC.Get<ILootboxRepository>().ProcessLootboxContent(wrapper.Entity);

                    // When the claim finishes, ClaimedDone comes back through
                    // IsHandled(ClaimLootboxEvents), which ends this workflow.
                    ClaimLootboxWorkflow claimLootboxWorkflow = new ClaimLootboxWorkflow(wrapper, false);
                    claimLootboxWorkflow.Init();

                    Controller.DisableBackground();

                    return true;
                case ClublevelupEvents.ClubLevelFinshed:
                    UpdateFame();

                    UpdateClublevel();
                    Exit();
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Subscribes using the class name as the key; Exit unsubscribes with the same key.
        /// </summary>
        public void Init(UiMainController mainController)
        {
            base.Init();

            this.uiMainController = mainController;

            IoC.Get<IPublishSubscribe>()
                .Subscribe<ClublevelRepositoryEvents>(
                    this.GetClassName(),
                    this.ClublevelRepositoryChanged);
        }

        public override void Exit()
        {
            base.Exit();

            IoC.Get<IPublishSubscribe>().Unsubscribe<ClublevelRepositoryEvents>(this.GetClassName());
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            // Fills the fame bar, then initialises the controller with the current club level.
            this.uiMainController.FillUpFameComplete();

            Controller.Init(ClublevelRepository.Get());
        }

        private void ClublevelRepositoryChanged(ClublevelRepositoryEvents clublevelRepositoryEvent)
        {
            // Only the first ClublevelupBelohnungReceived after busy was set calls SetToDone,
            // because the flag flips to true and repeats skip it.
            if (clublevelRepositoryEvent == ClublevelRepositoryEvents.ClublevelupBelohnungReceived
                && !this.isClublevelbelohnungUptodate)
            {
                this.isClublevelbelohnungUptodate = true;
                IoC.Get<IBusyNotifier>().SetToDone(this);
            }
        }

        private void StartMainLevelupAnimation()
        {
            // Hides the fame bar's current level during the animation. UpdateFame shows it again.
            uiMainController.FameBalkenLevelView.HideCurrentLevel();
            Controller.StartMainLevelupAnimation();
        }

        private void UpdateFame()
        {
            this.uiMainController.FameBalkenLevelView.ShowCurrentLevel();
            // Passes the repository's relative fame, the same measure used by the fade-in reset.
            this.uiMainController.UpdateFame(ClublevelRepository.GetCurrentRelativeFame());
        }

        private void UpdateClublevel()
        {
            uiMainController.UpdateClublevel(ClublevelRepository.Get());
        }
    }
}
