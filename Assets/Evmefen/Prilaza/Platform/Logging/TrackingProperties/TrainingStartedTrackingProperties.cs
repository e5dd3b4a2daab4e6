/*
 * Builds the tracking properties for a training item when training starts. The given item is cast
 * to TrainingsItem. The same item fields as in the finished-training properties are reported: id,
 * default-language name, rarity, type label, freshness cost, one type-specific effect key, slot
 * totals, a count per team part and the training timer. No run duration, skip or reward data is
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class TrainingStartedTrackingProperties : BaseTrackingProperties
    {
        private Item item;
        
        public TrainingStartedTrackingProperties(Item item)
        {
            this.item = item;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var retval = new Dictionary<string, object>();

            // A direct cast, so an item that is not a TrainingsItem throws InvalidCastException
            // before any property is added.
            var trainItem = (TrainingsItem) item;
            
            retval.Add("Item Id", item.UniqueId);
            retval.Add("Item Name", IoC.Get<ILoca>().GetDefaultLanguageLoca(item.Name));
            retval.Add("Item Rarety", new ItemRarityLocaVar(trainItem.Raritaetsstufe).GetDefaultLanguageValue());

            var values = "";
            // Types outside the four handled ones throw ArgumentOutOfRangeException, here and in
            // the effect switch below.
            switch (trainItem.Typ)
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

            retval.Add("Freshness Costs", trainItem.FrischeKosten);
            

            switch (trainItem.Typ)
            {
                case TrainingsitemTyp.Standardtraining:
                    retval.Add("Training Points", trainItem.Standardeffekt);
                    break;
                case TrainingsitemTyp.Faehigkeitstraining:
                    // Only the first ability on the item is reported, by its default-language
                    // name.
                    var id = trainItem.Spielerfaehigkeit[0].GetId();
                    var ability =
                        IoC.Get<IDataPackageRepository>()
                            .GetSpielerFaehigkeit(id);
                    retval.Add("Ability", IoC.Get<ILoca>().GetDefaultLanguageLoca(ability.Name));
                    retval.Add("Ability Points", trainItem.Standardeffekt);
                    break;
                case TrainingsitemTyp.Konditionstraining:
                    retval.Add("Stamina Points", trainItem.Standardeffekt);
                    break;
                case TrainingsitemTyp.Erholung:
                    retval.Add("Freshness Points", trainItem.Standardeffekt);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            retval.Add("Player Slots", trainItem.Mannschaftsteile.Sum(m => m.Anzahl));
            retval.Add("Position Any", trainItem.BeliebigePosition);

            var mannschaftsteilArray = Enum.GetNames(typeof(Mannschaftsteil));
            // Adds one key per Mannschaftsteil name. The index is cast back to the enum, so enum
            // values must run from 0 to count-1. Parts the item does not list report 0.
            for (var i = 0; i < mannschaftsteilArray.Length; ++i)
            {
                var currentMannschaftsteil =
                    trainItem.Mannschaftsteile.SingleOrDefault(mt => (int) mt.Mannschaftsteil == i);
                retval.Add("Position " + new FussballspielerLocaProvider().GetMannschaftsteilDefaultLanguage((Mannschaftsteil)i, true),
                    currentMannschaftsteil == null ? 0 : currentMannschaftsteil.Anzahl);
            }

            // This is the item's configured duration, not a measured run time.
            retval.Add("Training Timer", trainItem.Dauer.ToTimeSpan());

            return retval;
        }
    }
}
