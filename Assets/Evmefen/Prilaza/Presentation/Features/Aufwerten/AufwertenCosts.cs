/*
 * Spreads a list of cost models over the pre-placed slot rows by index. There must be at least as
 * many Slots as models, and slots beyond the model count keep whatever they showed before.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenCosts : MonoBehaviour
    {
        public List<AufwertenCostSlot> Slots;

        public void Init(List<AufwertenCostSlotModel> models)
        {
            for (var i = 0; i < models.Count; i++)
            {
                var model = models[i];
                Slots[i].Init(model);
            }
        }
    }
}
