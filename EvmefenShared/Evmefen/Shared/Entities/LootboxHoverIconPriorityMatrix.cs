/*
 * Hover icon matrix for lootbox buildings keyed by LootboxgebaeudeState; it ranks icons through
 * the base class and accepts a building only when the state has that type and the base coverage
 * includes the id.
 */
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    public class LootboxHoverIconPriorityMatrix : HoverIconPriorityMatrix
    {
        public List<Dictionary<LootboxgebaeudeState, HoverIconTyp>> Priorities { get; set; }

        /// <summary>
        /// Other enum types give null instead of failing a cast.
        /// </summary>
        public override HoverIconResult? GetIconPriority(Enum state)
        {
            if (state is LootboxgebaeudeState)
            {
                return GetIconPriority(Priorities, (LootboxgebaeudeState)state);
            }

            return null;
        }

        public override bool CanHandleHoverIconState(Enum state, string uniqueId)
        {
            return state is LootboxgebaeudeState && CanSupportBuilding(uniqueId);
        }

        public string HasError()
        {
            return HasError(Priorities);
        }
    }
}
