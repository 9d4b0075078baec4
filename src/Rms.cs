/*
 * Stores files and strings under Unity's persistent data folder and keeps the download progress
 * counters. Each key or file name is used directly as a file name under that folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The data folder: downloaded files, saved strings and the download counters.
/// </summary>
public static class Rms
{
    public static bool isLoadingData;
    public static int filesReceived;
    public static int filesTotal;
    public static int percent;

    public static string dataPath
    {
        get { return Application.persistentDataPath; }
    }

    public static void StartDownload(int count)
    {
        // Starts a download of count files, with the received count and the percent both set to
        // zero.
        filesTotal = count;
        filesReceived = 0;
        percent = 0;
    }

    public static void saveRMS(string fileName, sbyte[] data)
    {
        // Each signed byte is cast to its unsigned bit pattern, so -1 is written as 255.
        File.WriteAllBytes(Path.Combine(dataPath, fileName), data.Select(b => (byte)b).ToArray());
    }

    public static void saveRMSString(string key, string value)
    {
        File.WriteAllText(Path.Combine(dataPath, key), value);
    }

    public static string loadRMSString(string key)
    {
        string path = Path.Combine(dataPath, key);
        // A key with no file gives null instead of throwing.
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }
}
