/*
 * Fills a tooltip with the candidate's full name and barred text when the candidate is barred, and
 * otherwise empties headline and text; FluffText is cleared in both cases.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation.ToolTip;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerTooltipConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public ToolTipText ToolTipText;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            ToolTipText.Headline = fussballspieler.Entity.ToFussballspielerFullNameLocaVar().GetValue();
            ToolTipText.FluffText = string.Empty;
            if (fussballspieler.IsGesperrt)
            {
                ToolTipText.Text =
                    IoC.Get<IFussballspielerLocaProvider>().GetGesperrtTooltip(fussballspieler.Entity.Sperrzeit);
            }
            else
            {
                // The headline set above is discarded here for candidates who are not barred.
                ToolTipText.Headline = string.Empty;
                ToolTipText.Text = string.Empty;
            }
        }
    }
}
