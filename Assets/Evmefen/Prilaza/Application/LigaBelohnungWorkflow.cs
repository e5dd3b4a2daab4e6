/*
 * Runs the league reward screen. When the controller loads, it shows the reward type, the new
 * league level, the placement from the last history entry and the minimum level; if there is no
 * history entry it exits instead. A CollectLootBoxAward event checks availability, sets the
 * tracked lootbox and claims the reward asynchronously. On valid, non-empty content it notifies
 * LigaBelohnungHasClaimed and starts a ClaimLootboxWorkflow; each failure path exits instead. The
 * workflow then stays open until that child's ClaimedDone event arrives and makes it exit.
 */
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.ClaimLootbox;
using Evmefen.Prilaza.Presentation.Features.LigaBelohnung;
using Evmefen.Prilaza.Presentation.Features.Settings;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
    public class LigaBelohnungWorkflow :
        ControllerWorkflow<LigaBelohnungController>,
        IListenerEventPayload<LigaBelohnungEvents>,
        IListenerEventPayload<ClaimLootboxEvents>
    {
        #region Repos
        /// <summary>
        /// The repositories and the configuration are resolved from IoC on every access rather than
        /// cached, so each read gets whatever instance is registered at that moment.
        /// </summary>
        public ILigaRepository LigaRepository
        {
            get { return IoC.Get<ILigaRepository>(); }
        }

        public ILigaBelohnungRepository LigaBelohnungRepository
        {
            get { return IoC.Get<ILigaBelohnungRepository>(); }
        }

        public IGebaeudeRepository GebaeudeRepository
        {
            get { return IoC.Get<IGebaeudeRepository>(); }
        }

        #endregion

        public LigaKonfiguration LigaKonfiguration
        {
            get { return IoC.Get<IDataPackageRepository>().GetLigaKonfiguration(); }
        }

        #region Event Handling Methods

        public bool IsHandled(LigaBelohnungEvents eventPayload)
        {
            switch (eventPayload)
            {
                case LigaBelohnungEvents.CollectLootBoxAward:
                    // The reward type is read once here and captured by the claim callback, so the
                    // lookup inside the callback uses this value even if the repository's value
                    // changes before the callback runs.
                    var belohnungsTyp = LigaBelohnungRepository.AvailableBelohnungsTyp;

                    // Exits without claiming when no lootbox exists for this type or no reward is
                    // pending; the event counts as consumed either way.
                    if (!LigaBelohnungRepository.IsLootboxAvailable(belohnungsTyp) ||
                        !LigaBelohnungRepository.HasBelohnung())
                    {
                        Exit();
                        return true;
                    }

                    string lootboxRef = LigaKonfiguration.BelohnungKonfiguration.GetLootboxRef(belohnungsTyp);
                    // The tracking property is set before the claim request starts and may be null
                    // if the reference matches no lootbox.
                    LootboxTrackingProperties.Lootbox =
                        IoC.Get<IDataPackageRepository>().GetLootboxByRef(lootboxRef);

                    // The callback may run later, so returning true below does not mean the claim
                    // succeeded. Null content, an undefined lootbox, or content with zero items
                    // each end in Exit without opening the claim screen.
                    LigaBelohnungRepository.ClaimLigaBelohnung(lootBoxContent =>
                    {
                        if (lootBoxContent == null)
                        {
                            Exit();
                            return;
                        }

                        var lootboxBuilder = new LootboxContentBuilder();
                        // The reference is looked up again from the captured reward type, which
                        // yields the same definition as above as long as the configuration is
                        // unchanged.
                        string lootboxRef1 = LigaKonfiguration.BelohnungKonfiguration.GetLootboxRef(belohnungsTyp);
                        var lootbox = IoC.Get<IDataPackageRepository>().GetLootboxByRef(lootboxRef1);

                        if (lootbox == null)
                        {
                            Debug.LogError("Eine Lootbox ist nicht definiert, Belohnungstyp '" + belohnungsTyp + "'");
                            Exit();
                            return;
                        }

                        lootboxBuilder.Lootbox = lootbox;

                        lootboxBuilder.LootboxContent = lootBoxContent;

                        // Empty content is checked after the builder is filled, but still before
                        // any event is sent or a child workflow is created, so a claim returning
                        // zero items just exits.
                        if (lootBoxContent.Items.Count == 0)
                        {
                            Exit();
                            return;
                        }

                        var lootboxContent = LootboxContentWrapper.CreateInstance(lootboxBuilder);

                        // Sent before the child workflow starts; this workflow's own handler
                        // returns false for LigaBelohnungHasClaimed, so the event is not consumed
                        // here.
                        IoC.Get<IEventSystem>().Notify<LigaBelohnungEvents>(LigaBelohnungEvents.LigaBelohnungHasClaimed);

                        // The child workflow is not stored; it reaches back to this workflow only
                        // through the ClaimedDone event handled below.
                        new ClaimLootboxWorkflow(lootboxContent, false).Init();
                    });
                    return true;
                case LigaBelohnungEvents.LigaBelohnungHasClaimed:
                    return false;
            }
        
            return false;
        }

        public bool IsHandled(ClaimLootboxEvents eventPayload)
        {
            switch (eventPayload)
            {
                // ClaimedDone comes from ClaimLootboxWorkflow's exit action and closes this reward
                // screen once the lootbox screen has exited.
                case ClaimLootboxEvents.ClaimedDone:
                    Exit();
                    return true;
            }
            return false;
        }
        #endregion
        #region Protected Methods
        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            // Controller.Init runs first and the reward is displayed before base.ControllerLoaded;
            // if CalcAndDisplayBelohnung exits for lack of a history entry, base.ControllerLoaded
            // still runs afterwards.
            Controller.Init();

            CalcAndDisplayBelohnung();

            base.ControllerLoaded(isFinishedCallback);
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Needs a history entry. The placement comes from that entry, the reward type and new
        /// level from the reward repository, and the minimum level from the league configuration.
        /// </summary>
        private void CalcAndDisplayBelohnung()
        {
            var lastEntry = LigaBelohnungRepository.HistoryEntry;
            if (lastEntry == null)
            {
                Exit();
                return;
            }

            var belohnungsTyp = LigaBelohnungRepository.AvailableBelohnungsTyp;
            int newLigaLevel = LigaBelohnungRepository.NewLigaLevel;
            int ligaPlatzierung = lastEntry.LigaPlatzierung;
            int minimumLigaLevel = IoC.Get<IDataPackageRepository>().GetLigaKonfiguration().MinimumLigaLevel;

            Controller.DisplayBelohnungView(belohnungsTyp, newLigaLevel, ligaPlatzierung, minimumLigaLevel);
        }
        #endregion
    }
}
