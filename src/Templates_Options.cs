/// <summary>
/// Holds an option template's id, optional type byte and name.
/// </summary>
public class Templates_Options
{
    public int ID { get; set; }
    public byte? type { get; set; }
    public string name { get; set; }
}
