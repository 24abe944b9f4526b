using UnityEngine;

/// <summary>
/// Builds the tiles under this object at Awake, tile (x, y) x tiles right and y tiles down from the
/// top-left. m_mapData holds four blocks of GridSize lines of GridSize numbers, in MapMode order.
/// </summary>
public class GridManager : MonoBehaviour {
    public const float TileSize = 1f;
    public TextAsset m_mapData;
    public GameTile[,] m_tiles;

    void Awake() {
        string[] values = m_mapData.text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
        m_tiles = new GameTile[Globals.GridSize, Globals.GridSize];
        for(int x = 0; x < Globals.GridSize; ++x) {
            for(int y = 0; y < Globals.GridSize; ++y) {
                GameObject tileObject = new GameObject("Tile " + x + "," + y);
                tileObject.transform.SetParent(transform, false);
                tileObject.transform.localPosition = new Vector3(x * TileSize, -y * TileSize, 0);
                BoxCollider2D box = tileObject.AddComponent<BoxCollider2D>();
                box.size = new Vector2(TileSize, TileSize);
                box.isTrigger = true;
                GameTile tile = tileObject.AddComponent<GameTile>();
                tile.m_coord.x = x;
                tile.m_coord.y = y;
                for(int mode = 0; mode < 4; ++mode) {
                    tile.m_scores[mode] = int.Parse(values[(mode * Globals.GridSize + y) * Globals.GridSize + x]);
                }
                m_tiles[x, y] = tile;
            }
        }
    }
}
