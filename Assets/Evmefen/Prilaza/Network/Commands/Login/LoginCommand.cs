/*
 * Wraps LoginInfo and binds ILoginProxy.Login, with a callback that takes a LoginResponse. The
 * proxy is resolved from IoC at construction.
 */
using System;
using Evmefen.Framework.Commands;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Services;

namespace Evmefen.Prilaza.Network.Commands.Login
{
    public class LoginCommand : BackendCommand<LoginInfo, LoginResponse>
    {
        public LoginCommand(LoginInfo loginInfo, Action<LoginResponse> callback)
            : base(loginInfo, IoC.Get<ILoginProxy>().Login, callback)
        {
        }
    }
}
