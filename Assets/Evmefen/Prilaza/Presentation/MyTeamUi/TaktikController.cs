/*
 * Builds and drives the slot views of one tactic side, offensive or defensive, as the model gives
 * it. Init destroys the slot views of an earlier call and creates one view per model slot in model
 * order. Because of that, the slotId in EquipTaktikItem and RemoveTaktikItem is an index into that
 * list. Popups and the close panel are hidden after Init. CloseAll only sends a CloseAll event
 * tagged with the side, for a listener to act on.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// The offensive or defensive tactic slots of the lineup, the selection of tactic items and the popup of a locked slot.
    /// </summary>
    public class TaktikController : MonoBehaviour
    {
        public HorizontalItemSelectView ItemSelectView;
        public TaktikSlotView SlotPrefab;
        public Transform SlotParent;
        public GameObject ClosePanel;
        public GameObject LockedPopup;
        public Text LockedPopupText;

        /// <summary>
        /// Slot views owned by this controller, with list position matching model slot order.
        /// </summary>
        private readonly List<TaktikSlotView> slots = new List<TaktikSlotView>();
        private bool isOffensiv;

        public void Init(TaktikModel model)
        {
            // The side is stored for the CloseAll event and handed to each slot, so that slot
            // events carry it too.
            isOffensiv = model.IsOffensiv;

            foreach (var slot in slots)
            {
                Destroy(slot.gameObject);
            }
            slots.Clear();

            foreach (var slot in model.Slots)
            {
                var slotView = Instantiate(SlotPrefab);
                // Passing false keeps the prefab's local layout under SlotParent instead of its
                // world position.
                slotView.transform.SetParent(SlotParent, false);
                slotView.Init(slot, isOffensiv);
                slots.Add(slotView);
            }

            HidePopups();
            DisableClosePanel();
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Exit()
        {
            HidePopups();
            DisableClosePanel();
            ItemSelectView.Hide();
        }

        public void ShowPopup(int slotId, bool isOffensiv, string gebaeudeName, int stufe)
        {
            var loca = IoC.Get<ILoca>();
            // The localized building name and the stage are passed as arguments of the locked-slot
            // loca key.
            LockedPopupText.text = loca.Get("_INTERFACE_CONTENT_TAKTIKSLOT_GESPERRT_", loca.Get(gebaeudeName), stufe.ToString());
            LockedPopup.SetActive(true);
        }

        public void HidePopups()
        {
            LockedPopup.SetActive(false);
        }

        public void EquipTaktikItem(int slotId, TaktikItemWrapper itemWrapper)
        {
            // slotId is used directly as a list index; a value outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            slots[slotId].SetItem(itemWrapper);
        }

        public void RemoveTaktikItem(int slotId)
        {
            slots[slotId].SetItem(null);
        }

        public void EnableClosePanel()
        {
            ClosePanel.SetActive(true);
        }

        public void DisableClosePanel()
        {
            ClosePanel.SetActive(false);
        }

        public void CloseAll()
        {
            IoC.Get<IEventSystem>().Notify(new TaktikSlotEventsPayload(TaktikSlotEvents.CloseAll, isOffensiv));
        }
    }
}
