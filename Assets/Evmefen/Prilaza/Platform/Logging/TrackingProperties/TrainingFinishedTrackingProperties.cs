/*
 * Builds the tracking properties for a finished training run. CreateProperties fetches the run's
 * training item through the training repository. It reports the item's id, default-language name
 * and rarity, type label, freshness cost, type-specific effect, slot counts per team part and
 * timer. It then adds the run's actual duration, skip flag and skip cost. Last comes the first
 * bonus reward item resolved from the reward, or placeholder values when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class TrainingFinishedTrackingProperties : BaseTrackingProperties
    {
        private Trainingsablauf ablauf;
        private TrainingReward reward;
        private TimeSpan duration;
        private int skipCost;
        private bool skipped;

        public TrainingFinishedTrackingProperties(TrainingReward reward, Trainingsablauf ablauf, int skipCost, TimeSpan duration, bool skipped)
        {
            this.ablauf = ablauf;
            this.reward = reward;
            this.duration = duration;
            this.skipCost = skipCost;
            this.skipped = skipped;
        }

        
        // Start
        protected override IDictionary<string, object> CreateProperties()
        {
            var retval = new Dictionary<string, object>();
            
            // The run holds only a reference to its training item, so the full item is fetched
            // here; its Entity supplies every item field below.
            var itemRet = IoC.Get<ITrainingsRepository>().GetItem(ablauf.Trainingsitem);
            var item = itemRet.Entity;
            
            retval.Add("Item Id", item.UniqueId);
            retval.Add("Item Name", IoC.Get<ILoca>().GetDefaultLanguageLoca(item.Name));
            retval.Add("Item Rarety", new ItemRarityLocaVar(item.Raritaetsstufe).GetDefaultLanguageValue());

            var values = "";
            // Any type outside the four handled ones throws, and no property set is returned.
            switch (item.Typ)
            {
                case TrainingsitemTyp.Standardtraining:
                    values = "Training";
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    values = "Skill";
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    values = "Fitness";
                    break;
                case TrainingsitemTyp.Erholung:
                    values = "Recovery";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            retval.Add("Item Type", values);

            retval.Add("Freshness Costs", item.FrischeKosten);



            // Each type adds its own effect key, so a fitness item yields Stamina Points carrying
            // its Standardeffekt value.
            switch (item.Typ)
            {
                case TrainingsitemTyp.Standardtraining:
                    retval.Add("Training Points", item.Standardeffekt);
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    // Only the first ability listed on the item is reported. Its name comes from
                    // the data package, localised to the default language.
                    var id = item.Spielerfaehigkeit[0].GetId();
                    var ability =
                        IoC.Get<IDataPackageRepository>()
                            .GetSpielerFaehigkeit(id);
                    var abilityName = IoC.Get<ILoca>().GetDefaultLanguageLoca(ability.Name);
                    retval.Add("Ability", abilityName);
                    retval.Add("Ability Points", item.Standardeffekt);
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    retval.Add("Stamina Points", item.Standardeffekt);
                    break;
                case TrainingsitemTyp.Erholung:
                    retval.Add("Freshness Points", item.Standardeffekt);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Total slots are the sum of Anzahl over all listed team parts, so parts with 2 and 3
            // give 5.
            retval.Add("Player Slots", item.Mannschaftsteile.Sum(m => m.Anzahl));
            retval.Add("Position Any", item.BeliebigePosition);

            // Adds one Position key per Mannschaftsteil name. The loop index is cast back to the
            // enum, so enum values must run from 0 to count-1. A part the item does not list
            // reports 0. SingleOrDefault throws if the item lists the same part twice.
            var mannschaftsteilArray = Enum.GetNames(typeof(Mannschaftsteil));
            for (var i = 0; i < mannschaftsteilArray.Length; ++i)
            {
                var currentMannschaftsteil = item.Mannschaftsteile.SingleOrDefault(mt => (int) mt.Mannschaftsteil == i);
                retval.Add("Position " + new FussballspielerLocaProvider().GetMannschaftsteilDefaultLanguage((Mannschaftsteil)i, true), currentMannschaftsteil == null ? 0 : currentMannschaftsteil.Anzahl);
            }

            retval.Add("Training Timer", item.Dauer.ToTimeSpan());

            // Ende 
            retval.Add("Duration", duration);
            retval.Add("Skip Timer", skipped);
            retval.Add("Skip Cost", skipCost);
            
            // Both no-content cases add the placeholder pair. When the lootbox has an entry whose
            // item is null, neither bonus key is added.
            if(reward.Content.Count > 0)
            {
                var contents =
                    TrainingsRepository.GetLootboxContentForTrainingReward(
                        reward,
                        ablauf);

                if (contents.Items.Count > 0)
                {
                    // Only the first lootbox entry is reported, even if there are several.
                    var lootboxContent = contents.Items.FirstOrDefault();
	                var contentItem = lootboxContent.Value.Item;
                    if (contentItem != null)
                    {
                        retval.Add("Bonus Reward Item Id", contentItem.UniqueId);
                        retval.Add("Bonus Reward Item Name", IoC.Get<ILoca>().GetDefaultLanguageLoca(contentItem.Name));
                    }
                }
                else
                {
                    retval.Add("Bonus Reward Item Id", "-");
                    retval.Add("Bonus Reward Item Name", "no reward");
                }
            }
            else
            {
                retval.Add("Bonus Reward Item Id", "-");
                retval.Add("Bonus Reward Item Name", "no reward");
            }

            return retval;
        }
    }
}
