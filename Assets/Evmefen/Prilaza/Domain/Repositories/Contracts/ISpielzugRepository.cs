/*
 * Contract that answers questions about a Spielbericht per SpielzugEvent or minute. It covers
 * goals per side or team, the fouler and scorer as SpielberichtFussballspieler, a team name, and a
 * per-event result delivered by callback.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpielzugRepository
    {
        /// <summary>
        /// This member takes the SpielberichtWrapper, while the others take the raw Spielbericht.
        /// </summary>
        void GetSpielzugResult(SpielzugEvent spielzugEvent, SpielberichtWrapper spielbericht, Action<Features.SpielzugFeature.SpielzugResult> callback);

        int GetToreForMinute(Spielzug seite, int minute, Spielbericht spielbericht);
        SpielberichtFussballspieler GetFouler(Spielbericht spielbericht, SpielzugEvent spielzugEvent);
        SpielberichtFussballspieler GetTorschuetze(Spielbericht spielbericht, SpielzugEvent spielzugEvent);
        string GetSpielzugTeamName(Spielzug zug, Spielbericht spielbericht);
        int GetCurrentToreForTeam(SpielzugEvent spielzugEvent, Spielbericht spielbericht, Fussballteam team);
    }
}
