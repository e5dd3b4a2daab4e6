/*
 * Hover icon matrix for the transfer market building, using the same GeneralGebaeudeState keys as
 * feature buildings; HoverIconKonfiguration picks a list by building type first, so the two kinds
 * never compete.
 */
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    public class TransfermarktHoverIconPriorityMatrix : HoverIconPriorityMatrix
    {
        public List<Dictionary<GeneralGebaeudeState, HoverIconTyp>> Priorities { get; set; }

        public override HoverIconResult? GetIconPriority(Enum state)
        {
            if (state is GeneralGebaeudeState)
            {
                return GetIconPriority(Priorities, (GeneralGebaeudeState)state);
            }

            return null;
        }

        public override bool CanHandleHoverIconState(Enum state, string uniqueId)
        {
            return state is GeneralGebaeudeState && CanSupportBuilding(uniqueId);
        }

        /// <summary>
        /// Uses the base validation; an empty string means the configuration is valid.
        /// </summary>
        public string HasError()
        {
            return HasError(Priorities);
        }
    }
}
