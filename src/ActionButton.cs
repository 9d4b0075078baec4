using TMPro;
using UnityEngine;

public class ActionButton : MonoBehaviour
{
    [SerializeField] private GameObject m_object;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Click()
    {
        // Hides the button before the interaction window opens.
        Hide();
       
        InventoryManager.Instance.OpenCharacterInterract(true);
    }

    public void Show(string NickName)
    {
        // Only sets the caption. It never activates m_object.
        InventoryManager.Instance.CaptionCharInterract.text = "Tương tác với \n" + NickName;
    }
    public void Hide()
    {
        m_object.SetActive(false);
    }
}
