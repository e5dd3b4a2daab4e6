/*
 * Holds the chosen formation, the players keyed by the position they occupy, and flags marking
 * positions as important. IsImportant treats a missing position as false, so the map only needs
 * true entries, but ImportantPositions itself must be non-null.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiAufstellungModel
    {
        public Spielsystem Spielsystem;
        public Dictionary<Fussballspielerposition, FussballspielerCandidate> AufgestellteFussballspieler;

        public Dictionary<Fussballspielerposition, bool> ImportantPositions { get; set; }
        public bool IsImportant(Fussballspielerposition position)
        {
            return ImportantPositions.ContainsKey(position) && ImportantPositions[position];
        }
    }
}
