using TMPro;
using UnityEngine;

public class GuildRequestJoinSlot : MonoBehaviour
{
    public TextMeshProUGUI Name;
    public TextMeshProUGUI Mes;
    public TextMeshProUGUI Time;
    public int id;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Accept and Reject send the same packet for the request id: true accepts, false rejects. The
    /// id must be set before either button is used.
    /// </summary>
    public void Accept()
    {
        SenderPacket.Instance.SendGuildAcceptRequestJoin(id,true);
    }

    public void Reject()
    {
        SenderPacket.Instance.SendGuildAcceptRequestJoin(id,false);
    }
}
