/// <summary>
/// Item helpers; its members are brought in with "using static" and none is used yet.
/// </summary>
public class ItemManager
{
}
