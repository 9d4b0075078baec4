/// <summary>
/// A title the character owns; the one in use is shown over the head.
/// </summary>
public class Char_Titles
{
    public int TitleID { get; set; }
    public bool IsUse { get; set; }
    public string Text { get; set; }
    public string Font { get; set; }
    public float Size { get; set; }
    public string EffectName { get; set; }
    public string StartColor { get; set; }
    public string EndColor { get; set; }
}
