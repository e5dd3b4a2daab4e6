namespace Evmefen.Shared.Enums
{
	/// <summary>
	/// The type name has a non-ASCII letter, so the file must stay UTF-8.
	/// </summary>
	public enum Fähigkeitstyp
	{
		Mitspieler, //Wird immer an Mannschaftsteilen zugewiesen
		Spezialaktionen,//Wird immer als Spielernspezifisch zugewiesen
		SichSelbst, //Wird in den meißten Fällen auch als Spielerspezifisch zugewiesen, in Einzelfällen auch an Mannschaftsteil
	}
	


}
