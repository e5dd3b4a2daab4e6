/*
 * Shows a candidate's ability slots on the card. It hides every slot background first, then walks
 * the slots by index, pairing slot i with icon i and background i.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFaehigkeitConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public Image[] FaehigkeitenIcons;
        public Image[] FaehigkeitenIconsBg;
        public Sprite EmptyFaehigkeitSlotSprite;
        public Sprite FilledFaehigkeitSlotSprite;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            // Resetting first keeps locked empty slots hidden, since the loop below only ever
            // turns backgrounds on.
            FaehigkeitenIconsBg.ForEach(x => x.gameObject.SetActive(false));

            // Both image arrays need at least as many entries as the candidate has slots, because
            // slot indexes are used directly on them.
            for (var i = 0; i < fussballspieler.FaehigkeitenSlots.Count; i++)
            {
                var slot = fussballspieler.FaehigkeitenSlots[i];
                var faehigkeit = slot.Item;
                if (faehigkeit == null)
                {
                    // An empty slot shows the empty sprite only once the player's Spielerstaerke
                    // reaches the slot's unlock value; a player at 40 facing an unlock of 50
                    // leaves it hidden.
                    if (fussballspieler.Entity.Spielerstaerke >= slot.Entity.FreischaltungSpielerstaerke)
                    {
                        FaehigkeitenIconsBg[i].gameObject.SetActive(true);
                        FaehigkeitenIconsBg[i].sprite = EmptyFaehigkeitSlotSprite;
                        FaehigkeitenIcons[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    FaehigkeitenIcons[i].gameObject.SetActive(true);
                    FaehigkeitenIconsBg[i].gameObject.SetActive(true);
                    FaehigkeitenIconsBg[i].sprite = FilledFaehigkeitSlotSprite;
                    // The background is tinted by the ability's rarity from the ColorProvider
                    // singleton, while the icon sprite itself is set by the IIconSetter from IoC.
                    FaehigkeitenIconsBg[i].color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(
                        faehigkeit.Raritaetsstufe, false);
                    IoC.Get<IIconSetter>().SetIcon(faehigkeit, FaehigkeitenIcons[i]);
                }
            }
        }

    }
}
