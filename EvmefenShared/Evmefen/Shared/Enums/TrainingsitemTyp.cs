namespace Evmefen.Shared.Enums {
    public enum TrainingsitemTyp {
        /// <summary>
        ///     Durchführen von Standardtraining
        /// </summary>
        Standardtraining,

        /// <summary>
        ///     Durchführen von Formationstraining
        /// </summary>
        Formationstraining,

        /// <summary>
        ///     Durchführen von Fähigkeitstraining
        /// </summary>
        Faehigkeitstraining,

        /// <summary>
        ///     Durchführen von Fitnesstraining
        /// </summary>
        Konditionstraining,

        /// <summary>
        ///     Durchführen von Erholung
        /// </summary>
        Erholung,
        /// <summary>
        /// Takes the value after Erholung, 5; members added before it change its number.
        /// </summary>
        UNKNOWN
    }
}
