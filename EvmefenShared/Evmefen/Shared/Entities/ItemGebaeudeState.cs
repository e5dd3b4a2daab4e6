using System;

namespace Evmefen.Shared.Entities {
    /// <summary>
    /// Values are single bits so states combine; a new member needs the next unused bit.
    /// </summary>
    [Flags]
    public enum ItemGebaeudeState {
        // Wenn etwas im Item geupgraded werden kann
        Upgradable = 1,
        // Wenn das Item freigeschaltet wurde
        ItemUnlocked = 2,
        // Wenn das Item noch nicht freigeschaltet wurde Freischaltbedingung muss erst erfüllt werden um den Freischalt-Button zu aktiveren
        ItemLocked = 4,
        // Wenn eine Aktion noch nicht gestartet wurde, das Icon jedoch immer noch angezeigt wird, dann wechselt es in den Idle State
        Idle = 8,
        Fire = 16
    }
}
