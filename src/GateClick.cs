using UnityEngine;

/// <summary>
/// A map gate: the player standing in it and pressing Return goes to the next map.
/// </summary>
public class GateClick : MonoBehaviour
{
    /// <summary>
    /// Asks for the map behind the gate, from where the player stands.
    /// </summary>
    public void GoToMap(string mapName)
    {
        Vector3 at = Character.Instance.Info.ObjectPlayer.transform.position;
        SenderPacket.Instance.SendNextMap(mapName, at.x, at.y, false);
    }
}
