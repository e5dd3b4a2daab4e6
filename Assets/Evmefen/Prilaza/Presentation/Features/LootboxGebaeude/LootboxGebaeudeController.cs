/*
 * Controls the lootbox building screen: Init sets up the view with the ball-move helper, forces a
 * full rebuild and shows it, UpdateView refreshes titles, slots, tooltip and timer, and the other
 * calls forward level changes and the claim state machine.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.TorserieLootbox;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.LootboxGebaeude
{
	public class LootboxGebaeudeController : BaseController<LootboxGebaeudeView>
	{
		public MoveBallParentView MoveBallParentView;

		public void Init(LootboxStateWrapper model, GebaeudeWrapper gebaeudeWrapper)
		{
			base.Init();
			view.Init(model, gebaeudeWrapper, MoveBallParentView);
			UpdateView(model, gebaeudeWrapper, true);
			Show();
		}

		public void UpdateView(LootboxStateWrapper model, GebaeudeWrapper gebaeudeWrapper, bool rebuild)
		{
			if (rebuild)
			{
				// Slots are deleted only when rebuild is set, and always before UpdateSlots runs.
				view.DeleteSlots();
			}

			view.SetTitles(model, gebaeudeWrapper);
			view.UpdateSlots(model);
			view.SetTooltip(model, gebaeudeWrapper);
			// A time to the next recharge of zero or less shows the timer-over state instead of a
			// countdown.
			if (model.GetTimeToNextAufladung().TotalSeconds > 0)
			{
				view.SetRemainingTime(model);
			}
			else
			{
				view.SetTimerOver(model);
			}
			// OnViewUpdated runs last after both full updates and level changes.
			view.OnViewUpdated(gebaeudeWrapper);
		}

		public void UpdateGebaeudeStufe(GebaeudeWrapper gebaeudeWrapper)
		{
			view.SetGebaeudeStufe(gebaeudeWrapper);
			view.OnViewUpdated(gebaeudeWrapper);
		}

		public void StartLootboxClaimableFsm()
		{
			view.StartLootboxClaimableFsm();
		}
	}
}
