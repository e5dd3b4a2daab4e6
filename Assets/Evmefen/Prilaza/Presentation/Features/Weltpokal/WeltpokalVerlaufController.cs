/*
 * Controls the history tab. SetupData copies the user wrapper and team name onto the view and then
 * adds one row per history entry, from the last entry to the first. ShowNoReplay only forwards the
 * report id to the view.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Application.Weltpokal;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Framework.Presentation.Tabs;
using Evmefen.Shared.Entities.Weltpokal;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalVerlaufController : TabItemController<WeltpokalVerlaufView>
    {
        public override string AssetName
        {
            get { return "WeltpokalVerlaufPrefab"; }
        }

        public override string AssetPath
        {
            get { return "Assets/AssetBundles/Features/weltpokal/" + AssetName + ".prefab"; }
        }

        public WeltpokalUserWrapper UserWrapper { get; set; }
        public string TeamName { get; set; }

        public void ShowNoReplay(Guid spielberichtId)
        {
            view.ShowNoReplay(spielberichtId);
        }

        protected override void SetupData()
        {
            base.SetupData();
            view.UserWrapper = UserWrapper;
            view.TeamName = TeamName;

            // Runs on every SetupData, reading the history entries afresh each time.
            FillGames(UserWrapper.GetHistoryEntries());
        }

        private void FillGames(List<WeltpokalHistoryEntry> entries)
        {
            // Walks backwards but passes each entry's own index. Three entries are added as 2, 1,
            // 0.
            for (var i = entries.Count - 1; i >= 0; i--)
                view.AddGame(i, entries[i]);
        }
    }
}
