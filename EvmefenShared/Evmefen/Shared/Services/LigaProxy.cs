/*
 * Forwards league requests to the backend: each method calls the inherited SendRequest with a path
 * under /Liga/ named after itself, its argument as the payload and the caller's callback. Reads
 * keyed by matchday pass the spieltag int, the setters pass request objects, and calls without an
 * argument send string.Empty. GetLigaUpdate is the only one that sends a Guid.
 */
using System;
using Evmefen.Shared.Rest;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using Evmefen.Shared.Entities.Ligasystem;


namespace Evmefen.Shared.Services 
{
    
    public class LigaProxy : BackendProxy, ILigaProxy
    {
        /// <summary>
        /// The matchday number itself is the whole payload; the same holds for GetLigaGegenspieler
        /// and StartLigaGame.
        /// </summary>
        public void GetLigaMatchplan(int spieltag, Action<Response<Matchplan>> callback)
        {
            SendRequest("/Liga/GetLigaMatchplan", spieltag, callback);
        }

        public void GetLigaGegenspieler(int spieltag, Action<Response<Gegenspieler>> callback)
        {
            SendRequest("/Liga/GetLigaGegenspieler", spieltag, callback);
        }
		
        public void SetLigaAufstellung(ChangeFussballspielerLigaAufstellungRequest request, Action<Response<bool>> callback)
        {
            SendRequest("/Liga/SetLigaAufstellung", request, callback);
        }
		
        public void SetLigaTaktikItem(ChangeLigaTaktikItemRequest changeTaktikItemRequest, Action<Response<bool>> callback)
        {
            SendRequest("/Liga/SetLigaTaktikItem", changeTaktikItemRequest, callback);
        }
		
        /// <summary>
        /// Unlike the other setters, this one's response is a SetSpielsystemResult instead of a
        /// bool.
        /// </summary>
        public void SetLigaSpielsystem(ChangeLigaSpielsystemRequest spielsystemRequest, Action<Response<SetSpielsystemResult>> callback)
        {
            SendRequest("/Liga/SetLigaSpielsystem", spielsystemRequest, callback);
        }

        /// <summary>
        /// Takes a request object where the other matchday reads take a plain int, and returns a
        /// list of LigaSpieltag.
        /// </summary>
        public void GetLigaSpieltage(GetLigaspieltageRequest spieltagRequest, Action<Response<List<LigaSpieltag>>> callback)
        {
            SendRequest("/Liga/GetLigaSpieltage", spieltagRequest, callback);
        }

        public void StartLigaGame(int spieltag, Action<Response<Spielbericht>> callback)
        {
            SendRequest("/Liga/StartLigaGame", spieltag, callback);
        }

        public void GetCurrentLiga(Action<Response<Liga>> callback)
        {
            SendRequest("/Liga/GetCurrentLiga", string.Empty, callback);
        }

        public void GetPreviousLiga(Action<Response<Liga>> callback)
        {
            SendRequest("/Liga/GetPreviousLiga", string.Empty, callback);
        }

        /// <summary>
        /// Sends string.Empty, and the response is typed as LootboxContent.
        /// </summary>
        public void ClaimLigaBelohnung(Action<Response<LootboxContent>> callback)
        {
            SendRequest("/Liga/ClaimLigaBelohnung", string.Empty, callback);
        }

        public void GetLigaUpdate(System.Guid usersCurrentLiga, Action<Response<LigaUpdate>> callback)
        {
            SendRequest("/Liga/GetLigaUpdate", usersCurrentLiga, callback);
        }
    }
}
