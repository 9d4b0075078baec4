/// <summary>
/// A map of the game, found by its code.
/// </summary>
public class Map
{
    public int id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}
