/*
 * Forwards lootbox-building updates to its LootboxGebaeudeMainUiView. Init resets the state icons,
 * and UpdateCurrentStateIcon passes a lootbox state on. Both calls need the protected view field
 * to be set.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class LootboxGebaeudeMainController : MonoBehaviour
    {
        protected LootboxGebaeudeMainUiView lootboxGebaeudeMainUiView;

        public virtual void Init()
        {
            lootboxGebaeudeMainUiView.UpdateView();
        }

        public void UpdateCurrentStateIcon(LootboxStateWrapper lootboxStateWrapper)
        {
            lootboxGebaeudeMainUiView.UpdateCurrentTorserieStateIcon(lootboxStateWrapper);
        }
    }
}
