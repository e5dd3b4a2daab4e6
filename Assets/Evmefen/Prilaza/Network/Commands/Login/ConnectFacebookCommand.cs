/*
 * Passes an access token string to IProfileProxy.ConnectFacebook, with a callback that takes a
 * FacebookConnectResult. The proxy is resolved from IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.Login
{
    public class ConnectFacebookCommand : BackendCommand<string, FacebookConnectResult>
    {
        public ConnectFacebookCommand(string accessToken, Action<FacebookConnectResult> callback)
            : base(accessToken, IoC.Get<IProfileProxy>().ConnectFacebook, callback)
        {
        }
    }
}
