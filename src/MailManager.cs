using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mailbox: the mail list, a mail's detail and its attachments.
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
    }

    public GameObject MailDetailPanel;
    public int CurrentPage;

    public void SetInactiveSlot()
    {
    }
}
