/*
 * Shows an array of CharItem as UI slot objects under the panel's content area. Setup has two
 * paths: with no slots yet it creates one per item, wires selection and wrapping up/down
 * navigation, and styles main-bag slots; with slots already present it clears and refills them by
 * index. Empty slots at indices 0 to 9 can show a default icon and a type label from
 * getItemTypeName. The query methods read items from the slot components rather than from the
 * stored array. RemoveAll empties slots but keeps them, while Reset destroys them so the next
 * Setup builds again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterBag : MonoBehaviour
{
    /// <summary>
    /// Array from the last Setup call; ItemCount reads its length, so Setup must run before
    /// ItemCount or the navigation helpers are used.
    /// </summary>
    private CharItem[] m_items;

    /// <summary>
    /// One GameObject per index, each carrying a BaseSlot; while this list is empty, Setup
    /// instantiates slots instead of reusing them.
    /// </summary>
    private List<GameObject> m_listSlot;

    private CharacretBagType m_bagType;

    private PanelInfo m_panelInfo;

    /// <summary>
    /// Within this class it is only set, to -1, by the constructor.
    /// </summary>
    public int SelectedIndex;

    public CharacretBagType BagType
    {
        get { return m_bagType; }
    }

    public int ItemCount
    {
        get { return m_items.Length; }
    }

    public CharacterBag(CharacretBagType bagtype, PanelInfo Panel)
    {
        this.m_bagType = bagtype;
        this.m_listSlot = new List<GameObject>();
        this.m_panelInfo = Panel;
        this.SelectedIndex = -1;
    }

    public void Setup(CharItem[] items)
    {
        m_items = items;
        // Reuse path: each slot is cleared, then refilled from the item at the same index, so slot
        // i always shows m_items[i].
        if (m_listSlot.Count > 0)
        {
            for (int i = 0; i < m_listSlot.Count; i++)
            {
                if (!m_listSlot[i].GetComponent<BaseSlot>().IsEmpty)
                {
                    m_listSlot[i].GetComponent<BaseSlot>().Clear();
                }

                if (m_items[i] != null)
                {
                    m_listSlot[i].GetComponent<BaseSlot>().SetItem(m_items[i], BagType, m_panelInfo);
                    if (m_listSlot[i].GetComponent<BaseSlot>().TxtTypeName != null)
                    {
                        m_listSlot[i].GetComponent<BaseSlot>().TxtTypeName.text = "";
                    }
                }
                else
                {
                    // Placeholders apply here to every bag type except EXCHANGE_RIGHT, while the
                    // build path below applies them only to MAINBAG and MAINBAG_RIGHT; for example
                    // index 3 loads the sprite at "Images/EquipDefault/3".
                    if (i <= 9 && m_bagType != CharacretBagType.EXCHANGE_RIGHT)
                    {
                        m_listSlot[i].GetComponent<BaseSlot>().Icon.sprite =
                            Resources.Load<Sprite>("Images/EquipDefault/" + i.ToString());
                        if (m_listSlot[i].GetComponent<BaseSlot>().TxtTypeName != null)
                        {
                            m_listSlot[i].GetComponent<BaseSlot>().TxtTypeName.text = getItemTypeName(i);
                        }
                        m_listSlot[i].GetComponent<BaseSlot>().Icon.enabled = true;
                    }
                }
            }
        }
        else
        {
            // Build path: runs when no slots exist, creating one slot per entry of items,
            // including null entries.
            for (int i = 0; i < m_items.Length; i++)
            {
                GameObject n = Instantiate(GameObjectManager.Instance.PerfabMainBagSlot, m_panelInfo.ContentArea.transform);
                n.name = string.Format("{0}_{1}", m_bagType.ToString(), i);
                // Each iteration declares its own n, so every closure targets its own slot; the
                // listener's argument is ignored.
                n.GetComponent<BaseSlot>()._onSelectEvent
                    .AddListener((BaseSlot ItemButton) => { HandleEventItemOnSelect(n.GetComponent<BaseSlot>()); });
                n.GetComponent<BaseSlot>().SlotIndex = i;
                m_listSlot.Add(n);
                if (m_items[i] != null)
                {
                    n.GetComponent<BaseSlot>().SetItem(m_items[i], BagType, m_panelInfo);
                    // A filled slot's name is replaced by the item's slot name plus the index.
                    n.name = string.Format("{0}_{1}", m_items[i].Slot.CharItem.Slot.name,i);
                }

                if (BagType == CharacretBagType.MAINBAG || BagType == CharacretBagType.MAINBAG_RIGHT)
                {
                    // In main bags, indices above 9 get the bg_place background; 0 to 9 get
                    // bg_equip plus a label or placeholder.
                    if (i > 9)
                    {
                        n.GetComponent<BaseSlot>().bg_new.sprite = Resources.Load<Sprite>("Images/Inventory/bg_place");
                    }
                    else
                    {
                        n.GetComponent<BaseSlot>().bg_new.sprite = Resources.Load<Sprite>("Images/Inventory/bg_equip");
                        if (m_items[i] != null)
                        {
                            n.GetComponent<BaseSlot>().TxtTypeName.text = "";
                        }
                        else
                        {
                            n.GetComponent<BaseSlot>().TxtTypeName.text = getItemTypeName(i);
                            n.GetComponent<BaseSlot>().Icon.sprite =
                                Resources.Load<Sprite>("Images/EquipDefault/" + i.ToString());
                            n.GetComponent<BaseSlot>().Icon.enabled = true;
                        }
                    }
                }
            }

            // Navigation is wired only when slots are first built, not when reused slots are
            // refilled.
            UpdateAllButtonNavigationReferents();
        }

        // Runs on both paths, but only for MAINBAG, refreshing the health button count and the
        // active rows.
        if (BagType == CharacretBagType.MAINBAG)
        {
            GameCanvasManager.Instance.HealthButton.UpdateCount();
            ActiveMgr.Instance.UpdateRows();
        }
    }

    /// <summary>
    /// Returns a fixed label for slots 0 through 9 (8 and 9 share one) and an empty string for any
    /// other slot.
    /// </summary>
    public string getItemTypeName(int slot)
    {
        string sl="";
        switch (slot)
        {
            case 0:
                sl= "Áo";
                break;
            case 1:
                sl= "Quần";
                break;
            case 2:
                sl= "Găng tay";
                break;
            case 3:
                sl= "Giày";
                break;
            case 4:
                sl= "Ngọc chí mạng";
                break;
            case 5:
                sl= "Cải trang";
                break;
            case 6:
                sl= "Giáp tập luyện";
                break;
            case 7:
                sl= "Bông tai";
                break;
            case 8:
                sl= "Chưa xác định";
                break;
            case 9:
                sl= "Chưa xác định";
                break;
        }

        return sl;
    }
    private void UpdateAllButtonNavigationReferents()
    {
        // With fewer than two slots there is nothing to link, so navigation is left as it is.
        if (m_listSlot.Count < 2)
        {
            return;
        }

        for (int i = 0; i < m_listSlot.Count; ++i)
        {
            // Navigation is a struct, so it is copied, edited and assigned back for the change to
            // take effect.
            BaseSlot itemButton = m_listSlot[i].GetComponent<BaseSlot>();
            Navigation buttonNavigation = itemButton.Button.navigation;
            buttonNavigation.selectOnUp = NavigationUp(i);
            buttonNavigation.selectOnDown = NavigationDown(i);
            itemButton.Button.navigation = buttonNavigation;
        }
    }

    private void HandleEventItemOnSelect(BaseSlot item)
    {
    }

    /// <summary>
    /// Wraps past the end: with ItemCount 5, index 4 leads to slot 0 and index 2 to slot 3; the
    /// wrap uses the item array's length while lookup uses the slot list.
    /// </summary>
    private Selectable NavigationDown(int index)
    {
        BaseSlot buttonDown;
        if (index == ItemCount - 1)
            buttonDown = m_listSlot[0].GetComponent<BaseSlot>();
        else
            buttonDown = m_listSlot[index + 1].GetComponent<BaseSlot>();
        return buttonDown.GetComponent<Selectable>();
    }

    /// <summary>
    /// Wraps before the start: with ItemCount 5, index 0 leads to slot 4 and index 3 to slot 2.
    /// </summary>
    private Selectable NavigationUp(int index)
    {
        BaseSlot buttonUp;
        if (index == 0)
            buttonUp = m_listSlot[ItemCount - 1].GetComponent<BaseSlot>();
        else
            buttonUp = m_listSlot[index - 1].GetComponent<BaseSlot>();

        return buttonUp.GetComponent<Selectable>();
    }

    /// <summary>
    /// Binds an existing slot list; if it is nonempty, the next Setup takes the reuse path instead
    /// of instantiating.
    /// </summary>
    public void SetupSlot(List<GameObject> listSlot)
    {
        this.m_listSlot = listSlot;
    }

    /// <summary>
    /// Skips null entries and empty slots, and keeps slot order.
    /// </summary>
    public List<CharItem> GetAllItem()
    {
        List<CharItem> items = new List<CharItem>();
        if (m_listSlot.Count > 0)
        {
            for (int i = 0; i < m_listSlot.Count; i++)
            {
                if (m_listSlot[i] != null)
                {
                    if (!m_listSlot[i].GetComponent<BaseSlot>().IsEmpty)
                    {
                        items.Add(m_listSlot[i].GetComponent<BaseSlot>().CharItem);
                    }
                }
            }
        }

        return items;
    }

    public BaseSlot GetSlot(int index)
    {
        return m_listSlot[index].GetComponent<BaseSlot>();
    }

    /// <summary>
    /// Same walk as GetAllItem, keeping only items whose template type equals type.
    /// </summary>
    public List<CharItem> GetItemByType(int type)
    {
        List<CharItem> items = new List<CharItem>();
        if (m_listSlot.Count > 0)
        {
            for (int i = 0; i < m_listSlot.Count; i++)
            {
                if (m_listSlot[i] != null)
                {
                    if (!m_listSlot[i].GetComponent<BaseSlot>().IsEmpty)
                    {
                        if (m_listSlot[i].GetComponent<BaseSlot>().CharItem.Template.type == type)
                        {
                            items.Add(m_listSlot[i].GetComponent<BaseSlot>().CharItem);
                        }

                    }
                }
            }
        }

        return items;
    }
     /// <summary>
     /// Same walk, matching on the template's TemplateID instead of its type.
     /// </summary>
     public List<CharItem> GetItemByTemplateID(int templateid)
    {
        List<CharItem> items = new List<CharItem>();
        if (m_listSlot.Count > 0)
        {
            for (int i = 0; i < m_listSlot.Count; i++)
            {
                if (m_listSlot[i] != null)
                {
                    if (!m_listSlot[i].GetComponent<BaseSlot>().IsEmpty)
                    {
                        if (m_listSlot[i].GetComponent<BaseSlot>().CharItem.Template.TemplateID == templateid)
                        {
                            items.Add(m_listSlot[i].GetComponent<BaseSlot>().CharItem);
                        }

                    }
                }
            }
        }

        return items;
    }
    /// <summary>
    /// Clears filled slots but keeps the slot objects and the stored array, and does not restore
    /// placeholder icons or labels.
    /// </summary>
    public void RemoveAll()
    {
        if (m_listSlot.Count > 0)
        {
            for (int i = 0; i < m_listSlot.Count; i++)
            {
                if (!m_listSlot[i].GetComponent<BaseSlot>().IsEmpty)
                {
                    m_listSlot[i].GetComponent<BaseSlot>().Clear();
                }
            }
        }
    }

    /// <summary>
    /// Destroys the slot objects and starts a new slot list, so the next Setup builds slots anew; a
    /// list bound with SetupSlot keeps its entries. Destroy is deferred to the end of the frame.
    /// </summary>
    public void Reset()
    {
        if (m_listSlot != null && m_listSlot.Count > 0)
        {
            m_listSlot.ForEach(p => { Destroy(p.gameObject); });
            m_listSlot = new List<GameObject>();
        }
    }
}
