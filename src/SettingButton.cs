/*
 * Handles one entry of the settings tab: its Type selects what Click does, from opening panels and
 * sending requests to flipping the virtual keyboard, audio and attack effect switches. The label
 * text set in the scene is saved as the title on Start. After every click, ShowState rebuilds
 * switch labels as that title plus an on or off word, so the text never collects repeated
 * suffixes.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// One row of the settings tab: a click does what its type stands for, and the switches show whether
/// they are on.
/// </summary>
public class SettingButton : MonoBehaviour
{
    public SettingButtonType Type;
    public TextMeshProUGUI Label;

    private string m_title;
    /// <summary>
    /// Local state of the virtual keyboard switch, starting on; unlike the audio and effect
    /// switches, it is not written to PlayerPrefs.
    /// </summary>
    private bool m_virtualBoard = true;

    void Start()
    {
        // The title must be captured before ShowState first appends the state to the label.
        m_title = Label.text;
        ShowState();
    }

    // Highlights this row alone, as the arrow keys select it.
    public void Active()
    {
        // Every row in the scene is reset to the inactive color before this one is colored, so
        // exactly one row appears selected.
        foreach (SettingButton row in FindObjectsOfType<SettingButton>())
        {
            ColorUtility.TryParseHtmlString("#004421", out Color off);
            row.Label.color = off;
        }
        ColorUtility.TryParseHtmlString("#FCFF00", out Color on);
        Label.color = on;
    }

    public void Click()
    {
        switch (Type)
        {
            case SettingButtonType.CHANGE_ZONE:
                SenderPacket.Instance.SendChangZoneRequestOpen();
                break;
            case SettingButtonType.REGISTER:
                // Asks for confirmation first: the yes button sends REGISTER_REQUEST to
                // DialogMsg.doAction, and the no button only closes the box.
                DialogMsg.Instance.ShowMessageBox("Đăng ký tài khoản cho nhân vật này?", new System.Collections.Generic.List<ActionListenerInfo>
                {
                    new ActionListenerInfo { label = "Có", action = EnumIActionListener.REGISTER_REQUEST },
                    new ActionListenerInfo { label = "Không", action = EnumIActionListener.CLOSE_MSG_BOX }
                }, true, true);
                break;
            case SettingButtonType.WORLD_CHAT:
                ChatBoxManager.Instance.OpenWorldChat();
                break;
            case SettingButtonType.ACCOUNT:
                InventoryManager.Instance.OpenAccountInfo(true);
                break;
            case SettingButtonType.VIRTUALBOARD:
                m_virtualBoard = !m_virtualBoard;
                GameCanvasManager.Instance.SetShowHideVirtualBoard(m_virtualBoard);
                break;
            case SettingButtonType.ONOFF_AUDIO:
                SoundManager.Instance.IsActive = !SoundManager.Instance.IsActive;
                // Saved as lowercase true or false under this key, the same form used for the
                // attack effect switch.
                PlayerPrefs.SetString("OnOffAudio", SoundManager.Instance.IsActive.ToString().ToLower());
                break;
            case SettingButtonType.ONOFF_AUTO:
                SenderPacket.Instance.SendAuto();
                break;
            case SettingButtonType.DISCIPLE:
                InventoryManager.Instance.OpenDisciplePanel(true);
                break;
            case SettingButtonType.RELOGIN:
                GameCanvasManager.Instance.ReLogin();
                break;
            case SettingButtonType.ONOFF_ATTACK_EFFECT:
                LoadGame.Instance.IsActiveEffect = !LoadGame.Instance.IsActiveEffect;
                PlayerPrefs.SetString("OnOffAttackEffect", LoadGame.Instance.IsActiveEffect.ToString().ToLower());
                break;
        }
        // Runs after every type; rows that are not switches keep their label unchanged.
        ShowState();
    }

    private void ShowState()
    {
        switch (Type)
        {
            case SettingButtonType.VIRTUALBOARD:
                Label.text = m_title + OnOff(m_virtualBoard);
                break;
            case SettingButtonType.ONOFF_AUDIO:
                Label.text = m_title + OnOff(SoundManager.Instance.IsActive);
                break;
            case SettingButtonType.ONOFF_ATTACK_EFFECT:
                Label.text = m_title + OnOff(LoadGame.Instance.IsActiveEffect);
                break;
        }
    }

    private static string OnOff(bool on)
    {
        return on ? ": Bật" : ": Tắt";
    }
}
