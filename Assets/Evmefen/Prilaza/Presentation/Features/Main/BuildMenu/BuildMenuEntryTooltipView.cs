/*
 * Builds the tooltip for a build-menu entry from its BuildMenuEntryWrapper. Init fills the header,
 * then picks one feature builder by building type (training, item or lootbox). Each builder sets
 * the type texts and appends one instantiated feature row per allowed training, distinct item or
 * unlocked lootbox. Afterwards Init shows either the maximum-amount message or the cost, build
 * time, reward and requirement panels. ILoca and IIconSetter are fetched from IoC on each use, and
 * Hide destroys the whole tooltip.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.Main.BuildMenu
{
    public class BuildMenuEntryTooltipView : MonoBehaviour
    {
        public Image Icon;
        public GameObject Lock;
        public Text Name;
        public Text Type;
        public Text FeaturesLabel;
        public Transform FeaturesParent;
        public GameObject FeaturePrefab;

        public GameObject ValuePanel;
        public GameObject CashIcon;
        public GameObject CoinIcon;
        public Text CostsLabel;
        public Text CostsValue;
        public Text BuildTimeLabel;
        public Text BuildTimeValue;
        public Text RewardLabel;
        public Text RewardValue;
        public Text MaximumValue;
        
        public GameObject RequirementPanel;
        public Text RequirementLabel;
        public Text RequirementValue;
        
        public GameObject MaxAmountPanel;
        public Text MaxAmountLabel;
        
        /// <summary>
        /// Resolved from IoC on every access rather than cached.
        /// </summary>
        private ILoca Loca
        {
            get { return IoC.Get<ILoca>(); }
        }

        public void Init(BuildMenuEntryWrapper current)
        {
            IoC.Get<IIconSetter>().SetIcon(current.Entity, Icon);

            Name.text = Loca.Get(current.Entity.Name);

            Lock.SetActive(current.IsFirstTimeLocked);

            // The x-of-y counter appears only for limited buildings that are past their first-time
            // lock.
            var displayMaxValue = current.HasLimit && !current.IsFirstTimeLocked;
            MaximumValue.gameObject.SetActive(displayMaxValue);
            if (displayMaxValue)
            {
                var currentAmount = new XofYLocaVar(current.CountOfInstances, current.CountMaxBauLimit, false);
                MaximumValue.text = currentAmount.GetValue();
            }
            
            // A type other than these three leaves Type, FeaturesLabel and the feature list as the
            // prefab has them.
            if (current.Entity.GebaeudeTyp == GebaeudeTyp.Training)
            {
                UpdateTrainingFeatures(current);
            }
            else if (current.Entity.GebaeudeTyp == GebaeudeTyp.Item)
            {
                UpdateItemFeatures(current);
            }
            else if (current.Entity.GebaeudeTyp == GebaeudeTyp.Lootbox)
            {
                UpdateLootboxFeatures(current);
            }
            
            // When the limit exists and the entry is finally locked, the max-amount text replaces
            // the cost and requirement panels. Otherwise both are refreshed from the wrapper.
            var showMaxAmountMessage = current.HasLimit && current.IsFinalLocked;
            ValuePanel.SetActive(!showMaxAmountMessage);
            MaxAmountPanel.SetActive(showMaxAmountMessage);
            if (showMaxAmountMessage)
            {
                MaxAmountLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_HEADER_TRAININGSGEBAEUDE_MAXANZAHL_");
                RequirementPanel.SetActive(false);
            }
            else
            {
                UpdateValues(current);
                UpdateRequirements(current);
            }
        }

        /// <summary>
        /// Destroys the whole tooltip object, so the next display needs a new instance.
        /// </summary>
        public void Hide()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Parents the row with worldPositionStays false, so it follows FeaturesParent's layout
        /// instead of keeping its prefab world position. Rows are only ever added here.
        /// </summary>
        private BuildMenuEntryTooltipFeatureView AddFeature()
        {
            var feature = Instantiate(FeaturePrefab);
            feature.transform.SetParent(FeaturesParent, false);
            return feature.GetComponent<BuildMenuEntryTooltipFeatureView>();
        }

        private void UpdateTrainingFeatures(BuildMenuEntryWrapper current)
        {
            Type.text = Loca.Get("_INTERFACE_GEBAEUDE_TYP_TRAININGSGEBAEUDE_");
            FeaturesLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_");

            // Rows are added only when the entity really is a TrainingsGebaeude; otherwise only
            // the headers change.
            var gebäude = current.Entity as TrainingsGebaeude;

            if (gebäude != null)
            {
                foreach (var trainingsItemTyp in gebäude.AllowedTraining)
                {
                    var typ = trainingsItemTyp;

                    var feature = AddFeature();
                    feature.UpdateImage(typ);
                    feature.Text.text = new TrainingsItemTypToLocaVar(typ).GetValue();
                }
            }
        }

        private void UpdateItemFeatures(BuildMenuEntryWrapper current)
        {
            Type.text = Loca.Get("_INTERFACE_GEBAEUDE_TYP_ITEMGEBAEUDE_");
            FeaturesLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_ITEMGEBAEUDE_");

            // Keeps the first item of each name in input order. For example, items A, A, B yield
            // two rows, A and B.
            var uniqueItems =
                current.UnlockedItems.GroupBy(x => x.Name)
                    .Select(x => x.FirstOrDefault());

            foreach (var item in uniqueItems)
            {
                var feature = AddFeature();

                feature.UpdateImage(item);
                feature.Text.text = Loca.Get(item.Name);
            }
        }
        
        private void UpdateLootboxFeatures(BuildMenuEntryWrapper current)
        {
            Type.text = Loca.Get("_INTERFACE_GEBAEUDE_TYP_LOOTBOXGEBAEUDE_");
            FeaturesLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_LOOTBOXGEBAEUDE_");

            // One row per unlocked lootbox, with no deduplication, and every row uses the lootbox
            // sprite.
            foreach (var lootbox in current.UnlockedLootboxes)
            {
                var genericName = lootbox.Name;

                var feature = AddFeature();
                feature.UpdateLootboxImage();
                feature.Text.text = Loca.Get(genericName);
            }
        }

        private void UpdateValues(BuildMenuEntryWrapper current)
        {
            // At most one currency icon shows; a cost type that is neither Euro nor PrilazaCoins
            // shows none.
            CashIcon.SetActive(current.Costs.Type == ResourceType.Euro);
            CoinIcon.SetActive(current.Costs.Type == ResourceType.PrilazaCoins);

            CostsLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_KOSTEN_");
            CostsValue.text = current.Costs.Value.ToCashLocaVar().GetValue();

            BuildTimeLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_BAUZEIT_");
            // Bauzeit is converted to a TimeSpan, and its total seconds are formatted by the time
            // loca var.
            BuildTimeValue.text = current.Entity.Bauzeit.ToTimeSpan().TotalSeconds.ToTimeLocaVar().GetValue();

            RewardLabel.text = Loca.Get("_INTERFACE_BAUMENUE_TOOLTIP_BELOHNUNG_");
            RewardValue.text = new VorzeichenIntLocaVar(current.Reward, true).GetValue();
        }

        private void UpdateRequirements(BuildMenuEntryWrapper current)
        {
            // The panel is visible only while the club-level requirement is unmet, and then it
            // shows the required level.
            RequirementPanel.SetActive(!current.IsRequirementsMet);
            if (!current.IsRequirementsMet)
            {
                RequirementLabel.text =
                    Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_FREISCHALTUNG_VORBEDINGUNG_CLUBLEVEL_");
                RequirementValue.text = current.VorbedinungClublevel.ToIntLocaVar().GetValue();
            }
        }
    }
}
