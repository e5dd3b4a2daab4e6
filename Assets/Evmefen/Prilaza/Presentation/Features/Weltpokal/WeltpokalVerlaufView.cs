/*
 * History tab of the Weltpokal. AddGame creates one row per game number from GamePrefab under
 * GameParent and reuses that row when the same number comes again, so a repeat call re-initialises
 * the row instead of adding a new one. TeamName is passed into each row's Init, so it must be set
 * before AddGame. ShowNoReplay plays the fly-up text on the row whose HistoryEntryId matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Framework.Presentation.Tabs;
using Evmefen.Shared.Entities.Weltpokal;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalVerlaufView : TabItemView
    {
        public Transform GameParent;
        public GameObject GamePrefab;

        private readonly Dictionary<int, WeltpokalVerlaufGameView> games = new Dictionary<int, WeltpokalVerlaufGameView>();

        public override string AssetBundleName
        {
            get { return "assets"; }
        }

        public override string ButtonPrefabName
        {
            get { return "TabButton"; }
        }

        public override string ButtonLocaKey
        {
            get { return "_INTERFACE_WELTPOKAL_VERLAUF_BUTTON_"; }
        }

        public WeltpokalUserWrapper UserWrapper { get; set; }

        public string TeamName { get; set; }

        public void AddGame(int number, WeltpokalHistoryEntry entry)
        {
            WeltpokalVerlaufGameView game;
            if (!games.TryGetValue(number, out game))
            {
                game = Instantiate(GamePrefab, GameParent).GetComponent<WeltpokalVerlaufGameView>();
                games.Add(number, game);
            }

            game.Init(number, TeamName, entry);
        }

        public void ShowNoReplay(Guid spielberichtId)
        {
            // First throws InvalidOperationException when no row has that id.
            games.Values.First(x => x.HistoryEntryId == spielberichtId).FlyUpText.SpawnFlyUpText();
        }
    }
}
