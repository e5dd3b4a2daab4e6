using Evmefen.Framework.Commands;
using Evmefen.Shared.Entities;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.Repositories.Contracts;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Network.Commands.Lootbox
{
    public class ClaimLootboxCommand : BackendCommand<long, LootboxContent>
    {
        public override BackendEvent BackendEvent { get { return BackendEvent.ClaimLootbox; } }
    }
}
