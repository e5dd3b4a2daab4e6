/*
 * Drives the training building screen by forwarding every call to the view, with no logic of its
 * own. Init builds the view from the item lists and boost, then applies the running trainings at
 * once through Refresh. The view's Init therefore has to succeed before the first UpdateView.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class TrainingsgebaeudeController : BaseController<TrainingsgebaeudeView>
    {
        /// <summary>
        /// slotCount and gebaeude go only to the Refresh call, while multiplicator and iconTyp go
        /// only to the view's Init.
        /// </summary>
        public void Init(string gebaeudeName,Dictionary<long, Trainingsablauf> runningTrainings, Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items,
            TrainingsablaufBoost boost, int multiplicator, TrainingsitemTyp iconTyp, int slotCount, GebaeudeWrapper gebaeude)
        {
            base.Init();
            view.Init(items, boost, gebaeudeName, multiplicator, iconTyp, gebaeude);
            Refresh(runningTrainings, boost, slotCount, gebaeude);
        }

        public void UpdateBoost(TrainingsablaufBoost boost)
        {
            view.UpdateBoost(boost);
        }

        public void Refresh(Dictionary<long, Trainingsablauf> runningTrainings, TrainingsablaufBoost boost, int slotCount, GebaeudeWrapper gebaeude)
        {
            view.UpdateView(runningTrainings, boost, slotCount, gebaeude);
        }

        /// <summary>
        /// Items are pushed before the picker opens, so it shows the list passed here rather than
        /// an older one.
        /// </summary>
        public void ShowItemSelect(Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items)
        {
            this.view.UpdateItems(items);
            this.view.ShowItemSelect();
        }

	    public void HideItemSelect()
	    {
		    this.view.ItemSelect.Hide();
	    }

        public void UpdateTrainingStarted(TrainingsablaufWrapper trainingsablauf, int slotId,
            Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> items)
        {
            view.UpdateSlot(trainingsablauf, slotId);
            view.UpdateItems(items);
        }

        public void OnNoBoostAvailable()
        {
            view.SpeedupView.ShowNoBoostAvailable();
        }
    }
}
