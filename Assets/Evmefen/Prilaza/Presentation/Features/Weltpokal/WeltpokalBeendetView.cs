/*
 * Fills and animates the season-end screen for the Weltpokal. Init reads the outcome type from
 * UserWrapper, writes the old and new stage labels, the info text and the button caption, and then
 * fires one Animator trigger per outcome. The button publishes a
 * SaisonAbschliessenPressedBeendetWorkflow event. UserWrapper must be assigned before Init,
 * because Init reads it straight away.
 */
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalBeendetView : TabView
    {
        public Animator WeltpokalBeendetAnimatic;
        public Text OldWeltpokalStufe;
        public Text NewWeltpokalStufe;
        public Text AbstiegsWeltpokalStufe;
        public Text AbstiegsWeltpokalStufeFallDown;
        public Button SeasionBeendetButton;
        public Text SpielStartenButtonText;
        public Text InfoText;

        /// <summary>
        /// Must be set before Init runs. Init dereferences it with no null check.
        /// </summary>
        public WeltpokalUserWrapper UserWrapper { get; set; }

        public override void Init()
        {
            base.Init();
            SeasionBeendetButton.onClick.AddListener(SpielstartenButtonCallback);
            // An outcome outside these three cases leaves every label and the Animator untouched.
            switch (UserWrapper.GetSeasionBeendetType())
            {
                case WeltpokalBeendetTyp.Aufstieg:
                    OldWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
                    // A promotion shows the current display stage and the next one, so stage 3
                    // reads 3 and then 4.
                    NewWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay() + 1).GetValue();
                    InfoText.text = Loca.Get("_WELTPOKAL_SAISON_BEENDET_AUFSTIEG_");
                    SpielStartenButtonText.text = Loca.Get("_INTERFACE_BUTTON_WELTPOKAL_SAISON_ABSCHLIESSEN_");
                    WeltpokalBeendetAnimatic.SetTrigger("Aufstieg");
                    break;
                case WeltpokalBeendetTyp.Klassenerhalt:
                    OldWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
                    // Staying in the class shows the same stage value in both labels.
                    NewWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
                    InfoText.text = Loca.Get("_WELTPOKAL_SAISON_BEENDET_KLASSENERHALT_");
                    SpielStartenButtonText.text = Loca.Get("_INTERFACE_BUTTON_WELTPOKAL_SAISON_ABSCHLIESSEN_");
                    WeltpokalBeendetAnimatic.SetTrigger("Erhalt");
                    break;
                case WeltpokalBeendetTyp.Abstieg:
                    OldWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
                    NewWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
                    InfoText.text = Loca.Get("_WELTPOKAL_SAISON_BEENDET_ABSTIEG_");
                    // Only the relegation branch writes the two extra labels. A display stage of 3
                    // gives 2 and 3 here, while the old and new labels both stay at 3.
                    AbstiegsWeltpokalStufe.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay() - 1).GetValue();
                    AbstiegsWeltpokalStufeFallDown.text = new IntLocaVar(UserWrapper.GetCurrentStufeToDisplay()).GetValue();
                    SpielStartenButtonText.text = Loca.Get("_INTERFACE_BUTTON_WELTPOKAL_SAISON_ABSCHLIESSEN_");
                    // The trigger names must match parameters defined on the Animator controller.
                    WeltpokalBeendetAnimatic.SetTrigger("Abstieg");
                    break;
            }
        }

        private void SpielstartenButtonCallback()
        {
            // The click only publishes the event. The view changes no state of its own.
            EventSystem.Notify(new WeltpokalEventPayload(WeltpokalEvents.SaisonAbschliessenPressedBeendetWorkflow));
        }
    }
}
