using UnityEngine;

/// <summary>
/// The title list: the character's titles, each with the button that uses it.
/// </summary>
public class TitleManager : MonoBehaviour
{
    private static TitleManager m_instance;

    public static TitleManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<TitleManager>()); }
    }

    public GameObject Area;
    public GameObject Perfab_Slot;

    public void CreateTitleList()
    {
        Utils.Rows(Area, Perfab_Slot, Character.Instance.Info.Titles, (TitleSlot slot, Char_Titles title) =>
        {
            slot.Info = title;
            slot.TitleName.text = title.Text;
            slot.btn_Text.text = title.IsUse ? "Đang dùng" : "Dùng";
            slot.Btn_Action.onClick.AddListener(slot.OnPointerClick);
        });
    }
}
