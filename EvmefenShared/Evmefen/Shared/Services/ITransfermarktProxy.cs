/*
 * Players are bought and sold by Guid. A purchase yields a KaufeFussballspielerResponse, and a
 * sale yields a Resource.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.Rest;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Shared.Services
{
    public interface ITransfermarktProxy
    {
        /// <summary>
        /// It takes no argument, and its callback receives a TransfermarktAngebote.
        /// </summary>
        void GetNewAngeboteForFree(Action<Response<TransfermarktAngebote>> callback);
        void KaufeFussballspieler(Guid id, Action<Response<KaufeFussballspielerResponse>> callback);
        void VerkaufeFussballspieler(Guid id, Action<Response<Resource>> callback);
    }
}
