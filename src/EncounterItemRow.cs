/*
 * Builds one row of the encounter reward track: four item slots filled from Encounter.Reward, a
 * row number, and a claim button. The button's state comes from the gift check list, and Encounter
 * must be set before CreateSlot is called. CreateSlot takes a zero-based index, while the click
 * handler claims level RownIndex + 1, so the two must match.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static ReceivePacketHandler;

public class EncounterItemRow : MonoBehaviour
{
    [SerializeField] private GameObject m_ObjArea;
    [SerializeField] private GameObject m_ObjSlot;
    public List<EncounterItemSlot> Items;
    public EncounterItemSlot AwarItems;
    public GiftEncounter Encounter;
    public Button BtnGetAward;
    public bool CanGetAward;
    public TextMeshProUGUI Count;
    public TextMeshProUGUI TextButton;
    public int RownIndex;
    public RectTransform uiElement;
    // Use this for initialization
    void Start()
    {
        CanGetAward = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CreateSlot(int rowIndex)
    {
        // Converts the index to a one-based level: index 0 becomes level 1 and is shown as "01".
        rowIndex++;
        Items = new List<EncounterItemSlot>();
        // The row always has four slots. Slots past the reward count keep a hidden icon and empty
        // text.
        for (int i = 0; i < 4; i++)
        {
            EncounterItemSlot slot = Instantiate(m_ObjSlot, m_ObjArea.transform).GetComponentInChildren<EncounterItemSlot>();
            slot.Icon.enabled = false;
            slot.Count.text = "";
            if (i < Encounter.Reward.Count)
            {
                Reward reward = Encounter.Reward[i];
                if (reward != null)
                {
                    slot.Template = ModelManager.Instance.GetTemplateById(reward.TemplateID);
                    slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + slot.Template.iconID);
                    slot.Item = reward;
                    slot.Icon.enabled = true;
                }
            }
            Items.Add(slot);
        }
        Count.text = rowIndex.ToString("00");
        BtnGetAward.interactable = false;
        TextButton.text = "Chưa nhận";
        // An entry for this level that is checked marks the row claimed and ends the loop. A
        // checked entry for the previous level enables claiming once its TimeGift date is today or
        // earlier by the device clock. The claimed state wins in any list order: it disables the
        // button even after an earlier entry enabled it.
        if (ModelManager.Instance.AllItemTemplate.GiftCheckList != null)
        {
            foreach (GiftCheck g in ModelManager.Instance.AllItemTemplate.GiftCheckList)
            {
                if (rowIndex == g.Level && g.Check == true)
                {
                    TextButton.text = "Đã nhận";
                    BtnGetAward.interactable = false;
                    break;
                }
                else if (rowIndex - 1 == g.Level && g.Check == true)
                {
                    if (g.TimeGift.Date <= DateTime.Now.Date)
                    {
                        TextButton.text = "Nhận";
                        BtnGetAward.interactable = true;
                    }
                }
            }
        } else
        {
            // With no check list, only level 1 can be claimed.
            if (rowIndex == 1)
            {
                TextButton.text = "Nhận";
                BtnGetAward.interactable = true;
            }
        }
    }

    public void UpdateCount()
    {
       
    }

    public void BtnGetEnterCountAwardClick()
    {
        // Sends level RownIndex + 1, with 1 as the first argument. The button is then locked and
        // labelled claimed without waiting for a reply.
        SenderPacket.Instance.SendEncounterGetAward(1, RownIndex + 1);
        BtnGetAward.interactable = false;
        TextButton.text = "Đã nhận";
    }


}
