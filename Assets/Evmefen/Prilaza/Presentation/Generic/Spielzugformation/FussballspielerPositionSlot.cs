/*
 * Holds a team and a player position on a scene object, with no behaviour of its own.
 */
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.Spielzugformation
{
    public class FussballspielerPositionSlot : MonoBehaviour
    {
        public Fussballteam Team;
        public Fussballspielerposition SpielerPosition;
    }
}
