/*
 * Carries an AutoFocusBuildingEvents value together with the building instance ID it concerns;
 * both are set in the constructor and stay writable afterwards.
 */
#region

using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class AutoFocusBuildingEventPayload
    {
        public AutoFocusBuildingEventPayload(AutoFocusBuildingEvents eventTyp, long gebaeudeInstanceId)
        {
            GebaeudeInstanceId = gebaeudeInstanceId;
            Event = eventTyp;
        }

        public long GebaeudeInstanceId { get; set; }
        public AutoFocusBuildingEvents Event { get; set; }
    }
}
