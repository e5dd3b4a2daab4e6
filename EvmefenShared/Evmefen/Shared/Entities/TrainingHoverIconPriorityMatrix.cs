/*
 * Hover icon matrix for training buildings, with priorities keyed by TrainingsgebaeudeState;
 * lookups, building coverage and validation all run through the base class with that enum as the
 * type argument.
 */
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    public class TrainingHoverIconPriorityMatrix : HoverIconPriorityMatrix
    {
        public List<Dictionary<TrainingsgebaeudeState, HoverIconTyp>> Priorities { get; set; }

        public override HoverIconResult? GetIconPriority(Enum state)
        {
            if (state is TrainingsgebaeudeState)
            {
                return GetIconPriority(Priorities, (TrainingsgebaeudeState)state);
            }

            return null;
        }

        public override bool CanHandleHoverIconState(Enum state, string uniqueId)
        {
            // A matching state type is not enough on its own; the base class must also cover the
            // building id.
            return state is TrainingsgebaeudeState && CanSupportBuilding(uniqueId);
        }

        public string HasError()
        {
            return HasError(Priorities);
        }
    }
}
