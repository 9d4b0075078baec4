/// <summary>
/// One resource file of the server's or the local list.
/// </summary>
public class FileList
{
    public string FileName { get; set; }
    public string CheckSum { get; set; }
}
