using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Display-only visitor entry holding name, info, strength text and icon.
/// </summary>
public class SlotPlayerGuest : MonoBehaviour
{
    public TextMeshProUGUI PlayerName;
    public TextMeshProUGUI Info;
    public TextMeshProUGUI SucManh;
    public Image Icon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
