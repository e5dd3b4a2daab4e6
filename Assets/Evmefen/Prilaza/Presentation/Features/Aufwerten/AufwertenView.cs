/*
 * Builds the upgrade dialog for one building from an AufwertenModel. Init fills the fixed labels,
 * then picks one content block by the building's GebaeudeTyp and instantiates the matching prefabs
 * under ContextPanel, or fills LootboxPanel for lootbox buildings. It then either shows the
 * club-level requirement and hides the upgrade button, or shows the costs through
 * UpdateCostsPanelAndAufwertenButton. The stored AufwertenModel is shared by Init,
 * UpdateCostsPanelAndAufwertenButton and OnAufwerten, and the last of these turns a button press
 * into an event-system notification.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenView : BaseView
    {
        public Text TitleLabel;
        public Text GebaeudeLevelLabel;
        public Text Header;
        public Transform ContextPanel;
        public GameObject ItemPreviewPrefab;
        public GameObject TrainingSlotPrefab;
        public GameObject DefensivTaktikSlotPrefab;
        public GameObject OffensivTaktikSlotPrefab;
        public GameObject TransfermarktUpgradePrefab;
        public LootboxInfoConfig LootboxPanel;
        public GameObject RequirementPanel;
        public Text RequirementLabel;
        public GameObject RequirementLevel;
        public Text RequirementLevelLabel;
        public AufwertenCosts CostsPanel;
        public Text CostsLabel;
        public GameObject FieldPanel;
        public Text FieldGainPointsLabel;
        public GameObject AufwertenButton;
        public Text AufwertenButtonLabel;
        public Text CloseButton;
        public FlyUpView FlyOutText;
        public Animator AufwertenShine;

        /// <summary>
        /// Set by Init and replaced by each call to UpdateCostsPanelAndAufwertenButton; OnAufwerten
        /// does nothing while it is still null, that is, before Init has run.
        /// </summary>
        public AufwertenModel AufwertenModel { get; private set; }

        public void Init(AufwertenModel model)
        {
            AufwertenModel = model;
            // The title is a localized template that receives the building's own localized name as
            // a string variable.
            TitleLabel.text = Loca.Get("_INTERFACE_TITEL_GEBAEUDE_AUFWERTEN_" ,Loca.Get(model.Wrapper.Entity.Name).ToStringLocaVar());
            CloseButton.text = Loca.Get("_INTERFACE_BUTTON_SCHLIESSEN_");
            AufwertenButtonLabel.text = Loca.Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
            // The club-level point reward is formatted through VorzeichenIntLocaVar rather than a
            // plain ToString.
            FieldGainPointsLabel.text = new VorzeichenIntLocaVar(model.Wrapper.GetClublevelPunktReward(), true).GetValue();
            GebaeudeLevelLabel.text = model.Wrapper.CurrentGebaeudeLevel.ToString();
            
            // Both containers are hidden first so that only the matching branch re-enables one; a
            // type that matches no branch, such as a Feature building with another Id, leaves both
            // hidden and Header unchanged.
            LootboxPanel.gameObject.SetActive(false);
            ContextPanel.gameObject.SetActive(false);

            if (AufwertenModel.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Item)
            {
                ContextPanel.gameObject.SetActive(true);
                Header.text = Loca.Get("_INTERFACE_CONTENT_ITEMGEBAEUDE_AUFWERTUNGSEFFEKT_");
                // Only distinct training items are listed, and each preview gets a click listener.
                foreach (var itemWrapper in model.RewardGebaeudeStufeItem.GetTrainingsitemWrappersDistinct())
                {
                    var item = CreateItem(itemWrapper.Entity);
                    // Only the TraingItem can be enlarged
                    var itemId = itemWrapper.Entity.Entity.Id;
                    item.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // The click only raises ShowItemDetails with the captured Id through the
                        // event system; the view opens nothing itself.
                        IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.ShowItemDetails, itemId));
                    });
                }
                // Tactic items get a preview but no listener, so tapping them does nothing.
                foreach (var itemWrapper in model.RewardGebaeudeStufeItem.GetTaktikitemWrappersDistinct())
                {
                    CreateItem(itemWrapper.Entity);
                }
            }
            else if (AufwertenModel.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Training)
            {
                ContextPanel.gameObject.SetActive(true);
                Header.text = Loca.Get("_INTERFACE_CONTENT_TRAININGSGEBAEUDE_AUFWERTUNGSEFFEKT_");
                // One slot prefab per TrainingsSlots, so a count of 0 adds nothing, and every slot
                // shows the model's TrainingType.
                for (var i = 0; i < model.TrainingsSlots; i++)
                {
                    var obj = Instantiate(TrainingSlotPrefab);
                    // SetParent with worldPositionStays false keeps the prefab's local layout
                    // under the panel's layout instead of its world position.
                    obj.transform.SetParent(ContextPanel, false);
                    obj.GetComponent<AufwertenTrainingsSlotView>().UpdateView(AufwertenModel.TrainingType);
                }
            }
            else if (AufwertenModel.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Lootbox)
            {
                LootboxPanel.gameObject.SetActive(true);
                Header.text = Loca.Get("_INTERFACE_CONTENT_LOOTBOXGEBAEUDE_AUFWERTUNGSEFFEKT_");
                // Lootbox buildings use their own panel rather than ContextPanel.
                LootboxPanel.Init(model.LootboxStateWrapper, model.Wrapper.CurrentGebaeudeLevel);
                    
                // Every GenericRarityColorConfig on the panel is refreshed after Init so that its
                // colors match the new state.
                foreach (var configs in LootboxPanel.GetComponents<GenericRarityColorConfig>())
                {
                    configs.UpdateView();
                }
            }
            else if (AufwertenModel.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Transfermarkt)
            {
                ContextPanel.gameObject.SetActive(true);
                // Transfermarkt reuses the item building's header key.
                Header.text = Loca.Get("_INTERFACE_CONTENT_ITEMGEBAEUDE_AUFWERTUNGSEFFEKT_");
                var containerObj = Instantiate(TransfermarktUpgradePrefab);
                containerObj.transform.SetParent(ContextPanel, false);
                containerObj.GetComponent<AufwertenRewardContainer>().Init(AufwertenModel);
            }
            else if (AufwertenModel.Wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Feature &&
                AufwertenModel.Wrapper.Entity.Id == 2)
            {
                ContextPanel.gameObject.SetActive(true);
                Header.text = Loca.Get("_INTERFACE_CONTENT_TAKTIKSCHULE_AUFWERTUNGSEFFEKT_");
                // Defensive slots are added before offensive ones, so they come first in
                // ContextPanel's child order.
                for (var i = 0; i < AufwertenModel.DefensivTaktikSlots; i++)
                {
                    var obj = Instantiate(DefensivTaktikSlotPrefab);
                    obj.transform.SetParent(ContextPanel, false);
                }
                for (var i = 0; i < AufwertenModel.OffensivTaktikSlots; i++)
                {
                    var obj = Instantiate(OffensivTaktikSlotPrefab);
                    obj.transform.SetParent(ContextPanel, false);
                }
            }

            // If the club-level requirement is unmet, the requirement level replaces the costs and
            // the upgrade button is hidden.
            if (!AufwertenModel.Wrapper.IsClubLevelRequirementMet())
            {
                CostsPanel.gameObject.SetActive(false); 
                RequirementPanel.SetActive(true);
                RequirementLevel.SetActive(true);
                RequirementLevelLabel.text = AufwertenModel.Wrapper.GetRequiredClubLevelForAufwertung().ToString();
                RequirementLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_FREISCHALTUNG_VORBEDINGUNG_CLUBLEVEL_");

                // UpdateCostsPanelAndAufwertenButton sets the button active again without checking
                // the requirement, so calling it later shows the button anyway.
                AufwertenButton.SetActive(false);
            }
            else
            {
                CostsPanel.gameObject.SetActive(true);
                RequirementPanel.SetActive(false);
                CostsLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_KOSTENINFOLEISTE_KOSTEN_");
                UpdateCostsPanelAndAufwertenButton(model);
            }
            // The shine follows CanAufwerten, which is independent of whether the requirement
            // branch ran.
            AufwertenShine.gameObject.SetActive(model.Wrapper.CanAufwerten);
        }

        public void OnAufwerten()
        {
            if (AufwertenModel == null)
                return;

            // If the costs are met, the model travels with the Aufwerten event and the Id is 0L.
            // Otherwise only the fly-out event is raised, and the view does not call
            // ShowFlyOutText directly.
            if (AufwertenModel.AufwertenCostsMet)
                IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.Aufwerten, 0L, AufwertenModel));
            else
                IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.ShowFlyOutText));
        }

        /// <summary>
        /// Can be called again with a fresh model to refresh the costs; it replaces the stored
        /// model that OnAufwerten reads.
        /// </summary>
        public void UpdateCostsPanelAndAufwertenButton(AufwertenModel model)
        {
            AufwertenModel = model;
            CostsPanel.Init(model.AufwertenCosts);

            // When the costs are unmet, the button is only tinted grey and stays clickable, so a
            // press leads OnAufwerten to the fly-out branch.
            AufwertenButton.GetComponent<Image>().color = !model.AufwertenCostsMet ? Color.grey : Color.white;
            AufwertenShine.gameObject.SetActive(model.Wrapper.CanAufwerten);

            AufwertenButton.SetActive(true);
        }

        public void ShowFlyOutText()
        {
            FlyOutText.gameObject.SetActive(true);
            // The text is set before SpawnFlyUpText so that the spawned text shows this message.
            FlyOutText.FlyUpText.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_GEBAEUDE_FLYOUT_");
            FlyOutText.SpawnFlyUpText();
        }

        /// <summary>
        /// Instantiates a preview under ContextPanel, passes entityWrapper.Item to every
        /// IItemConfig on the root object, and returns the object so the caller can attach a click
        /// handler.
        /// </summary>
        GameObject CreateItem(IEntityItemWrapper entityWrapper)
        {
            var obj = Instantiate(ItemPreviewPrefab);
            obj.transform.SetParent(ContextPanel, false);
            foreach (var itemConfig in obj.GetComponents<IItemConfig>())
            {
                itemConfig.UpdateView(entityWrapper.Item);
            }
            return obj;
        }
    }

}
