/*
 * Static helpers: Unix time in milliseconds from the UTC clock, a forced full garbage collection,
 * and log lines for connecting and disconnecting.
 */
using System;
using UnityEngine;

/// <summary>
/// The clock and the connection's state.
/// </summary>
public static class mSystem
{
    public static long currentTimeMillis()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static void gcc()
    {
        GC.Collect();
    }

    public static void onConnectOK()
    {
        Debug.Log("Connected to the server");
    }

    public static void onDisconnected()
    {
        Debug.Log("Disconnected from the server");
    }
}
