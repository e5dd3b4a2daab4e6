/*
 * Shows one player's strength breakdown: Nachname, Spielerstaerke, FalschePositionMalus with its
 * sign, and TotalStaerke. UpdateSpielerstaerke makes the panel visible and destroys the old bonus
 * rows. It then adds one row per FaehigkeitsslotWrapper of each player buffing the current one,
 * titled with that player's Nachname. After those come one row per TaktikItemBase, titled with the
 * item's localised name.
 */
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiSpielerstaerkeController : MonoBehaviour
    {
        public Text FussballspielerName;
        public Text Grundstaerke;
        public Text FalschePositionMalus;
        public Text TotalStaerke;

        public MyTeamUiSpielerstaerkeBonusEntry BonusEntryPrefab;
        public Transform BonusEntryParent;

        public void UpdateSpielerstaerke(MyTeamUiSpielerstaerkeData data)
        {
            gameObject.SetActive(true);

            FussballspielerName.text = data.CurrentCandidate.Entity.Nachname;
            Grundstaerke.text = data.CurrentCandidate.Entity.Spielerstaerke.ToString();
            FalschePositionMalus.text = data.FalschePositionMalus.ToSignWithNumberLocaVar().GetValue();
            TotalStaerke.text = data.TotalStaerke.ToString();

            // Destroy takes effect at the end of the frame, so the old rows are still children
            // while the new rows are added in this call.
            foreach (Transform entry in BonusEntryParent)
            {
                Destroy(entry.gameObject);
            }

            foreach (var buffingFussballspieler in data.FussballspielerBuffingCurrentCandidate)
            {
                foreach (var slot in buffingFussballspieler.Value)
                {
                    AddBonusEntry(buffingFussballspieler.Key.Entity.Nachname, slot.GetEffektStaerke(), slot.Faehigkeit);
                }
            }

            foreach (var taktikbuff in data.TaktikbuffsOnCurrentCandidate)
            {
                AddBonusEntry(IoC.Get<IItemLocaProvider>().GetItemName(taktikbuff.Key), taktikbuff.Value, taktikbuff.Key);
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void AddBonusEntry(string title, int buffStrength, Item item)
        {
            // SetParent with false keeps the prefab's local transform under BonusEntryParent.
            var entry = Instantiate(BonusEntryPrefab);
            entry.transform.SetParent(BonusEntryParent, false);
            entry.Init(title, buffStrength, item);
        }
    }
}
