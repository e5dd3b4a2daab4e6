/*
 * Config that fills its view from a RewardGebaeudeStufeItem and an item id, and registers a
 * context-menu click handler.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
	public interface IItemFreischaltungConfig
	{
		void UpdateView(RewardGebaeudeStufeItem rewardGebaeudeStufeItem, string itemUniqueId);
		void ButtonRegisterOnClickShowContextMenu();
	}
}
