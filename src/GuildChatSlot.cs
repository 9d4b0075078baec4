using TMPro;
using UnityEngine;
/// <summary>
/// Holds the texts and level of one guild chat line; it has no behaviour of its own.
/// </summary>
public class GuildChatSlot : MonoBehaviour
{
    public TextMeshProUGUI Name;
    public TextMeshProUGUI Mes;
    public TextMeshProUGUI Time;
    public int Lv;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
