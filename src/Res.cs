/*
 * Sends log text to Unity's console and passes string splitting unchanged to
 * ReceivePacketHandler.split.
 */
using UnityEngine;

/// <summary>
/// Logging and string helpers.
/// </summary>
public static class Res
{
    public static void Log(string text)
    {
        Debug.Log(text);
    }

    public static string[] split(string original, string separator, int count)
    {
        return ReceivePacketHandler.split(original, separator, count);
    }
}
