/*
 * Fills the lootbox tooltip from a LootboxStateWrapper's card counts per Raritaetsstufe at the
 * given building level, and a bare Lootbox is first wrapped with a null state. The total is the
 * sum over all rarities, not just Selten plus Episch: for example 3 common, 2 Selten and 1 Episch
 * give 6.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    /// <summary>
    /// The tooltip of a lootbox: its name and how many cards, rare and epic ones, it gives at the building's level.
    /// </summary>
    public class LootboxInfoConfig : MonoBehaviour
    {
        public Text HeaderText;

        public Text TotalAmountLabel;
        public Text TotalAmountText;
        public Text RareAmountLabel;
        public Text RareAmountText;
        public Text EpicAmountLabel;
        public Text EpicAmountText;

        /// <summary>
        /// Resolved from IoC on every access, not cached.
        /// </summary>
        public ILoca Loca => IoC.Get<ILoca>();

        public void Init(Lootbox lootbox, int gebaeudeLevel)
        {
            Init(new LootboxStateWrapper(null, lootbox), gebaeudeLevel);
        }

        public void Init(LootboxStateWrapper lootboxStateWrapper, int gebaeudeLevel)
        {
            var cardAmounts = lootboxStateWrapper.GetCardAmounts(gebaeudeLevel);

            HeaderText.text = Loca.Get(lootboxStateWrapper.Lootbox.Name);

            TotalAmountText.text = new IntLocaVar(cardAmounts.Values.Sum()).GetValue();
            // The indexer throws KeyNotFoundException if GetCardAmounts has no entry for Selten or
            // Episch, so it must return both.
            RareAmountText.text = new IntLocaVar(cardAmounts[Raritaetsstufe.Selten]).GetValue();
            EpicAmountText.text = new IntLocaVar(cardAmounts[Raritaetsstufe.Episch]).GetValue();

            TotalAmountLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_KARTEN_");
            RareAmountLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_SELTEN_");
            EpicAmountLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_EPISCH_");
        }
    }
}
