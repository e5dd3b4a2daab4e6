/*
 * Takes a category id as an int and binds IIngameShopProxy.BuyKategorie, with a bool callback. The
 * proxy is resolved at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.IngameShop
{
    public class BuyKategorieCommand : BackendCommand<int, bool>
    {
        public BuyKategorieCommand(int kategorieId, Action<bool> callback)
            : base(kategorieId, IoC.Get<IIngameShopProxy>().BuyKategorie, callback)
        {
        }
    }
}
