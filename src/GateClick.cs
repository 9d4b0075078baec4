using UnityEngine;

/// <summary>
/// A map gate: entering it takes the player to the next map.
/// </summary>
public class GateClick : MonoBehaviour
{
    public void GoToMap(string mapName)
    {
    }
}
