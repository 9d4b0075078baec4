using UnityEngine;

/// <summary>
/// Where one kind of popup is built: its parent and the area that holds its content.
/// </summary>
public class PopupObjectInfo : MonoBehaviour
{
    public GameObject Parent;
    public GameObject AreaContent;
}
