/*
 * Fills the personal data of a player: full name, long and short position, nationality with flag,
 * talent, age, a headline colour and a card view. Every field is optional, and null references are
 * skipped, so the same component works in layouts that show only part of the data. The data is
 * then handed to three kinds of config components on the same GameObject: the whole candidate, the
 * entity, and the position alone.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Platform.Flags;
    using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
    using Evmefen.Prilaza.Presentation.Loca;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;

    public class FussballspielerPersonalDataView : MonoBehaviour
    {
        public Text Name;
        public Text PositionLang;
        public Text PositionKurz;
        public Text Nation;
        public Image NationIcon;
        public Text Talent;
        public Text Alter;
        public Image HeadlineImage;

        public FussballspielerCardView CardView;

        public void UpdateView(FussballspielerCandidate fussballspieler)
        {
            if (this.Name != null)
            {
                this.Name.text = fussballspieler.Entity.ToFussballspielerFullNameLocaVar().GetValue();
            }

            if (this.PositionLang != null)
            {
                // The long and short position names come from the same localisation provider.
                this.PositionLang.text = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPositionLongName(fussballspieler.Entity.Position);
            }

            if (this.PositionKurz != null)
            {
                this.PositionKurz.text = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(fussballspieler.Entity.Position);
            }
            
            if (this.Nation != null)
            {
                this.Nation.text = fussballspieler.Entity.Nationalitaet.ToNationalitaetLocaVar().GetValue();
            }

            if (this.NationIcon != null)
            {
                // The flag sprite is looked up by nationality from the FlagManager singleton.
                this.NationIcon.sprite = FlagManager.Instance.GetFlagIcon(fussballspieler.Entity.Nationalitaet);
            }

            if (this.Talent != null)
            {
                this.Talent.text = fussballspieler.Entity.Talent.ToTalentLocaVar().GetValue();
            }

            if (this.Alter != null)
            {
                this.Alter.text = fussballspieler.Entity.Alter.ToIntLocaVar().GetValue();
            }

            if (this.HeadlineImage != null)
            {
                // The headline is tinted with the colour of the player's position group.
                this.HeadlineImage.color = ColorProvider.Instance.GetGroupedFussballspielerPosition(fussballspieler.Entity.Position);
            }

            if (this.CardView != null)
            {
                this.CardView.Init(fussballspieler);
            }

            // GetComponents returns an empty array when no such component is attached, so these
            // loops need no null check.
            var configs = this.GetComponents<IFussballspielerCandidateConfig>();

            foreach (var config in configs)
            {
                config.Init(fussballspieler);
            }

            var fussballspielerConfigs = this.GetComponents<IFussballspielerConfig>();

            foreach (var fussballspielerConfig in fussballspielerConfigs)
            {
                fussballspielerConfig.Init(fussballspieler.Entity);
            }

            var fussballspielerPositionConfigs = this.GetComponents<IFussballspielerpositionConfig>();

            foreach (var fussballspielerConfig in fussballspielerPositionConfigs)
            {
                fussballspielerConfig.Init(fussballspieler.Entity.Position);
            }
        }
    }
}
