/*
 * GelbeKarte and RoteKarte each get Titel, Beschreibung, Fett and Gross getters, and their Fett
 * getters take who and a minute.
 */
namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IInterfaceEreignisLocaProvider
	{
		string GetGelbeKarteTitel();
		string GetGelbeKarteBeschreibung();
		string GetGelbeKarteFett(string who, int minute);
		string GetGelbeKarteGross();

		string GetRoteKarteTitel();
		string GetRoteKarteBeschreibung();
		string GetRoteKarteFett(string who, int minute);
		string GetRoteKarteGross();

		/// <summary>
		/// Tor adds a separate Gegentor title.
		/// </summary>
		string GetTorTitel();
        string GetGegentorTitel();
		string GetTorBeschreibung();
		string GetTorFett(string who, int minute);
		/// <summary>
		/// Tor's Gross getter takes the home and away goal counts instead of no arguments.
		/// </summary>
		string GetTorGross(int heimTor, int auswaertsTor);
	}
}
