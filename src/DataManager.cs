/// <summary>
/// The game's shared data; its members are brought in with "using static" and none is used yet.
/// </summary>
public class DataManager
{
}
