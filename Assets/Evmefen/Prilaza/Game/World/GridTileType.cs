/*
 * Building is 0, Tree is 1 and Tile is 2, so default(GridTileType) is Building.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Game.World
{
    public enum GridTileType
    {
        Building,
        Tree,
        Tile
    }
}
