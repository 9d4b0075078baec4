using TMPro;
using UnityEngine;

/// <summary>
/// Holds the texts and amount of one guild donation log line; it has no behaviour.
/// </summary>
public class GuildLogDonateSlot : MonoBehaviour
{
    public TextMeshProUGUI Name;
    public TextMeshProUGUI mes;
    public int Donate;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
