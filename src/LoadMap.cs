using TMPro;
using UnityEngine;

/// <summary>
/// Builds the current map from the map text of GET_MAPINFO and clears it again. The text is one line
/// for each row of tiles, top row first; a '0' or a space is an empty cell, anything else a tile.
/// The map object is tagged MapGrid, which tells the characters that the map is loaded. Each of the
/// map's waypoints is a gate over its rectangle, whose first child, named after the map it leads to,
/// is the prompt that WaypointShow shows.
/// </summary>
public class LoadMap : MonoBehaviour
{
    private static LoadMap m_instance;

    public static LoadMap Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<LoadMap>()); }
    }

    public GameObject Perfab_Gate;

    private GameObject m_map;

    public void Loading(string mapData)
    {
        ClearMap();
        string[] rows = mapData.Replace("\r", "").Split('\n');
        int lowest = 0;
        for (int y = 0; y < rows.Length; y++)
        {
            if (rows[y].Trim(' ', '0').Length > 0)
            {
                lowest = y;
            }
        }
        m_map = new GameObject(TileMap.MapName);
        m_map.tag = "MapGrid";
        m_map.transform.SetParent(transform, false);
        TileMap.minY = -lowest;
        foreach (WayPoint wp in TileMap.wayPoints.WayPoints)
        {
            GameObject gate = Instantiate(Perfab_Gate, m_map.transform);
            gate.transform.position = new Vector3((wp.MinX + wp.MaxX) / 2f, (wp.MinY + wp.MaxY) / 2f);
            gate.GetComponent<BoxCollider2D>().size = new Vector2(wp.MaxX - wp.MinX, wp.MaxY - wp.MinY);
            Transform prompt = gate.transform.GetChild(0);
            prompt.name = wp.Name;
            prompt.GetComponentInChildren<TextMeshProUGUI>().text = wp.Name;
        }
    }

    public void ClearMap()
    {
        if (m_map != null)
        {
            // Inactive at once, so nothing finds the old map before it is destroyed at the frame's end.
            m_map.SetActive(false);
            Destroy(m_map);
            m_map = null;
        }
    }
}
