using UnityEngine;
using UnityEngine.UI;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;

namespace Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg
{
    /// <summary>
    /// Shows the player card during promotion. Values change step by step as the controller's
    /// animations reach them.
    /// </summary>
    public class FussballspielerAufstiegView : BaseView
    {
        public FussballspielerPersonalDataView FussballspielerPersonalDataView;

        public Text FussballspielerStaerke;
        public Text FussballspielerFrische;
        public Text FussballspielerStatGain;
        public Text ClublevelText;
        public FussballspielerFrischeBarConfig FrischeBarConfig;
        public FussballspielerFaehigkeitConfig FussballspielerFaehigkeitConfig;

        private FussballspielerCandidate fussballspielerCandidate;
        private int missingFrischePerStep;

        public void Init(FussballspielerCandidate candidate, int clublevel)
        {
            fussballspielerCandidate = candidate;
            ClublevelText.text = clublevel.ToString();
            FrischeBarConfig.Init(fussballspielerCandidate.Entity);
            FussballspielerStaerke.text = fussballspielerCandidate.Entity.Spielerstaerke.ToString();
            FussballspielerPersonalDataView.UpdateView(candidate);
            // Half of the missing Frische, rounded up. For example, max 10 and current 3 give 3.5,
            // which rounds up to 4. Two steps give 3 + 4 + 4 = 11, which IncrementFrische clamps.
            missingFrischePerStep = Mathf.CeilToInt((fussballspielerCandidate.Entity.MaximaleFrische - fussballspielerCandidate.Entity.AktuelleFrische) / 2f);
        }

        public void GainEmptyFaehigkeitSlot()
        {
            // Spielerstaerke is raised only while the config is built, so the next level's slots
            // are shown. The +1 and -1 must stay paired.
            fussballspielerCandidate.Entity.Spielerstaerke += 1;
            FussballspielerFaehigkeitConfig.Init(fussballspielerCandidate);
            fussballspielerCandidate.Entity.Spielerstaerke -= 1;
        }

        public void IncrementSpielerStaerke()
        {
            // Only the label shows the new value. The entity is left unchanged.
            FussballspielerStaerke.text = (fussballspielerCandidate.Entity.Spielerstaerke + 1).ToString();
        }

        public void IncrementFrische()
        {
            fussballspielerCandidate.Entity.AktuelleFrische += missingFrischePerStep;
            // The upper bound is the new maximum including the promotion's Frische points.
            fussballspielerCandidate.Entity.AktuelleFrische = Mathf.Clamp(fussballspielerCandidate.Entity.AktuelleFrische, 0, fussballspielerCandidate.Entity.MaximaleFrische + fussballspielerCandidate.NextSpielerstaerkeFrischePunkte);
            FrischeBarConfig.Init(fussballspielerCandidate.Entity);
        }

        public void SetNewMaxFrische()
        {
            var value = fussballspielerCandidate.NextSpielerstaerkeFrischePunkte + fussballspielerCandidate.Entity.MaximaleFrische;
            // Shows the new maximum as both current and max, i.e. a full bar.
            FussballspielerFrische.text = new XofYLocaVar(value, value, true).GetValue();
        }

        public void SetStatGainClublevelPunkte()
        {
            FussballspielerStatGain.text = fussballspielerCandidate.NextSpielerstaerkeClublevelPunkte.ToSignWithNumberLocaVar().GetValue();
        }

        public void SetStatGainFrische()
        {
            FussballspielerStatGain.text = fussballspielerCandidate.NextSpielerstaerkeFrischePunkte.ToSignWithNumberLocaVar().GetValue();
        }
    }
}
