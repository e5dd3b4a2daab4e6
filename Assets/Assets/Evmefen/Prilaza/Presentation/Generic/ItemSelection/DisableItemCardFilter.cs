/*
 * Decides whether an item card is enabled. Only items of type Spezialaktion are ever checked;
 * every other item type passes. A Spezialaktion is disabled only when a footballer is given who
 * lacks the competence that matches the action's knowledge type.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Assets.Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
    public class DisableItemCardFilter : IDisableItemCardFilter
    {
        public bool IsItemEnabled(Item item, Fussballspieler fussballspieler)
        {
            switch (item.Type)
            {
                case EntityType.Spezialaktion:
                    return IsSpezialaktionEnable(item as Spezialaktion, fussballspieler);
                default:
                    return true;
            }
        }
        
        private static bool IsSpezialaktionEnable(Spezialaktion spezialaktion, Fussballspieler fussballspieler)
        {
            // Without a footballer there is nothing to check against, so every special action
            // stays enabled.
            if (fussballspieler == null)
            {
                return true;
            }
            
            // Each of the three knowledge types maps to one competence flag, and any other Typ
            // falls through to enabled. For example, Technikwissen with Technikkompetenz false
            // returns false.
            if (spezialaktion.Typ == KnowHow.Kraftwissen && !fussballspieler.Kraftkompetenz)
            {
                return false;
            }

            if (spezialaktion.Typ == KnowHow.Technikwissen && !fussballspieler.Technikkompetenz)
            {
                return false;
            }

            if (spezialaktion.Typ == KnowHow.Psychologiewissen && !fussballspieler.Psychologiekompetenz)
            {
                return false;
            }

            return true;
        }
    }
}
