/// <summary>
/// Names of ball and effect animations.
/// </summary>
public static class EFFSTATIC
{
    public const string OFF_SHOOT4 = "OFF-Shoot4";
}
