/*
 * Shows the building-wide boost: a multiplier text and, while the boost has time left, the
 * remaining time and a fill bar of the elapsed share. The video button marks the view busy and
 * raises a boost event, and ShowNoBoostAvailable spawns a fly-up message.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsgebaeudeSpeedupView : MonoBehaviour
    {
        public Image ImagePercentage;
        public Text TextRestTime;
        public GameObject BottomArea;
        public FlyUpView FlyUpText;
        public Text TextMultiplicator;

        public ILoca Loca { get { return IoC.Get<ILoca>(); } }

        public void Init(TrainingsablaufBoost boost, int multiplicator)
        {
            TextMultiplicator.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_TRAININGSGEBAEUDE_BOOST_MULTIPLICATOR_", multiplicator.ToIntLocaVar());
            UpdateBoost(boost);
        }

        /// <summary>
        /// A null boost, or one with under 0.0001 seconds left, hides the bottom area. The fill is
        /// elapsed time over total time: a 60-minute boost with 15 minutes left gives (60 - 15) /
        /// 60 = 0.75.
        /// </summary>
        public void UpdateBoost(TrainingsablaufBoost boost)
        {
            if (boost == null || boost.BoostRestdauerForClient.TotalSeconds < 0.0001f)
            {
                BottomArea.SetActive(false);
                return;
            }

            TextRestTime.text = boost.BoostRestdauerForClient.TotalSeconds.ToTimeLocaVar().GetValue();
            ImagePercentage.fillAmount = (float)((boost.Boostdauer - boost.BoostRestdauerForClient).TotalMilliseconds / boost.Boostdauer.TotalMilliseconds);
            BottomArea.SetActive(true);
        }

        public void ShowNoBoostAvailable()
        {
            FlyUpText.Init(this.Loca.Get("_INTERFACE_WERBEBOOST_KEIN_AD_VERFUEGBAR_"));
            FlyUpText.SpawnFlyUpText();
        }

        /// <summary>
        /// Sends the boost event with slot id 0. This class does not clear the busy state set here.
        /// </summary>
        public void VideoClick()
        {
            IoC.Get<IBusyNotifier>().SetToBusy(this);
            IoC.Get<IEventSystem>().Notify(new TrainingsgebaeudePayload(TrainingsgebaeudeEvent.BoostTraining, 0));
        }
    }
}
