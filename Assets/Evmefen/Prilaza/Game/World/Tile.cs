/*
 * Holds one grid cell's state: its type, its X and Y indices, the object occupying it and the
 * ground object shown there.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Game.World
{
    [Serializable]
    public class Tile
    {
        public GridTileType Type;
        public int X;
        public int Y;
        public GameObject OccupyingObject;
        public GameObject GroundObject;

        public Tile(GridTileType type, int x, int y, GameObject groundObject)
        {
            Type = type;
            X = x;
            Y = y;
            GroundObject = groundObject;
        }
    }
}
