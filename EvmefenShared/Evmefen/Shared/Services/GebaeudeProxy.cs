/*
 * Forwards building actions to the backend. Each method calls the inherited SendRequest with a
 * path under /Gebaeude/ named after the method, its single argument as the payload, and the
 * caller's callback unchanged. No method here checks or transforms its input.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities;
using Evmefen.Shared.RestEntity;


namespace Evmefen.Shared.Services 
{
    public class GebaeudeProxy : BackendProxy, IGebaeudeProxy
    {
        public void AufwertenGebaeude(long gebaeudeInstanceId, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/AufwertenGebaeude", gebaeudeInstanceId, callback);
        }
		
        /// <summary>
        /// Unlike the instance-based calls around it, this one sends a string id.
        /// </summary>
        public void FreischaltenBaumenuGebaeude(string gebaeudeId, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/FreischaltenBaumenuGebaeude", gebaeudeId, callback);
        }
		
        public void FreischaltenVereinsgelaendeGebaeude(long gebaeudeInstanceId, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/FreischaltenVereinsgelaendeGebaeude", gebaeudeInstanceId, callback);
        }



        /// <summary>
        /// This is the only call here whose response carries a long instead of a bool.
        /// </summary>
        public void BauenGebaeude(BauenGebaeudeRequest bauenGebaeudeRequest, Action<Response<long>> callback)
        {
            SendRequest("/Gebaeude/BauenGebaeude", bauenGebaeudeRequest, callback);
        }
        public void SofortFertigstellen(SofortBeendenBaustelleRequest request, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/SofortFertigstellen", request, callback);
        }
        /// <summary>
        /// Sends the raw long id with no request wrapper.
        /// </summary>
        public void BuySektor(long id, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/BuySektor", id, callback);
        }

        public void VerschiebeGebaeude(VerschiebenGebauedeRequest request, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/VerschiebeGebaeude", request, callback);
        }

        public void ClaimItemFreischaltung(ClaimItemFreischaltungRequest claimFreischaltungRequest, Action<Response<bool>> callback)
        {
            SendRequest("/Gebaeude/ClaimItemFreischaltung", claimFreischaltungRequest, callback);
        }
    }
}
