using Spine.Unity;
using UnityEngine;

/// <summary>
/// Sets up the Spine skeletons of characters, NPCs, monsters and effects by their names.
/// </summary>
public static class LoadSpine
{
    /// <summary>
    /// A character's skeleton holds its parts under its first child's first child: body, head, foot,
    /// each named and drawn after what it wears.
    /// </summary>
    public static void LoadingCharSpine(GameObject obj, string head, string body, string foot, int order)
    {
        Transform parts = obj.transform.GetChild(0).GetChild(0);
        Wear(parts.GetChild(0), body);
        Wear(parts.GetChild(1), head);
        Wear(parts.GetChild(2), foot);
    }

    private static void Wear(Transform part, string name)
    {
        part.name = name;
        part.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
    }

    public static void LoadingNPCMob(GameObject obj, string folder, string avatar)
    {
        Load(obj, folder + "/" + avatar);
    }

    public static void LoadingSpineEff(GameObject obj, string res, int order)
    {
        Load(obj, res);
    }

    private static void Load(GameObject obj, string path)
    {
        SkeletonMecanim skeleton = obj.GetComponentInChildren<SkeletonMecanim>(true);
        skeleton.skeletonDataAsset = Resources.Load<SkeletonDataAsset>(path);
        skeleton.Initialize(true);
    }
}
