/// <summary>
/// An NPC template from the downloaded data.
/// </summary>
public class NPC
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Avatar { get; set; }
}
