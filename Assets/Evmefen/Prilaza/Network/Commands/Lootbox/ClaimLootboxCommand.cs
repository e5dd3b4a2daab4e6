/*
 * Wraps the lootbox proxy's Claim call as a backend command that sends a building instance id and
 * passes the returned LootboxContent to the callback.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.Services;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Network.Commands.Lootbox
{
    public class ClaimLootboxCommand : BackendCommand<long, LootboxContent>
    {
        /// <summary>
        /// The proxy is resolved from IoC when this constructor runs.
        /// </summary>
        public ClaimLootboxCommand(long gebaeudeInstanceId, Action<LootboxContent> callback)
            : base(gebaeudeInstanceId, IoC.Get<ILootboxProxy>().Claim, callback)
        {
        }

        public override BackendEvent BackendEvent { get { return BackendEvent.ClaimLootbox; } }
    }
}
