/*
 * Named game actions, from building and training to upgrades, claims and starting games, with None
 * as the zero default value.
 */
namespace Evmefen.Shared.Entities
{
    public enum BackendEvent
    {
        None,
        FreischaltenBauMenuGebaeude,
        BuildBuilding,
        BaustelleSofortFertigstellen,
        BaustelleFertigstellen,
        StartTraining,
        SofortBeendenTraining,
        AbholenTraining,
        GebaeudeAufwerten,
        SetClubname,
        StartGame,
        FussballspielerAufsteigen,
        ClaimLootbox,
		ClaimBaustelle,
		FreischaltenItem,
        WeltpokalSpielStarten
    }
}
