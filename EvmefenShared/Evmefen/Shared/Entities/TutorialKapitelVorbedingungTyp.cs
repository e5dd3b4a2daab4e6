namespace Evmefen.Shared.Entities
{
	/// <summary>
	/// None = 0 is the default precondition type. Add new kinds at the end.
	/// </summary>
	public enum TutorialKapitelVorbedingungTyp
	{
		None,

		// Prüft, ob das entsprechende Clublevel erreicht wurde. Wert ist hier der zu prüfende Wert.
		Clublevel,

		// Pürft, ob überhaput bereits Spieler aufwertbar sind
		SpielerAufwertbar,
	}
}
