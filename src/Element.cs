/// <summary>
/// The element of the dialog popup last built; it carries no data yet.
/// </summary>
public class Element
{
}
