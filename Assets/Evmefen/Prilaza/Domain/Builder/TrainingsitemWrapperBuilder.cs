/*
 * Fills a training item wrapper with the amount held in the inventory, the trained skill, the stat
 * change per team part and the price of finishing at once. The price comes from the item's
 * duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Extensions;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class TrainingsitemWrapperBuilder
    {
        public TrainingsItem Trainingsitem { get; set; }

        public TrainingsitemWrapper Build(TrainingsitemWrapper instance)
        {
            var dataPackageRepository = IoC.Get<IDataPackageRepository>();

            instance.Entity = Trainingsitem;

            var stack = IoC.Get<IInventarRepository>().GetAllTrainingItems().FirstOrDefault(x => x.ItemId == Trainingsitem.UniqueId);
            // With no inventory stack for the item's UniqueId, the amount is 0.
            instance.Amount = stack == null ? 0 : stack.Count;

            var faehigkeitUniqueId = Trainingsitem.Spielerfaehigkeit.FirstOrDefault();
            // Only the first listed skill is used; with none, the skill stays null.
            instance.Faehigkeit = faehigkeitUniqueId == null ? null : dataPackageRepository.GetSpielerFaehigkeit(ItemHelper.GetId(faehigkeitUniqueId));

            instance.Mannschaftsteile = new Dictionary<Mannschaftsteil, int>();
            // Every team part gets an entry, even 0 when none of the item's positions maps to it.
            // Entries of +2 and -1 in the same part give 1.
            foreach (Mannschaftsteil mannschaftsteil in Enum.GetValues(typeof(Mannschaftsteil)))
            {
                instance.Mannschaftsteile[mannschaftsteil] = Trainingsitem.Mannschaftsteile.Where(x => x.Position.GetMannschaftsteil() == mannschaftsteil).Sum(x => x.PlusMinus);
            }

            instance.SofortBeendenPrice = IoC.Get<ITrainingsRepository>().GetSofortBeendenPrice(Trainingsitem.Dauer.ToTimeSpan());

            return instance;
        }
    }
}
