/*
 * Shows how long the current league season still runs. Init stores the wrapper and fetches the
 * ILoca service; UpdateTimer, called from the controller's repeating callback, writes the
 * localised remaining time into SaisonEnde.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities.Ligasystem;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform;
using UnityEngine.Events;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaTabelleView : MonoBehaviour
    {
        public Text SaisonEnde;

        private LigaWrapper model;
        private ILoca loca;

        public void Init(LigaWrapper ligaWrapper)
        {
            if (ligaWrapper == null)
            {
				Debug.Log("Ligawrapper is null");
                return;
            }
            model = ligaWrapper;
            loca = IoC.Get<ILoca>();
        }

        public void UpdateTimer() {
            double totalSeconds = model.GetRemainingLigaTime().TotalSeconds;
            // Once the remaining time is zero or less, or SaisonEnde is unassigned, the text is
            // left as it was.
            if (totalSeconds > 0 && SaisonEnde != null) {
                SaisonEnde.text = loca.Get("_INTERFACE_CONTENT_LIGA_TABELLE_SAISON_ENDET_IN_", totalSeconds.ToTimeLocaVar());
            }
        }
    }
}
