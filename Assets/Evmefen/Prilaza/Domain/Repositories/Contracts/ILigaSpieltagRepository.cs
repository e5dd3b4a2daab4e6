/*
 * Contract over a matchplan cache keyed by int spieltag. Every member takes that spieltag first,
 * and every change or action reports through a callback. Changes to the system, lineup and tactic
 * slots report a bool, while the opponent lookup and match start report a Gegenspieler or a
 * Spielbericht.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ILigaSpieltagRepository
    {
        void SetCache(Dictionary<int, Matchplan> ligaMatchplan);
        LigaSpieltagWrapper Get(int spieltag);
        void SetSpielsystem(int spieltag, long spielsystemId, Action<bool> callback);
        void SetAufstellung(int spieltag, Fussballspielerposition position, Guid fussballspielerId, Action<bool> callback);
        void SetOffensivTaktik(int spieltag, int slotId, long taktikItemId, Action<bool> callback);
        void SetDefensivTaktik(int spieltag, int slotId, long taktikItemId, Action<bool> callback);
        void GetEnemyAufstellung(int spieltag, Action<Gegenspieler> callback);
        void StartMatch(int spieltag, Action<Spielbericht> callback);
    }
}
