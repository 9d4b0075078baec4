using System.Collections.Generic;

/// <summary>
/// The current map: what GET_MAPINFO sends, and its lowest point once loaded.
/// </summary>
public static class TileMap
{
    public class HHTJsonListWaypoint
    {
        public List<WayPoint> WayPoints { get; set; }
    }

    public static int MapID;
    public static int planetID;
    public static int tileID;
    public static HHTJsonListWaypoint wayPoints;
    public static int type;
    public static string MapName;
    public static int ZoneId;
    public static float minY;
}
