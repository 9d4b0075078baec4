using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's commands: click PATH, type PATH TEXT, key KEYCODE[+KEYCODE], drag PATH DX DY (press and hold
/// the pointer that far from the object), release PATH, wait N, show [PATH], quit.
/// A path names an object by its names in the hierarchy, '/' between them, "[n]" for the n-th of
/// siblings with one name.
/// </summary>
public class HostConsole
{
    public int WaitFrames;
    public bool Quit;

    // Runs one command; what it prints goes to the returned lines.
    public List<string> Run(string line)
    {
        List<string> output = new List<string>();
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return output;
        }
        switch (words[0])
        {
            case "click":
                Click(Find(line.Trim().Substring(5).Trim()));
                break;
            case "type":
                Type(Find(words[1]), words.Length > 2 ? words[2] : "");
                break;
            case "key":
                foreach (string key in words[1].Split('+'))
                {
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key));
                }
                WaitFrames = 1;
                break;
            case "drag":
                string[] drag = words[2].Split(' ');
                Drag(Find(words[1]), new Vector2(float.Parse(drag[0], CultureInfo.InvariantCulture), float.Parse(drag[1], CultureInfo.InvariantCulture)));
                break;
            case "release":
                GameObject held = Find(words[1]);
                ExecuteEvents.Execute(held, new PointerEventData(EventSystem.current) { position = held.transform.position }, ExecuteEvents.pointerUpHandler);
                break;
            case "wait":
                WaitFrames = int.Parse(words[1]);
                break;
            case "show":
                output.AddRange(Show(words.Length > 1 ? line.Trim().Substring(5).Trim() : null));
                break;
            case "quit":
                Quit = true;
                break;
            default:
                output.Add("unknown command: " + words[0]);
                break;
        }
        return output;
    }

    public static GameObject Find(string path)
    {
        GameObject found = null;
        IEnumerable<GameObject> level = SceneManager.GetActiveScene().GetRootGameObjects();
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            if (part.EndsWith("]"))
            {
                name = part.Substring(0, part.IndexOf('['));
                index = int.Parse(part.Substring(part.IndexOf('[') + 1).TrimEnd(']'));
            }
            found = level.Where(go => go.name == name).ElementAtOrDefault(index);
            if (found == null)
            {
                throw new ArgumentException("no object at " + path);
            }
            level = Enumerable.Range(0, found.transform.childCount).Select(i => found.transform.GetChild(i).gameObject);
        }
        return found;
    }

    // A pointer click: down, up and click on the object's handlers; a selectable becomes selected.
    public static void Click(GameObject target)
    {
        PointerEventData data = new PointerEventData(EventSystem.current) { position = target.transform.position };
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
        if (target.GetComponent<Selectable>() != null)
        {
            EventSystem.current.SetSelectedGameObject(target);
        }
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
    }

    // A pointer pressed on the object and moved by offset from it, still held.
    public static void Drag(GameObject target, Vector2 offset)
    {
        PointerEventData data = new PointerEventData(EventSystem.current) { position = (Vector2)target.transform.position + offset };
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler);
    }

    public static void Type(GameObject target, string text)
    {
        EventSystem.current.SetSelectedGameObject(target);
        target.GetComponent<TMP_InputField>().text = text;
    }

    /// <summary>
    /// The screen: the path and text of each active text and input field (texts only when not empty;
    /// the selected field is marked), the world's drawn skeletons and sprites where they stand, and the
    /// images with a sprite not filled to nothing, under path if given; a mask (RectMask2D) hides the children outside it,
    /// and an object scaled to nothing is not shown.
    /// </summary>
    public static List<string> Show(string path)
    {
        List<string> lines = new List<string>();
        IEnumerable<GameObject> roots = path == null ? SceneManager.GetActiveScene().GetRootGameObjects() : new[] { Find(path) };
        foreach (GameObject root in roots.Where(r => !Clipped(r)))
        {
            string parent = path == null ? "" : path.Substring(0, Math.Max(0, path.LastIndexOf('/') + 1));
            Show(root, parent + Name(root), lines);
        }
        return lines;
    }

    // Whether a mask above the object hides the branch it stands in.
    private static bool Clipped(GameObject go)
    {
        for (Transform child = go.transform; child.parent != null; child = child.parent)
        {
            if (child.parent.GetComponent<RectMask2D>() != null && !Overlaps((RectTransform)child.parent, (RectTransform)child))
            {
                return true;
            }
        }
        return false;
    }

    private static void Show(GameObject go, string path, List<string> lines)
    {
        if (!go.activeInHierarchy || go.transform.localScale.x == 0)
        {
            return;
        }
        TMP_InputField input = go.GetComponent<TMP_InputField>();
        TMP_Text text = go.GetComponent<TMP_Text>();
        Text legacy = go.GetComponent<Text>();
        if (input != null)
        {
            lines.Add(path + ": [" + input.text + "]" + (EventSystem.current.currentSelectedGameObject == go ? " (selected)" : ""));
        }
        else if (text != null && text.enabled && text.text.Length > 0)
        {
            lines.Add(path + ": " + text.text);
        }
        else if (legacy != null && legacy.enabled && legacy.text.Length > 0)
        {
            lines.Add(path + ": " + legacy.text);
        }
        SkeletonRenderer skeleton = go.GetComponent<SkeletonRenderer>();
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        Image image = go.GetComponent<Image>();
        string at = " at " + go.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture) + ","
            + go.transform.position.y.ToString("0.##", CultureInfo.InvariantCulture);
        if (skeleton != null && skeleton.enabled)
        {
            lines.Add(path + ": (skeleton" + (skeleton.skeletonDataAsset == null ? "" : " " + skeleton.skeletonDataAsset.name) + ")" + at);
        }
        else if (sprite != null && sprite.enabled && sprite.sprite != null)
        {
            lines.Add(path + ": (sprite " + sprite.sprite.name + ")" + at);
        }
        else if (image != null && image.enabled && image.sprite != null && image.fillAmount > 0)
        {
            lines.Add(path + ": (image " + image.sprite.name + ")");
        }
        RectMask2D mask = go.GetComponent<RectMask2D>();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (mask == null || Overlaps((RectTransform)go.transform, (RectTransform)child.transform))
            {
                Show(child, path + "/" + Name(child), lines);
            }
        }
    }

    // Whether a child of a mask shows through it: its rect, where it stands, overlaps the mask's.
    private static bool Overlaps(RectTransform mask, RectTransform child)
    {
        Rect area = mask.rect;
        Rect rect = child.rect;
        Vector3 at = child.localPosition;
        return at.x + rect.xMax > area.xMin && at.x + rect.xMin < area.xMax && at.y + rect.yMax > area.yMin && at.y + rect.yMin < area.yMax;
    }

    // A name with its index among same-named siblings, when it has any.
    private static string Name(GameObject go)
    {
        Transform parent = go.transform.parent;
        IEnumerable<GameObject> siblings = parent == null
            ? SceneManager.GetActiveScene().GetRootGameObjects()
            : Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject);
        List<GameObject> same = siblings.Where(s => s.name == go.name).ToList();
        return same.Count > 1 ? go.name + "[" + same.IndexOf(go) + "]" : go.name;
    }
}
