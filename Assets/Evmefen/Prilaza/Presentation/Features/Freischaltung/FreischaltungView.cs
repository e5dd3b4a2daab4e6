/*
 * Shows the unlock or renovation dialog for one building. Init stores the wrapper and sets the
 * title, name, description and close texts. It hides the requirement, reward and unlock-button
 * sections, then shows exactly one state: a missing club level, a missing prerequisite building,
 * or the unlock button with its cost, reward points and build time. OnFreischalten publishes
 * either an unlock event that carries the wrapper or a not-enough-cash event.
 */
namespace Evmefen.Prilaza.Presentation.Features.Freischaltung
{
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Prilaza.Presentation.Loca;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Framework.Presentation;
    using Evmefen.Shared.InversionOfControl;


    using UnityEngine;
    using UnityEngine.UI;

    public class FreischaltungView : BaseView
    {
        public Text TitleLabel;

        public Text Header;

        public Text Description;

        public GameObject RequirementPanel;

        public Text RequirementLabel;

        public GameObject RequirementLevel;

        public Text RequirementLevelLabel;

        public GameObject FieldPanel;

        public Text FieldGainPointsLabel;

        public GameObject FieldTimePanel;

        public Text FieldTimeLabel;

        public GameObject FreischaltenButton;

        public Text FreischaltenButtonLabel;

        public Text FreischaltenButtonCostsLabel;

        public Text CloseButton;

        public Image GebaeudeIcon;
    
        private Prilaza.Domain.Entities.GebaeudeWrapper wrapper;

        public void Init(Prilaza.Domain.Entities.GebaeudeWrapper wrapper)
        {
            this.wrapper = wrapper;

            this.TitleLabel.text = this.Loca.Get("_INTERFACE_TITEL_GEBAEUDE_FREISCHALTUNG_RENOVIEREN_");

            this.Header.text = this.Loca.Get(wrapper.Entity.Name);
            this.Description.text = this.Loca.Get(wrapper.Entity.Description);

            this.CloseButton.text = this.Loca.Get("_INTERFACE_BUTTON_SCHLIESSEN_");

            // Everything is hidden first so that calling Init again on the same view shows only
            // the current state.
            this.RequirementPanel.SetActive(false);
            this.FieldPanel.SetActive(false);
            this.FreischaltenButton.SetActive(false);

            IoC.Get<IIconSetter>().SetIcon(this.wrapper.Entity, this.GebaeudeIcon);

            // The club level is checked before the building requirement, so when both are unmet
            // only the club-level message appears.
            if (!wrapper.IsClubLevelRequirementMet())
            {
                this.RequirementPanel.SetActive(true);
                this.RequirementLevel.SetActive(true);

                this.RequirementLabel.text = this.Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_FREISCHALTUNG_VORBEDINGUNG_CLUBLEVEL_");
                this.RequirementLevelLabel.text = wrapper.GetRequiredClubLevelForAufwertung().ToString();
            }
            else if (!wrapper.IsBuildingRequirementMet())
            {
                this.RequirementPanel.SetActive(true);
                // The level badge stays hidden here, because this message names the required
                // building and its stage.
                this.RequirementLevel.SetActive(false);

                var gebaeudeStufe = wrapper.GetRequiredGebaeudeStufeForAufwertung();
                var gebaeudeName = wrapper.GetRequiredGebaeudeNameForAufwertung();

                this.RequirementLabel.text = this.Loca.Get(
                    "_INTERFACE_CONTENT_GEBAEUDE_FREISCHALTUNG_VORBEDINGUNG_GEBAEUDE_", 
                    this.Loca.Get(gebaeudeName).ToStringLocaVar(),
                    gebaeudeStufe.Stufe.ToIntLocaVar());
            }
            else
            {
                this.FreischaltenButton.SetActive(true);
                this.FreischaltenButtonLabel.text = this.Loca.Get("_INTERFACE_BUTTON_GEBAEUDE_FREISCHALTUNG_RENOVIEREN_");
                this.FreischaltenButtonCostsLabel.text = wrapper.GetRequiredResourceForAufwertung().Value.ToString();
                // The cost turns red when cash is short, but the button stays visible;
                // OnFreischalten checks cash again when the button is pressed.
                this.FreischaltenButtonCostsLabel.color = !wrapper.HasEnoughCashForAufwertung() ? Color.red : Color.white;

                this.FieldPanel.SetActive(true);
                this.FieldGainPointsLabel.text = new VorzeichenIntLocaVar(wrapper.GetClublevelPunktReward(), true).GetValue();

                var time = wrapper.GetAufwertungBauzeit().TotalSeconds;

                // A build time of 0.001 seconds or less hides the time panel. A build time of 0
                // shows no duration, while 3600 seconds is formatted through ToTimeLocaVar.
                if (time <= 0.001f)
                {
                    this.FieldTimePanel.SetActive(false);
                }
                else
                {
                    this.FieldTimePanel.SetActive(true);
                    this.FieldTimeLabel.text = time.ToTimeLocaVar().GetValue();
                }
            }
        }

        /// <summary>
        /// Reads the wrapper stored by Init, so Init has to run first.
        /// </summary>
        public void OnFreischalten()
        {
            if (this.wrapper.HasEnoughCashForAufwertung())
            {
                IoC.Get<IEventSystem>().Notify(new FreischaltungEventPayload(FreischaltungEvents.Freischalten, this.wrapper));
            }
            else
            {
                // This payload carries no wrapper, so its Wrapper field is null.
                IoC.Get<IEventSystem>().Notify(new FreischaltungEventPayload(FreischaltungEvents.NotEnoughCash));
            }
        }
    }
}
