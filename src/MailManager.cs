/*
 * Drives the mailbox UI from server replies: Open and the page buttons change CurrentPage and
 * request that page, and ShowList then rebuilds the rows and opens the list panel. ShowDetail
 * stores the opened mail in m_mail, and the gold, attachment and delete actions take its id from
 * there, so they need a detail to have been shown first. The selected-row actions instead collect
 * ids from the checkboxes of the rows on the current page. UpdateSlot refreshes a single row in
 * place.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The mailbox: the mail list by pages, with rows to select; a mail's detail with its gold and gems
/// and its attachments; taking them and deleting mails, one or the selected.
/// </summary>
public class MailManager : MonoBehaviour
{
    private static MailManager m_instance;

    public static MailManager Instance
    {
        get { return m_instance ?? (m_instance = FindObjectOfType<MailManager>()); }
    }

    public class MailAttachItem
    {
        public int Id { get; set; }
        public int TemplateId { get; set; }
        public int BagType { get; set; }
        public int Count { get; set; }
        public int Place { get; set; }
        public bool IsBind { get; set; }
        public double SellGold { get; set; }
        public double SellGem { get; set; }
        public List<ItemOptions> Options { get; set; }
        public Template Template { get; set; }
    }

    public class UserMail
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Sender { get; set; }
        public string Content { get; set; }
        public long Gold { get; set; }
        public long Gem { get; set; }
        public List<MailAttachItem> Attachments { get; set; } = new List<MailAttachItem>();
    }

    public GameObject MailDetailPanel;
    /// <summary>
    /// 1-based page number; page requests are sent with no argument, and this field is the only
    /// page value changed before each one.
    /// </summary>
    public int CurrentPage;
    public GameObject AreaMail;
    public GameObject Perfab_Mail;
    public TextMeshProUGUI TxtPage;
    public TextMeshProUGUI DetailTitle;
    public TextMeshProUGUI DetailContent;
    public TextMeshProUGUI DetailGold;
    public GameObject AreaAttach;
    public GameObject Perfab_Attach;

    /// <summary>
    /// Rows for the page on screen, matched to mails by MailId.
    /// </summary>
    private List<Slot_MailList> m_rows = new List<Slot_MailList>();
    /// <summary>
    /// The mail last shown in detail; null until ShowDetail runs.
    /// </summary>
    private UserMail m_mail;

    // The mailbox button asks for the first page.
    public void Open()
    {
        CurrentPage = 1;
        SenderPacket.Instance.SendMailChangePage();
    }

    /// <summary>
    /// A page of the mail list (page, page count, mails), shown with the list.
    /// </summary>
    public void ShowList(int page, int pages, List<UserMail> mails)
    {
        // The page in the reply replaces CurrentPage, so the label and later page requests follow
        // what was received; page 2 of 5 shows 2/5.
        CurrentPage = page;
        TxtPage.text = page + "/" + pages;
        m_rows.ForEach(row => Destroy(row.gameObject));
        m_rows = mails.Select(mail =>
        {
            Slot_MailList row = Instantiate(Perfab_Mail, AreaMail.transform).GetComponent<Slot_MailList>();
            row.MailId = mail.Id;
            // Each row's checkbox updates that row's own selection state, which Selected reads
            // later.
            row.Cb_Selected.onValueChanged.AddListener(on => row.OnChangeValue());
            Fill(row, mail);
            return row;
        }).ToList();
        // The list panel is opened only if no open panel group already contains it, so changing
        // pages does not open it again.
        if (!InventoryManager.Instance.ListOpenPanel.Any(group => group.Contains(InventoryManager.Instance.Panel_MailList)))
        {
            InventoryManager.Instance.OpenMailList(true);
        }
    }

    // A row changed by what the player took from its mail.
    public void UpdateSlot(UserMail mail)
    {
        // Mails not on the current page have no row, and for them the update is dropped.
        Slot_MailList row = m_rows.FirstOrDefault(r => r.MailId == mail.Id);
        if (row != null)
        {
            Fill(row, mail);
        }
    }

    public void NextPage()
    {
        CurrentPage++;
        SenderPacket.Instance.SendMailChangePage();
    }

    public void PreviousPage()
    {
        // Page 1 is the lower bound; on page 1 nothing is sent.
        if (CurrentPage > 1)
        {
            CurrentPage--;
            SenderPacket.Instance.SendMailChangePage();
        }
    }

    /// <summary>
    /// The mail opened: its text, gold and gems, and one slot an attachment.
    /// </summary>
    public void ShowDetail(UserMail mail)
    {
        m_mail = mail;
        DetailTitle.text = mail.Title;
        DetailContent.text = mail.Content;
        DetailGold.text = Utils.DocSoGold(mail.Gold) + " vàng, " + Utils.DocSoGold(mail.Gem) + " ngọc";
        // Destroy takes effect at the end of the frame, so childCount does not shrink while this
        // loop runs and every old slot is removed.
        for (int i = 0; i < AreaAttach.transform.childCount; i++)
        {
            Destroy(AreaAttach.transform.GetChild(i).gameObject);
        }
        mail.Attachments.ForEach(item =>
        {
            // Each attachment's template and option definitions are looked up from ModelManager by
            // id before its slot is built; a null option list becomes an empty one so the loop
            // below always has a list.
            item.Template = ModelManager.Instance.GetTemplateById(item.TemplateId);
            item.Options = item.Options ?? new List<ItemOptions>();
            // Each option's Options object is replaced with the one ModelManager returns for its
            // ID.
            item.Options.ForEach(option => option.Options = ModelManager.Instance.GetOptionById(option.Options.ID));
            Slot_MailAttach slot = Instantiate(Perfab_Attach, AreaAttach.transform).GetComponent<Slot_MailAttach>();
            slot.Item = item;
            slot.Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + item.Template.iconID);
            slot.bgCount.SetActive(item.Count > 1);
            // Counts of 1 or less show no badge and empty text; a count of 3 shows x3.
            slot.Count.text = item.Count > 1 ? "x" + item.Count : "";
        });
        InventoryManager.Instance.OpenMailDetail(true);
    }

    public void TakeGoldGem()
    {
        SenderPacket.Instance.SendGetGoldGem(m_mail.Id);
    }

    public void TakeAttach()
    {
        // Unlike the other detail actions, this request carries no mail id.
        SenderPacket.Instance.SendGetAttach();
    }

    public void TakeAllAttach()
    {
        SenderPacket.Instance.SendGetAllAttach(m_mail.Id);
    }

    public void Delete()
    {
        SenderPacket.Instance.SendDeleteMail(m_mail.Id);
    }

    // The list's actions on the selected rows; with none selected they send nothing.
    public void TakeSelected()
    {
        List<int> ids = Selected();
        if (ids.Count > 0)
        {
            SenderPacket.Instance.SendGetAllAttach(ids);
        }
    }

    public void DeleteSelected()
    {
        List<int> ids = Selected();
        if (ids.Count > 0)
        {
            SenderPacket.Instance.SendDeleteListMail(ids);
        }
    }

    public void SetInactiveSlot()
    {
        m_rows.ForEach(row => row.Inactive());
    }

    private List<int> Selected()
    {
        // Ids of the checked rows on the current page, in row order.
        return m_rows.Where(row => row.IsSelected).Select(row => row.MailId).ToList();
    }

    /// <summary>
    /// Shared by ShowList and UpdateSlot, so a row always shows the title and sender of the mail
    /// object it holds.
    /// </summary>
    private static void Fill(Slot_MailList row, UserMail mail)
    {
        row.MailInfo = mail;
        row.Title.text = mail.Title;
        row.Sender.text = mail.Sender;
    }
}
