/// <summary>
/// One key and value of the server's settings.
/// </summary>
public class ServerConfig
{
    public string Key { get; set; }
    public string Value { get; set; }
}
