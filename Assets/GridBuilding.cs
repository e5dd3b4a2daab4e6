/*
 * Snaps itself onto a scene Grid in Start, which runs after Grid.Awake has built the tile map.
 */
using UnityEngine;
using Evmefen.Prilaza.Game.World;

public class GridBuilding : MonoBehaviour
{
    public GridTileType ObjectType;
    public int SizeX;
    public int SizeY;

    public void Start()
    {
        FindObjectOfType<Grid>().SnapObjectToGrid(transform, SizeX, SizeY, ObjectType);
    }
}
