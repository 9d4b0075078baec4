/// <summary>
/// A target candidate and its distance from the player.
/// </summary>
public class FindTargetInfo
{
    public HeadObjectInfo HeadObject;
    public float Distance;
}
