/*
 * Main screen view that starts a rewarded video through the IronSource wrapper resolved from IoC.
 * Its only handling of the outcome is logging.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.Main.Ui;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Platform.IronSourcePlattform;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class MainView : BaseView
    {
        public void StartRewardVideo()
        {
            Debug.LogWarning("Try start Video.");
            // The three callbacks log, in order, a finished video, a failure to show it and a
            // failure to get the reward. None of them grants anything or raises an event.
            IoC.Get<IIronSourceWrapper>().ShowRewardedVideo("DefaultRewardedVideo",
                eventData =>
                {
                    Debug.Log($"{"Video finished!"}");
                },
                eventData =>
                {
                    Debug.Log($"{"Error on showing reward video!"}");
                },
                eventData =>
                {
                    Debug.Log($"{"Error while getting Reward!"}");
                }
            );
        }
    }
}
