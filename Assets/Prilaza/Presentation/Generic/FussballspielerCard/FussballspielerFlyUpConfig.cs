/*
 * Shows a floating signed number when a player's total strength changes. The first Init only
 * records the starting TotalStaerke. Later calls compare against the stored value, colour the text
 * green for gains and red for losses, and spawn the fly-up. The view is reset on enable and on
 * disable.
 */
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using UnityEngine;

namespace Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFlyUpConfig : MonoBehaviour, IFussballspielerBuffedStaerkeConfig
    {
        public FlyUpView FlyUpView;

        private int currentStaerke = 0;
        private bool isInitialized = false;

        public void Start()
        {
            FlyUpView.Init(string.Empty);
        }

        public void OnEnable()
        {
            FlyUpView.ResetToStart();
        }

        public void OnDisable()
        {
            FlyUpView.ResetToStart();
        }

        public void Init(MyTeamUiSpielerstaerkeData data)
        {
            if (!isInitialized)
            {
                isInitialized = true;
                currentStaerke = data.TotalStaerke;
            }

            // Returning here skips the update of the stored value below, so changes made while
            // inactive add up. They show as one fly-up on the next active call; going from 50 to
            // 53 to 55 shows +5.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            int differenz = data.TotalStaerke - currentStaerke;
            if (differenz != 0)
            {
                Color textColor = Color.white;
                if (differenz > 0)
                {
                    textColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielerStaerkeGreen;
                }
                else if (differenz < 0)
                {
                    textColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielerStaerkeRed;
                }

                FlyUpView.FlyUpText.color = textColor;

                FlyUpView.Init(differenz.ToSignWithNumberLocaVar().GetValue());
                FlyUpView.SpawnFlyUpText();
            }
            currentStaerke = data.TotalStaerke;
        }
    }
}
