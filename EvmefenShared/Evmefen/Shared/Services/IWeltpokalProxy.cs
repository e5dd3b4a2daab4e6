/*
 * Setting the lineup, taktik item and spielsystem reuses the request types of ITeamProxy, whereas
 * ILigaProxy declares its own Liga-specific ones. Results come back as Responses through
 * callbacks.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Entities.Weltpokal.Matchmaking;
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using System;

namespace Evmefen.Shared.Services
{
    public interface IWeltpokalProxy
    {
        void GetWeltpokalGegenspieler(Action<Response<WeltpokalGegenspieler>> callback);
        /// <summary>
        /// Unlike StartLigaGame it takes no spieltag, yet it yields the same Spielbericht type.
        /// </summary>
        void StartWeltpokalSpiel(Action<Response<Spielbericht>> callback);
        /// <summary>
        /// It returns the same WeltpokalGegenspieler type as GetWeltpokalGegenspieler and
        /// WeltpokalSaisonAbschliessen.
        /// </summary>
        void BuyZusatzSpiel(Action<Response<WeltpokalGegenspieler>> callback);
        void GetWeltpokalRangliste(Action<Response<WeltpokalRangliste>> callback);
        void ClaimWeltpokalZielBelohnung(ClaimWeltpokalZielRequest request, Action<Response<WeltpokalZielBelohnung>> callback);
        void WeltpokalSaisonAbschliessen(Action<Response<WeltpokalGegenspieler>> callback);
        void GetWeltpokalMatchplan(Action<Response<Matchplan>> callback);
        /// <summary>
        /// Its SetAufstellungResult matches ITeamProxy.SetAufstellung, while
        /// ILigaProxy.SetLigaAufstellung reports only a bool.
        /// </summary>
        void SetWeltpokalAufstellung(ChangeFussballspielerAufstellungRequest request, Action<Response<SetAufstellungResult>> callback);
        void SetWeltpokalTaktikItem(ChangeTaktikItemRequest changeTaktikItemRequest, Action<Response<bool>> callback);
        void SetWeltpokalSpielsystem(ChangeSpielsystemRequest request, Action<Response<SetSpielsystemResult>> callback);
    }
}
