namespace Evmefen.Shared.Enums {
    /// <summary>
    /// Values are implicit: Aufstieg 1, Klassenerhalt 2, Abstieg 3.
    /// </summary>
    public enum LigaAbschlussTyp {
        None, //Wird für alle anderen Tabellenplätze verwendet
        Aufstieg,
        Klassenerhalt,
        Abstieg,
    }
}
