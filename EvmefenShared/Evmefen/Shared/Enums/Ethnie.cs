namespace Evmefen.Shared.Enums
{
    /// <summary>
    /// Afrikaner = 0 is the default. Values are implicit, so append new members.
    /// </summary>
    public enum Ethnie
	{
		Afrikaner, //schwarzhäutig
        Afroamerikaner, //dunkelhäutig
		Nordische, //weißhäutig(Nordeuropäer)
		Kaukasische, //orange bis hellbraun
		Asiaten, //gelbhäutig
        Suedlaendisch //tiefes orange bis bräunlich. Italiener, Spanier, Brasilianer, Argentinier, Südamerikaner, Nordafrikaner (Ägypten, Algerien......)
    };
	
}
