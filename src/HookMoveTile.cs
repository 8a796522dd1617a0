/*
 * Once HookController marks this tile moved, leaves a Tile_NONE copy at the tile's start position,
 * and generateTile keeps that spawn to one.
 */
using UnityEngine;

public class HookMoveTile : MonoBehaviour
{
    public bool moved;
    private bool generateTile;

    private Vector3 pos_;
    void Start()
    {
        pos_ = transform.position;
    }

    void Update()
    {
        if(!generateTile && moved)
        {
            generateTile = true;
            var tile = (GameObject)Instantiate(Resources.Load("myPrefab/Tile_NONE"));
            tile.transform.SetParent(transform.parent);
            tile.transform.position = pos_;
        }
    }
}
