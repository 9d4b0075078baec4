/*
 * A tab button in the inventory that, when clicked, resets every tab and status view through the
 * inventory and character managers, then marks itself active with a sprite loaded from Resources
 * and shows the tab and status for its index.
 */
using UnityEngine;

using UnityEngine.UI;
public class InventoryTabButton : MonoBehaviour
{
    private string m_bg = "Images/Inventory/btn";
    private string m_bg_Active = "Images/Inventory/btnActive";

    [SerializeField] private Image m_bgImage;

    [SerializeField] private int m_Index;
    [SerializeField] private Button buttnInfo; // hien thong tin nhan vat tai nut nay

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
        SoundManager.Instance.PlayClick();

        // Resetting all tabs first leaves only this one highlighted once the active sprite is set
        // below.
        InventoryManager.Instance.InActiveTabButton();
        CharacterStatus.Instance.InActiveInventoryStatus();

        m_bgImage.sprite = Resources.Load<Sprite>(m_bg_Active);
        InventoryManager.Instance.ShowTabByIndex(m_Index);
        CharacterStatus.Instance.ShowInventoryStatus(m_Index);

        if(buttnInfo != null)
        {
            buttnInfo.gameObject.SetActive(true);
        }
    }

    public void InActive()
    {
        m_bgImage.sprite = Resources.Load<Sprite>(m_bg);
        if (buttnInfo != null)
        {
            buttnInfo.gameObject.SetActive(false);
        }
    }
}
