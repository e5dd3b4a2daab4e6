namespace Evmefen.Shared.Enums {
    /// <summary>
    /// Numeric values follow declaration order; inserting members renumbers those after them.
    /// </summary>
    public enum GebaeudeTyp {
        /// <summary>
        /// Hauptgeb.
        /// </summary>
        Feature,

        /// <summary>
        /// Gebäude für Trainingsitems
        /// </summary>
        Item,

        Training,
        Lootbox,
        Deko,
        Landschaft,
        Transfermarkt,
        SucheReisende
    }
}
