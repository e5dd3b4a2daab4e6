/*
 * Shows the birthday popup for one player candidate in one of five layouts, and turns the player's
 * button presses into GeburtstagEventPayload notifications on the IoC event system. The controller
 * picks the layout from the contract-extension flag and the candidate's career flags, then calls
 * one view method. Each view method first resets every container, label and click listener through
 * HideAllLabels, fills texts from localisation keys and wires fresh click handlers. The two
 * combined birthday layouts call DisplayGeburtstag first and then override parts of what it set,
 * so that call must stay at their start. The frische animation is set up by DisplayGeburtstag,
 * played from the birthday submit clicks and stopped when the view hides.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende.ExecutiveInfoBox;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup
{
    public class GeburtstagPopupController : BaseController<GeburtstagPopupView>
    {
        /// <summary>
        /// Runs the parameterless Init before anything touches view. When isVertragVerlaengern is
        /// true, the contract-extension layout wins over every career flag of the candidate.
        /// Otherwise the first matching flag decides, in this order: career already ended, then
        /// last regular year (warning with an extension offer), then last year after extensions,
        /// then a plain birthday. A candidate with both IsKarriereEnde and IsLastRegularYear set
        /// therefore sees only the career-end layout.
        /// </summary>
        public void Init(FussballspielerCandidate candidate, bool isVertragVerlaengern = false)
        {
            Init();
            if (isVertragVerlaengern)
            {
                view.ShowVertragsVerlaengerung(candidate);
                return;
            }

            if (candidate.IsKarriereEnde)
            {
                view.ShowKarriereEnde(candidate);
            }
            else if (candidate.IsLastRegularYear)
            {
                view.ShowGeburtstagAndKarriereEndeWarning(candidate);
            }
            else if (candidate.IsLastYearWithKarriereVerlaengern)
            {
                view.ShowGeburtstagAndKarriereEnde(candidate);
            }
            else
            {
                view.DisplayGeburtstag(candidate);
            }
        }

        /// <summary>
        /// Passes straight through to the popup's animation component, so the view must already be
        /// set up through Init.
        /// </summary>
        public void IncrementFrische()
        {
            view.GeburtstagPopupViewAnimation.GeburtstagIncrementFrische();
        }

        public void SetNewMaxFrische()
        {
            view.GeburtstagPopupViewAnimation.GeburtstagSetNewMaxFrische();
        }
    }

    /// <summary>
    /// Sub-view that shows the player card inside the popup. When CardView is not assigned,
    /// UpdateView does nothing and the popup still opens, just without the card.
    /// </summary>
    public class GeburtstagPopupFussballspielerView : BaseView
    {
        public FussballspielerCardView CardView;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            UpdateView(fussballspieler);
        }

        public void UpdateView(FussballspielerCandidate fussballspieler)
        {
            if (CardView != null)
            {
                CardView.Init(fussballspieler);
            }
        }
    }

    public class GeburtstagPopupView : BaseView
    {
        public GameObject FrischeBonusContainer;
        public GameObject TrainingWarningContainer;
        public GameObject CloseButtonContainer;
        public GameObject GeburtstagContainer;
        public GameObject KarriereEndeContainer;
        public GameObject VertragsverlaengerungContainer;
        public Text DialogHeadLabel;
        public Text BodyHeadLabel;
        public Text AgeLabel;
        public Text FrischeBonusLabel;
        public Text KarriereNotificationLabel;
        public Text KarriereNotificationFinalLabel;
        public Text KarriereVerlaengernTopLabel;
        public Text KarriereVerlaengernBottomLabel;
        public Text SubmitLabel;
        public Text KarriereEndeLabel;
        public Text VertragVerlaengernLabel;
        public Text VertragVerlaengernKarriereEndeLabel;
        public Text VertragVerlaengernAgeLabel;
        public Button SubmitButton;
        public Button KarriereVerlaengernSubmit;
        public GeburtstagPopupFussballspielerView FussballspielerView;
        public GeburtstagPopupViewAnimation GeburtstagPopupViewAnimation;

        /// <summary>
        /// Plain birthday layout: head texts, the new age, and the frische bonus with colours
        /// picked by its sign. The age text is a localised format string with the age as its {0}
        /// argument. The bonus label is always switched on, but its container is shown only when
        /// the bonus is non-zero. A bonus of 0 therefore stays hidden even though the label text is
        /// set.
        /// </summary>
        public void DisplayGeburtstag(FussballspielerCandidate fussballspieler)
        {
            HideAllLabels();
            string geburtstagBodyHeader = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_BIRTHDAY_BODY_HEAD_");
            string dialogHead = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_BIRTHDAY_POPUP_HEAD_");
            string ageLabel = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_BIRTHDAY_AGE_LABEL_");
            var currentBonusFrische = fussballspieler.CurrentBonusFrische;
            var age = fussballspieler.Age;
            var showLabelFrischebonus = currentBonusFrische != 0;

            DialogHeadLabel.text =  dialogHead;
            AgeLabel.text = string.Format(ageLabel, age.ToIntLocaVar().GetValue());
            SubmitLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_OK_");

            BodyHeadLabel.text = geburtstagBodyHeader;

            // The colour array is indexed as text, outline, shadow, which matches the order
            // BonusFrischeToTextColor builds it in.
            Color[] labelColors = BonusFrischeToTextColor(currentBonusFrische);
            FrischeBonusLabel.text = currentBonusFrische.ToSignWithNumberLocaVar().GetValue();
            FrischeBonusLabel.color = labelColors[0];
            FrischeBonusLabel.GetComponent<NicerOutline>().m_EffectColor = labelColors[1];
            FrischeBonusLabel.GetComponent<Shadow>().effectColor = labelColors[2];

            GeburtstagContainer.SetActive(true);
            FrischeBonusContainer.SetActive(showLabelFrischebonus);
            AgeLabel.gameObject.SetActive(true);
            FrischeBonusLabel.gameObject.SetActive(true);
            SubmitLabel.gameObject.SetActive(true);
            SubmitButton.gameObject.SetActive(true);
            BodyHeadLabel.gameObject.SetActive(true);

            // Manipulate current fitness so it will be animated correctly in animation afterwards
            if (fussballspieler.Entity.AktuelleFrische == fussballspieler.Entity.MaximaleFrische)
            {
                fussballspieler.Entity.AktuelleFrische -= currentBonusFrische;
            }
            fussballspieler.Entity.MaximaleFrische -= currentBonusFrische;


            FussballspielerView.Init(fussballspieler);
            this.GeburtstagPopupViewAnimation.Init(fussballspieler);
            // The click disables the button so that a second press cannot send a second payload.
            // It then plays the animation and sends ClaimBirthday only from the animation's
            // completion callback.
            SubmitButton.onClick.AddListener(() =>
            {
                SubmitButton.interactable = false;
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.ClaimBirthday);
                GeburtstagPopupViewAnimation.Play(() => { IoC.Get<IEventSystem>().Notify<GeburtstagEventPayload>(payload); });
            });
        }

        /// <summary>
        /// Career-end layout: it shows no age or bonus, and the submit button sends KarriereEnde
        /// right away, with no animation.
        /// </summary>
        public void ShowKarriereEnde(FussballspielerCandidate fussballspieler)
        {
            HideAllLabels();
            string dialogHeadnHead = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_KARRIERE_ENDE_FINAL_HEAD_");
            string bodyHead = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_KARRIERE_ENDE_FINAL_MESSAGE_");
            DialogHeadLabel.text = dialogHeadnHead;
            KarriereEndeLabel.text = bodyHead;
            DialogHeadLabel.gameObject.SetActive(true);
            KarriereEndeLabel.gameObject.SetActive(true);
            KarriereEndeContainer.SetActive(true);
            SubmitLabel.gameObject.SetActive(true);
            SubmitButton.gameObject.SetActive(true);
            FussballspielerView.Init(fussballspieler);

            SubmitButton.onClick.AddListener(() =>
            {
                SubmitButton.interactable = false;
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.KarriereEnde);
                IoC.Get<IEventSystem>().Notify(payload);
            });
        }

        /// <summary>
        /// Contract-extension layout. The new career end shown is the current age plus
        /// KarriereVerlaengernValue; for example, age 33 with value 2 displays 35 followed by the
        /// localised years text. Here SubmitButton acts as a back button labelled with the back
        /// text, and KarriereVerlaengernSubmit carries the cost in its bottom label.
        /// </summary>
        public void ShowVertragsVerlaengerung(FussballspielerCandidate fussballspieler)
        {
            HideAllLabels();
            string dialogHead = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_VERTRAGVERLAENGERN_HEAD_");
            string contextLabel = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_VERTRAGVERLAENGERN_CONTENT_");
            string karriereEnde = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_VERTRAGVERLAENGERN_NEUES_KARRIEREENDE_");
            string altersangabe = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_JAHRE_");
            string submitLabel = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_VERTRAGVERLAENGERN_SUBMIT_LABEL_");
            
            var value = fussballspieler.KarriereVerlaengernValue;
            var age = fussballspieler.Age + value;
            var cost = fussballspieler.KarriereVerlaengernCost;

            DialogHeadLabel.text = dialogHead;
            VertragVerlaengernLabel.text = string.Format(contextLabel, value);
            VertragVerlaengernKarriereEndeLabel.text = karriereEnde;
            VertragVerlaengernAgeLabel.text = age.ToIntLocaVar().GetValue() + " " + altersangabe;

            SubmitLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_BUTTON_BACK_");
            KarriereVerlaengernTopLabel.text = submitLabel;
            KarriereVerlaengernBottomLabel.text = cost.ToIntLocaVar().GetValue();

            VertragVerlaengernLabel.gameObject.SetActive(true);
            VertragVerlaengernKarriereEndeLabel.gameObject.SetActive(true);
            VertragVerlaengernAgeLabel.gameObject.SetActive(true);
            VertragsverlaengerungContainer.SetActive(true);
            
            KarriereVerlaengernTopLabel.gameObject.SetActive(true);
            KarriereVerlaengernBottomLabel.gameObject.SetActive(true);
            SubmitLabel.gameObject.SetActive(true);
            SubmitButton.gameObject.SetActive(true);
            KarriereVerlaengernSubmit.gameObject.SetActive(true);

            FussballspielerView.Init(fussballspieler);

            // The back button sends Close and disables itself against repeated presses.
            SubmitButton.onClick.AddListener(() =>
            {
                SubmitButton.interactable = false;
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.Close);
                IoC.Get<IEventSystem>().Notify(payload);
            });

            // The extension button stays interactable after a click and sends
            // SubmitKarriereVerlaengern each time it is pressed.
            KarriereVerlaengernSubmit.onClick.AddListener(() =>
            {
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.SubmitKarriereVerlaengern);
                IoC.Get<IEventSystem>().Notify(payload);
            });
        }

        /// <summary>
        /// Birthday plus final career year. It builds the full birthday layout first, then hides
        /// the frische bonus container and replaces the notification and extension texts. Here the
        /// cost is written without the extension value.
        /// </summary>
        public void ShowGeburtstagAndKarriereEnde(FussballspielerCandidate fussballspieler)
        {
            DisplayGeburtstag(fussballspieler);
            string lastYearLabel = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_LAST_YEAR_LABEL_");
            string verlaengernLabel = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_VERLAENGERN_LABEL_");
            var cost = fussballspieler.KarriereVerlaengernCost;
            
            KarriereNotificationLabel.text = lastYearLabel;
            KarriereVerlaengernTopLabel.text = verlaengernLabel;
            KarriereVerlaengernBottomLabel.text = cost.ToIntLocaVar().GetValue();

            FrischeBonusContainer.SetActive(false);
            KarriereNotificationLabel.gameObject.SetActive(true);
            KarriereVerlaengernTopLabel.gameObject.SetActive(true);
            KarriereVerlaengernBottomLabel.gameObject.SetActive(true);
            KarriereVerlaengernSubmit.gameObject.SetActive(true);
            SubmitLabel.gameObject.SetActive(true);
            SubmitButton.gameObject.SetActive(true);
            
            // Drops the ClaimBirthday listener that DisplayGeburtstag added, so the same button,
            // still with the animation, now sends KarriereEnde instead.
            SubmitButton.onClick.RemoveAllListeners();
            SubmitButton.onClick.AddListener(() =>
            {
                SubmitButton.interactable = false;
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.KarriereEnde);
                GeburtstagPopupViewAnimation.Play(() => { IoC.Get<IEventSystem>().Notify<GeburtstagEventPayload>(payload); });
            });
            KarriereVerlaengernSubmit.onClick.AddListener(() =>
            {
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.OpenKarriereVerlaengern);
                IoC.Get<IEventSystem>().Notify(payload);
            });
            
            // Deactivate as we just want to display player End. No Prolongation available
            KarriereVerlaengernSubmit.gameObject.SetActive(false);
        }

        /// <summary>
        /// Birthday plus last regular year. It keeps DisplayGeburtstag's ClaimBirthday submit
        /// listener and adds the extension offer. The extension value fills the top label's {0}
        /// argument, and the cost fills the bottom label. When CanKarriereVerlaengern is false, an
        /// extra final notification label is shown and the extension button is switched off inside
        /// the branch.
        /// </summary>
        public void ShowGeburtstagAndKarriereEndeWarning(FussballspielerCandidate fussballspieler)
        {
            DisplayGeburtstag(fussballspieler);
            string lastRegularYearInfo = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_LASTREGULAR_YEAR_LABEL_");
            string verlaengernLabel = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_VERLAENGERN_LABEL_");
            var cost = fussballspieler.KarriereVerlaengernCost;
            var value = fussballspieler.KarriereVerlaengernValue;
            
            KarriereNotificationLabel.text = lastRegularYearInfo;
            KarriereVerlaengernTopLabel.text = string.Format(verlaengernLabel, value);
            KarriereVerlaengernBottomLabel.text = cost.ToIntLocaVar().GetValue();
            
            KarriereNotificationLabel.gameObject.SetActive(true);
            KarriereVerlaengernTopLabel.gameObject.SetActive(true);
            KarriereVerlaengernBottomLabel.gameObject.SetActive(true);
            KarriereVerlaengernSubmit.gameObject.SetActive(true);
            if (!fussballspieler.CanKarriereVerlaengern)
            {
                string notEnoughMoneyWarning = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_NO_VERLAENGERUNG_LABEL_");
                KarriereNotificationFinalLabel.text = notEnoughMoneyWarning;
                KarriereNotificationFinalLabel.gameObject.SetActive(true);
                KarriereVerlaengernSubmit.gameObject.SetActive(false);
            }
            SubmitLabel.gameObject.SetActive(true);
            SubmitButton.gameObject.SetActive(true);
            KarriereVerlaengernSubmit.onClick.AddListener(() =>
            {
                GeburtstagEventPayload payload = new GeburtstagEventPayload(new System.Collections.Generic.List<Guid> { fussballspieler.Id }, GeburtstagEventType.OpenKarriereVerlaengern);
                IoC.Get<IEventSystem>().Notify(payload);
            });
            KarriereVerlaengernSubmit.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stops the animation before the base hide runs, so that the transition does not start
        /// while the animation is still playing.
        /// </summary>
        public override void Hide(Action onHideEnded, bool isTransitionAvailable)
        {
            this.GeburtstagPopupViewAnimation.Exit();
            base.Hide(onHideEnded, isTransitionAvailable);
        }

        /// <summary>
        /// Puts the popup back to a blank state before each layout. Removing all listeners here
        /// means that showing the popup again does not stack click handlers from an earlier layout,
        /// which would otherwise send several payloads per press. The head and body labels and the
        /// contract-extension labels are not toggled here.
        /// </summary>
        private void HideAllLabels()
        {
            GeburtstagContainer.SetActive(false);
            KarriereEndeContainer.SetActive(false);
            VertragsverlaengerungContainer.SetActive(false);
            FrischeBonusContainer.SetActive(false);
            CloseButtonContainer.SetActive(false);
            TrainingWarningContainer.SetActive(false);
            
            AgeLabel.gameObject.SetActive(false);
            FrischeBonusLabel.gameObject.SetActive(false);
            KarriereNotificationLabel.gameObject.SetActive(false);
            KarriereNotificationFinalLabel.gameObject.SetActive(false);
            KarriereVerlaengernTopLabel.gameObject.SetActive(false);
            KarriereVerlaengernBottomLabel.gameObject.SetActive(false);
            SubmitLabel.gameObject.SetActive(false);
            SubmitButton.gameObject.SetActive(false);
            KarriereVerlaengernSubmit.gameObject.SetActive(false);
            
            SubmitButton.onClick.RemoveAllListeners();
            KarriereVerlaengernSubmit.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Maps the sign of the bonus to colours from the shared ColorProvider singleton, in the
        /// order text, outline, shadow. For example, -3 gives the malus colours, 2 gives the buffed
        /// colours, and 0 falls through to the normal set.
        /// </summary>
        private Color[] BonusFrischeToTextColor(int frische)
        {
            var normal = new Color[3]
            {
                SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtNormalText,
                SingletonMonoBehaviour<ColorProvider>.Instance.GreyCard,
                SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtNormalShadow
            };

            if (frische < 0)
            {
                return new Color[3]
                {
                    SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtMalusText,
                    SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtMalusOutline,
                    SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtMalusShadow
                };
            }

            if (frische > 0)
            {
                return new Color[3]
                {
                    SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtBuffedText,
                    SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtBuffedOutline,
                    SingletonMonoBehaviour<ColorProvider>.Instance.SpielberichtBuffedShadow
                };
            }

            return normal;
        }
    }
}
