/*
 * Contract whose connect and login calls report result enums through callbacks. Login also reports
 * decimal progress steps, and the connection check answers through a callback rather than a return
 * value.
 */
using Evmefen.Shared.Enums;
using System;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ILoginRepository
    {
        void ConnectToFacebook(Action<FacebookConnectResult> callback);
        void ConnectToSocial(Action<SocialConnectResult> callback);

        void Login(Action<ConnectResult> callback, Action<decimal> progressStepCallback);

        void HandleResume();

        void IsConnectedToSocial(Action<bool> isConnectedCallback);
    }
}
