/*
 * Passes a SocialAuth to IProfileProxy.ConnectSocial, with a callback that takes a
 * SocialConnectResult. The proxy is resolved from IoC when the command is constructed.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.Login
{
    public class ConnectSocialCommand : BackendCommand<SocialAuth, SocialConnectResult>
    {
        public ConnectSocialCommand(SocialAuth auth, Action<SocialConnectResult> callback)
            : base(auth, IoC.Get<IProfileProxy>().ConnectSocial, callback)
        {
        }
    }
}
