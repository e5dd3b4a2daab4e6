/*
 * Sends player requests to the Fussballspieler routes through the inherited SendRequest.
 * Aufsteigen sends only the player's Guid and FaehigkeitAufwerten sends a request object, and both
 * callbacks expect a bool response.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;


namespace Evmefen.Shared.Services
{
    public class FussballspielerProxy : BackendProxy, IFussballspielerProxy
    {
        public void Aufsteigen(Guid fussballspielerId, Action<Response<bool>> callback)
        {
            SendRequest("/Fussballspieler/Aufsteigen", fussballspielerId, callback);
        }
		
        public void FaehigkeitAufwerten(FaehigkeitAufwertenRequest request, Action<Response<bool>> callback)
        {
            SendRequest("/Fussballspieler/FaehigkeitAufwerten", request, callback);
        }
		
    }
}
