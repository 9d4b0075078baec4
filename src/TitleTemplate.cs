/// <summary>
/// A title template from the downloaded data.
/// </summary>
public class TitleTemplate
{
    public int ID { get; set; }
    public string Name { get; set; }
}
