namespace Evmefen.Shared.Enums
{
	/// <summary>
	/// TW = 0 is the default. Values are implicit, so reordering changes stored numbers, e.g. SS is
	/// 14.
	/// </summary>
	public enum Fussballspielerposition
	{
		TW, //Torwart
		LI, //Linker Innenverteidiger
		RI, //Rechter Innenverteidiger
		LA, //Linker Außenverteidiger
		RA,//Rechter Außenverteidiger
		DM, //Defensiver Mittelfeldspieler
		ZM,//Zentraler Mittelfeldspieler
		OM, //Offensiver Mittelfeldspieler
		LM, //Linker Mittelfeldspieler
		RM, //Rechter Mittelfeldspieler
		HS, //Hängende Spitze
		LS,//Linker Stürmer
		MS, //Mittelstürmer
		RS, //Rechter Stürmer
		SS //Sturmspitze (zweiter Stürmer)
	}
}
