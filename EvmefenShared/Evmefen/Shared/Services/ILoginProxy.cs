/*
 * The three login entry points differ in input and result: an AdminLogin yields a bool, a device
 * id string yields a LoginContext, and a LoginInfo yields a LoginResponse.
 */
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using Evmefen.Shared.UIEntities;
using System;

namespace Evmefen.Shared.Services
{
    public interface ILoginProxy
    {
        void LoginAdministrator(AdminLogin loginData, Action<Response<bool>> callback);
        void LoginDeviceId(string deviceId, Action<Response<LoginContext>> callback);
        void Login(LoginInfo loginInfo, Action<Response<LoginResponse>> callback);
    }
}
