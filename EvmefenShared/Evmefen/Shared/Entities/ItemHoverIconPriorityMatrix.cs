/*
 * Hover icon matrix for item buildings, with priorities keyed by ItemGebaeudeState; states of any
 * other enum type get a null icon and are refused by CanHandleHoverIconState.
 */
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    public class ItemHoverIconPriorityMatrix : HoverIconPriorityMatrix
    {
        public List<Dictionary<ItemGebaeudeState, HoverIconTyp>> Priorities { get; set; }

        public override HoverIconResult? GetIconPriority(Enum state)
        {
            if (state is ItemGebaeudeState)
            {
                return GetIconPriority(Priorities, (ItemGebaeudeState)state);
            }

            return null;
        }

        public override bool CanHandleHoverIconState(Enum state, string uniqueId)
        {
            return state is ItemGebaeudeState && CanSupportBuilding(uniqueId);
        }

        /// <summary>
        /// Passes this matrix's priority list to the shared base validation.
        /// </summary>
        public string HasError()
        {
            return HasError(Priorities);
        }
    }
}
