/*
 * Shared base for the popup builders: subclasses fill Content with rich-text lines, and
 * CloseDialogPopup closes whichever dialog GameCanvasManager currently tracks and clears that
 * slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePopup : MonoBehaviour
{
    public List<string> Content;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void CreateLine()
    {
        // Inserts a fixed divider line between sections of the popup text.
        Content.Add("――――――――――――――――――");
    }

    public void CloseDialogPopup()
    {
        if (GameCanvasManager.Instance.DlgPopup != null)
        {
            GameCanvasManager.Instance.DlgPopup.Close();
            GameCanvasManager.Instance.DlgPopup = null;
        }
    }
}
