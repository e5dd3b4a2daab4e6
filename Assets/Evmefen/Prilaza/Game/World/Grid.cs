/*
 * Builds a GridSizeX by GridSizeY tile map in Awake, spawning a ground object per cell when
 * TilePrefab is set, and lets objects snap onto it. SnapObjectToGrid rounds an object's local
 * position to a cell and pulls it back inside the grid edges. It then marks the covered tiles with
 * a type and owner and hides their ground objects. Snapping needs Awake to have run first.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Game.World
{
    public class Grid : MonoBehaviour
    {
        public int GridSizeX;
        public int GridSizeY;
        public float OffsetX;
        public float OffsetY;
        public GameObject TilePrefab;

        private Tile[,] tileMap;

        public void Awake()
        {
            tileMap = new Tile[GridSizeX, GridSizeY];
            var tileRotation = Quaternion.Euler(0f, 180f, 0f);

            for (var x = 0; x < GridSizeX; x++)
            {
                for (var y = 0; y < GridSizeY; y++)
                {
                    if (TilePrefab != null)
                    {
                        // Cells are laid out one unit apart on X and Z, then shifted by the grid's
                        // world position before parenting, so cell (x, y) sits x and y units from
                        // the grid origin.
                        var tile = Instantiate(TilePrefab, new Vector3(x, 0f, y), tileRotation);
                        tile.name = $"Tile_{x}x{y}";
                        tile.transform.position += transform.position;
                        tile.transform.parent = transform;
                        tileMap[x, y] = new Tile(GridTileType.Tile, x, y, tile);
                    }
                    else
                    {
                        tileMap[x, y] = new Tile(GridTileType.Tile, x, y, null);
                    }
                }
            }
        }

        public void SnapObjectToGrid(Transform t, int sizeX, int sizeY, GridTileType tileType)
        {
            // The Vector3 converts to a Vector2 that keeps x and y, so snapPosition.y holds the Z
            // cell: X is rounded up and Z down, and local (2.3, 0, 4.7) gives (3, 4).
            Vector2 snapPosition = new Vector3(Mathf.Ceil(t.localPosition.x), Mathf.Floor(t.localPosition.z));

            if (t.position.x - sizeX < 0)
            {
                snapPosition.x = sizeX;
            }
            else if (t.position.x > GridSizeX)
            {
                snapPosition.x = GridSizeX;
            }

            if (t.position.z < 0)
            {
                snapPosition.y = 0;
            }
            else if (t.position.z + sizeY > GridSizeY)
            {
                snapPosition.y = GridSizeY - sizeY;
            }

            t.localPosition = new Vector3(snapPosition.x, 0, snapPosition.y);

            SetOccupied(t.gameObject, (int)snapPosition.x, (int)snapPosition.y, sizeX, sizeY, tileType);
        }

        void Start()
        {
        }

        void SetOccupied(GameObject obj, int posX, int posY, int sizeX, int sizeY, GridTileType tileType)
        {
            // Fills columns posX - sizeX up to posX - 1 and rows posY up to posY + sizeY - 1, so
            // posX 3 with sizeX 2 covers columns 1 and 2; the whole footprint must lie inside the
            // map.
            for (int x = posX - sizeX; x < posX; x++)
            {
                for (int y = posY; y < posY + sizeY; y++)
                {
                    var tile = tileMap[x, y];
                    tile.Type = tileType;
                    tile.OccupyingObject = obj;
                    if (tile.GroundObject != null)
                        tile.GroundObject.SetActive(false);
                }
            }
        }
    }
}
