/// <summary>
/// A monster template from the downloaded data.
/// </summary>
public class MonsterTemplate
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Icon { get; set; }
    public string Avatar { get; set; }
    public long HP { get; set; }
    public int Height { get; set; }
}
