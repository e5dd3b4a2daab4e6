/*
 * Every operation returns void and delivers its outcome to the supplied Action as a Response
 * wrapper, so callers must continue their work inside the callback rather than after the call.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Shared.Services
{
    public interface IGebaeudeProxy
    {
        void AufwertenGebaeude(long gebaeudeInstanceId, Action<Response<bool>> callback);
        /// <summary>
        /// The other members address a building by a long instance id, but this one identifies its
        /// target by a string id.
        /// </summary>
        void FreischaltenBaumenuGebaeude(string gebaeudeId, Action<Response<bool>> callback);
        void FreischaltenVereinsgelaendeGebaeude(long gebaeudeInstanceId, Action<Response<bool>> callback);
        /// <summary>
        /// This is the only member here whose Response carries a long rather than a bool.
        /// </summary>
        void BauenGebaeude(BauenGebaeudeRequest bauenGebaeudeRequest, Action<Response<long>> callback);
        void SofortFertigstellen(SofortBeendenBaustelleRequest request, Action<Response<bool>> callback);
        void BuySektor(long id, Action<Response<bool>> callback);
        void VerschiebeGebaeude(VerschiebenGebauedeRequest request, Action<Response<bool>> callback);
        void ClaimItemFreischaltung(ClaimItemFreischaltungRequest claimFreischaltungRequest, Action<Response<bool>> callback);
    }
}
