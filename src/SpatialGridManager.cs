/*
 * Keeps a set of blocked grid cells, filled from scene tilemap tiles or single points, and answers
 * placement queries against it. Every lookup floors positions into cellSize squares, so changing
 * cellSize after filling remaps the stored cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpatialGridManager : MonoBehaviour
{
    public float cellSize = 1f;
    /// <summary>
    /// Used as a set: only keys matter, and every stored value is true.
    /// </summary>
    private Dictionary<Vector2Int, bool> blockedCells = new Dictionary<Vector2Int, bool>();

    public void ClearGrid()
    {
        blockedCells.Clear();
        Debug.Log("[SpatialGrid] Cleared all grid data.");
    }

    public void AddBlock(Vector2 position)
    {
        Vector2Int cell = WorldToCell(position);
        // A position in an already blocked cell is ignored, so duplicates leave one entry.
        if (!blockedCells.ContainsKey(cell))
        {
            blockedCells[cell] = true;
        }
    }

    public void AddBlocksFromAllTilemaps()
    {
        // Clearing first makes each call a full rebuild rather than a merge.
        ClearGrid();

        UnityEngine.Tilemaps.TilemapCollider2D[] tilemapColliders = GameObject.FindObjectsOfType<UnityEngine.Tilemaps.TilemapCollider2D>();
        int addedCount = 0;

        foreach (var tilemapCollider in tilemapColliders)
        {
            UnityEngine.Tilemaps.Tilemap tilemap = tilemapCollider.GetComponent<UnityEngine.Tilemaps.Tilemap>();
            if (tilemap == null) continue;

            BoundsInt bounds = tilemap.cellBounds;
            foreach (Vector3Int pos in bounds.allPositionsWithin)
            {
                UnityEngine.Tilemaps.TileBase tile = tilemap.GetTile(pos);
                if (tile != null)
                {
                    Vector3 worldPos = tilemap.CellToWorld(pos);
                    AddBlock(new Vector2(worldPos.x, worldPos.y));
                    // Counts tiles, not new cells, so several tiles landing in one grid cell are
                    // each counted.
                    addedCount++;
                }
            }
        }

        Debug.Log($"[SpatialGrid] Loaded {addedCount} blocks from Tilemaps.");
    }

    public bool HasBlock(Vector2 position)
    {
        Vector2Int cell = WorldToCell(position);
        return blockedCells.ContainsKey(cell);
    }

    private Vector2Int WorldToCell(Vector2 worldPos)
    {
        // Floor, not truncation, keeps negatives consistent: with cellSize 1, (-0.5, 2.3) gives
        // cell (-1, 2).
        int cellX = Mathf.FloorToInt(worldPos.x / cellSize);
        int cellY = Mathf.FloorToInt(worldPos.y / cellSize);
        return new Vector2Int(cellX, cellY);
    }

    public Vector2 FindTeleportPosition(Vector2 enemyPosition, float attackRange, float searchRange = 10f, float step = 0.5f)
    {
        // The search stays on the enemy's row, trying right before left at each distance, and dist
        // 0 tests the enemy's own point first.
        float y = enemyPosition.y;

        for (float dist = 0f; dist <= searchRange; dist += step)
        {
            Vector2 rightCandidate = new Vector2(enemyPosition.x + dist, y);
            if (!HasBlock(rightCandidate) && Mathf.Abs(rightCandidate.x - enemyPosition.x) <= attackRange)
                return rightCandidate;

            Vector2 leftCandidate = new Vector2(enemyPosition.x - dist, y);
            if (!HasBlock(leftCandidate) && Mathf.Abs(leftCandidate.x - enemyPosition.x) <= attackRange)
                return leftCandidate;
        }

        // Falls back to the enemy position when no free candidate within attackRange turns up
        // before searchRange.
        return enemyPosition;
    }

    public bool IsInsideBlock(Vector2 playerPosition, float playerWidth = 1f, float playerHeight = 1f)
    {
        // Half the size in cells, rounded up: width 1 with cellSize 1 gives 1, so a 3 by 3 block
        // of cells around the player cell is checked.
        int cellRangeX = Mathf.CeilToInt(playerWidth / (2f * cellSize));
        int cellRangeY = Mathf.CeilToInt(playerHeight / (2f * cellSize));

        Vector2Int playerCell = WorldToCell(playerPosition);

        for (int dx = -cellRangeX; dx <= cellRangeX; dx++)
        {
            for (int dy = -cellRangeY; dy <= cellRangeY; dy++)
            {
                Vector2Int checkCell = new Vector2Int(playerCell.x + dx, playerCell.y + dy);
                if (blockedCells.ContainsKey(checkCell))
                    return true;
            }
        }

        return false;
    }

    public Vector2 FindNearestFreePosition(Vector2 startPos, float maxSearchRadius = 5f, float step = 0.5f)
    {
        if (!IsInsideBlock(startPos))
            return startPos;

        // Rings grow outward by step, each sampled at 24 angles 15 degrees apart starting at +x,
        // and the first free point wins, tested with the default 1 by 1 size.
        for (float dist = step; dist <= maxSearchRadius; dist += step)
        {
            for (float angle = 0; angle < 360; angle += 15f)
            {
                float rad = angle * Mathf.Deg2Rad;
                Vector2 candidate = new Vector2(startPos.x + Mathf.Cos(rad) * dist, startPos.y + Mathf.Sin(rad) * dist);

                if (!IsInsideBlock(candidate))
                    return candidate;
            }
        }

        return startPos;
    }
}
