/*
 * The Get members return the player list, a map from Fussballspielerposition to player Guid, a
 * long spielsystem and per-position long values. The Set members take request types or a clubname
 * string and report typed results. The last three members work on lists of player Guids.
 */
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Services
{
    public interface ITeamProxy
    {
        void Get(Action<Response<List<Fussballspieler>>> callback);
        /// <summary>
        /// Dictionary keys are unique, so each position maps to at most one player Guid.
        /// </summary>
        void GetAufstellung(Action<Response<Dictionary<Fussballspielerposition, Guid>>> callback);
        void GetSpielsystem(Action<Response<long>> callback);
        void GetSpezialaktionen(Action<Response<Dictionary<Fussballspielerposition, long>>> callback);
        /// <summary>
        /// It returns a long for one position, which is the same value type as each entry of the
        /// GetSpezialaktionen dictionary.
        /// </summary>
        void GetSpezialaktion(Fussballspielerposition position, Action<Response<long>> callback);
        void SetSpielsystem(ChangeSpielsystemRequest spielsystemRequest, Action<Response<SetSpielsystemResult>> callback);
        void SetTaktikItem(ChangeTaktikItemRequest changeTaktikItemRequest, Action<Response<bool>> callback);
        void SetAufstellung(ChangeFussballspielerAufstellungRequest aufstellung, Action<Response<SetAufstellungResult>> callback);
        void SetClubname(string clubname, Action<Response<SetClubnameResult>> callback);
        /// <summary>
        /// It takes a list of player Guids and returns Fussballspieler objects. KarriereVerlaengern
        /// takes the same input but reports only a bool.
        /// </summary>
        void GeburtstageAbholen(List<Guid> fussballspielerGuids, Action<Response<List<Fussballspieler>>> callback);
        void KarriereVerlaengern(List<Guid> fussballspielerGuids, Action<Response<bool>> callback);
        void GetFussballspielerKarriereEnde(List<Guid> fussballspielerGuids, Action<Response<List<Fussballspieler>>> callback);
    }
}
