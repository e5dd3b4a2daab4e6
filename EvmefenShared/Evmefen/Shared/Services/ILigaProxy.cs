/*
 * Several league calls are keyed by an int spieltag and others by request objects. Every result
 * arrives as a Response passed to the callback. Each Set member takes its own Liga-specific
 * request type.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Services
{
    public interface ILigaProxy
    {
        void GetLigaMatchplan(int spieltag, Action<Response<Matchplan>> callback);

        void GetLigaGegenspieler(int spieltag, Action<Response<Gegenspieler>> callback);

        void SetLigaAufstellung(ChangeFussballspielerLigaAufstellungRequest request, Action<Response<bool>> callback);

        void SetLigaTaktikItem(ChangeLigaTaktikItemRequest changeTaktikItemRequest, Action<Response<bool>> callback);

        void SetLigaSpielsystem(ChangeLigaSpielsystemRequest spielsystemRequest, Action<Response<SetSpielsystemResult>> callback);

        /// <summary>
        /// The callback gets a List of LigaSpieltag for the given GetLigaspieltageRequest.
        /// </summary>
        void GetLigaSpieltage(GetLigaspieltageRequest spieltagRequest, Action<Response<List<LigaSpieltag>>> callback);

        /// <summary>
        /// It uses the same int spieltag key as GetLigaMatchplan and GetLigaGegenspieler, and its
        /// callback receives a Spielbericht.
        /// </summary>
        void StartLigaGame(int spieltag, Action<Response<Spielbericht>> callback);

        void GetCurrentLiga(Action<Response<Liga>> callback);

        void GetPreviousLiga(Action<Response<Liga>> callback);

        void ClaimLigaBelohnung(Action<Response<LootboxContent>> callback);

        /// <summary>
        /// This is the only member here that takes a Guid, and its callback gets a LigaUpdate.
        /// </summary>
        void GetLigaUpdate(Guid usersCurrentLiga, Action<Response<LigaUpdate>> callback);
    }
}
