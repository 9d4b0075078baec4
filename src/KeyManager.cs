/*
 * Turns keyboard input into game actions. OnGUI records key-down and key-up events as flags in
 * KeyPressed, and Update reads those flags and clears each one it handles, so every press acts
 * only once. Update sends keys to the open dialog first, then to the open inventory, and only then
 * to the chat box or the game canvas shortcuts. Escape always closes the current UI. Skill and
 * waypoint keys are read straight from Input and share a 300 ms cooldown held in keyUnlockTime.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class KeyManager : MonoBehaviour
{
  private static KeyManager m_instance;
  /// <summary>
  /// Holds a pressed flag for each key. It is created in Start, so it is null until then. Only
  /// registered keys can be read safely, because reading a missing key throws KeyNotFoundException.
  /// </summary>
  public Dictionary<KeyCode, bool> KeyPressed;
  /// <summary>
  /// Time in milliseconds, from mSystem.currentTimeMillis, before which skill and waypoint keys are
  /// ignored.
  /// </summary>
  private long keyUnlockTime;

  public static KeyManager Instance
  {
    get
    {
      // Finds the instance on first use when Start has not yet set it.
      return m_instance ?? (m_instance = FindObjectOfType<KeyManager>());
    }
  }

  void Start()
  {
    keyUnlockTime = mSystem.currentTimeMillis();
    m_instance = FindObjectOfType<KeyManager>();
    // Must come before RegisterKeyCode, which fills this dictionary.
    KeyPressed = new Dictionary<KeyCode, bool>();
    RegisterKeyCode();
  }

  // Update is called once per frame
  void Update()
  {
    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
    {
      if (Input.GetKeyDown(KeyCode.Escape))
      {
        // On mobile the Escape key opens an exit confirmation box whose two buttons close the game
        // or close the box. The Escape flag is still handled later in this frame.
        DialogMsg.Instance.ShowMessageBox("Bạn thật sự muốn thoát game?", new List<ActionListenerInfo>()
        {
          new ActionListenerInfo() {label = "Đồng ý", action = EnumIActionListener.CLOSE_GAME },
          new ActionListenerInfo() {label = "Hủy", action = EnumIActionListener.CLOSE_MSG_BOX }
        }, true, true, TextAlignmentOptions.Center);
      }
    }

    // A dialog takes keys before the inventory, and the game canvas gets keys only when neither is
    // open.
    if(LoadSceneManager.Instance.IsActiveGame)
    {
      if (DialogMsg.Instance.DialogPanel.activeSelf)
      {
        DialogMsg.Instance.CheckKey();
      }
      else if (GameCanvasManager.Instance.Inventory.IsShow)
      {
        GameCanvasManager.Instance.Inventory.CheckKey();
      }
      else
      {
        checkInput();
      }

      // Runs whatever panel handled the other keys.
      CheckEscKey();
    }
  }

  private void OnGUI()
  {
    if(LoadSceneManager.Instance.IsActiveGame)
    {
      CheckPresskey();
    }
  }

  public void RegisterKeyCode()
  {
    // Each Add throws ArgumentException if the key is already present, so this must run only once
    // for each dictionary.
    KeyPressed.Add(KeyCode.F1, false);
    KeyPressed.Add(KeyCode.F2, false);
    KeyPressed.Add(KeyCode.Escape, false);
    KeyPressed.Add(KeyCode.LeftArrow, false);
    KeyPressed.Add(KeyCode.RightArrow, false);
    KeyPressed.Add(KeyCode.UpArrow, false);
    KeyPressed.Add(KeyCode.DownArrow, false);
    KeyPressed.Add(KeyCode.Return, false);
    KeyPressed.Add(KeyCode.KeypadEnter, false);
    KeyPressed.Add(KeyCode.M, false);
    KeyPressed.Add(KeyCode.R, false);
    KeyPressed.Add(KeyCode.C, false);
    KeyPressed.Add(KeyCode.Tab, false);
    KeyPressed.Add(KeyCode.Space, false);
  }

  
  private void CheckEscKey()
  {
    if (Instance.KeyPressed[KeyCode.Escape])
    {
      Instance.KeyPressed[KeyCode.Escape] = false;
      CheckEscapeKey();
    }
  }

  private void CheckPresskey()
  {
    if (Input.anyKeyDown && Event.current.type == EventType.KeyDown)
    {
      // Setting the value through the indexer adds any key that was not registered. Such keys
      // become flags that no handler here reads.
      KeyPressed[Event.current.keyCode] = true;
    }
    if (Event.current.type == EventType.KeyUp)
    {
      KeyPressed[Event.current.keyCode] = false;
    }
  }

  private void checkInput()
  {
    // Skips all game canvas and chat keys while no chat box exists.
    if(ChatBoxManager.Instance != null)
    {
      if (!ChatBoxManager.Instance.IsShow)
      {
        CheckKeyGameCanvas();
        CheckKeySkillShortcut();
      }
      else
      {
        // While chat is open, only Enter is handled. Other flags stay set until chat closes and
        // CheckKeyGameCanvas reads them.
        if (Instance.KeyPressed[KeyCode.Return])
        {
          Instance.KeyPressed[KeyCode.Return] = false;
          CheckEnterKey();
        }
        else if (Instance.KeyPressed[KeyCode.KeypadEnter])
        {
          Instance.KeyPressed[KeyCode.KeypadEnter] = false;
          CheckEnterKey();
        }
      }
    }
    
  }
  /// <summary>
  /// The else-if chain handles at most one flagged key per frame. If Return and F1 are both
  /// flagged, Return runs now, and F1 waits for the next frame because its flag stays true.
  /// </summary>
  public void CheckKeyGameCanvas()
  {
    if (Instance.KeyPressed[KeyCode.Return])
    {
      Instance.KeyPressed[KeyCode.Return] = false;
      CheckEnterKey();
    }
    else if (Instance.KeyPressed[KeyCode.KeypadEnter])
    {
      Instance.KeyPressed[KeyCode.KeypadEnter] = false;
      CheckEnterKey();
    }
    else if (Instance.KeyPressed[KeyCode.F1])
    {
      Instance.KeyPressed[KeyCode.F1] = false;
      // F1 toggles the inventory. It opens through ClickInventory and closes through
      // OpenInventory(false).
      if (!InventoryManager.Instance.IsShow)
      {
        InventoryManager.Instance.ClickInventory(true);
      }
      else
      {
        InventoryManager.Instance.OpenInventory(false);
      }
    }
    else if (Instance.KeyPressed[KeyCode.F2])
    {
      Instance.KeyPressed[KeyCode.F2] = false;
      InventoryManager.Instance.OpenGuildListMap(true);
    }
    else if (Instance.KeyPressed[KeyCode.Tab])
    {
      Instance.KeyPressed[KeyCode.Tab] = false;
      GameCanvasManager.Instance.FindTarget();
    }
    else if (Instance.KeyPressed[KeyCode.M])
    {
      Instance.KeyPressed[KeyCode.M] = false;
      // M closes the change-zone panel if it is showing. Otherwise it sends a request to open it.
      if (InventoryManager.Instance.IsShow_ChangeZone)
      {
        InventoryManager.Instance.OpenChangeZone(false);
      }
      else
      {
        SenderPacket.Instance.SendChangZoneRequestOpen();
      }
    }
    else if (Instance.KeyPressed[KeyCode.R])
    {
      Instance.KeyPressed[KeyCode.R] = false;
      if (!ChatBoxManager.Instance.IsShow)
      {
        ChatBoxManager.Instance.Open();
      }
    }
    else if (Instance.KeyPressed[KeyCode.Space])
    {
      Instance.KeyPressed[KeyCode.Space] = false;
      GameCanvasManager.Instance.HealthButton.UseHealth();
    }
    else if (Instance.KeyPressed[KeyCode.C])
    {
      Instance.KeyPressed[KeyCode.C] = false;
      SenderPacket.Instance.SendOpenCapsun();
    }
  }

  public void CheckKeySkillShortcut()
  {
    // The strict comparison means keys are ignored until the time is past keyUnlockTime. A
    // cooldown set at 1000 takes keys again from 1001.
    if (keyUnlockTime < mSystem.currentTimeMillis())
    {
      // Later checks overwrite index, so the highest number pressed in a frame wins. If Alpha1 and
      // Alpha3 are both pressed, index becomes 2.
      int index = -1;
      if (Input.GetKeyDown(KeyCode.Alpha1))
      {
        index = 0;
      }
      if (Input.GetKeyDown(KeyCode.Alpha2))
      {
        index = 1;
      }
      if (Input.GetKeyDown(KeyCode.Alpha3))
      {
        index = 2;
      }
      if (Input.GetKeyDown(KeyCode.Alpha4))
      {
        index = 3;
      }
      if (Input.GetKeyDown(KeyCode.Alpha5))
      {
        index = 4;
      }
      if (Input.GetKeyDown(KeyCode.Alpha6))
      {
        index = 5;
      }
      if (index != -1)
      {
        SkillShortcutSlot skillShortcutSlot = GameCanvasManager.Instance.getSkillShortcutByIndex(index);
        if (skillShortcutSlot != null)
        {
          skillShortcutSlot.UseSkill();
        }
        // The cooldown starts even when no slot exists for that index.
        keyUnlockTime = mSystem.currentTimeMillis() + 300;
      }

      // Waypoint keys are not limited to one per frame, so J, K and L pressed together each call
      // CheckWaypoint.
      if (Input.GetKeyDown(KeyCode.J))
      {
        CheckWaypoint(0);
      }
      if (Input.GetKeyDown(KeyCode.K))
      {
        CheckWaypoint(1);
      }
      if (Input.GetKeyDown(KeyCode.L))
      {
        CheckWaypoint(2);
      }
    }
  }
  /// <summary>
  /// Sends a waypoint request unless the character controller reports CheckChangMap. The 300 ms
  /// cooldown starts either way.
  /// </summary>
  private void CheckWaypoint(int waypointIndex)
  {
    if (!Character.Instance.Controller.CheckChangMap)
    {
      SenderPacket.Instance.SendNextMapWP(waypointIndex);
    }
    keyUnlockTime = mSystem.currentTimeMillis() + 300;
  }
  public void CheckEnterKey()
  {
    if (ChatBoxManager.Instance.IsShow)
    {
      ChatBoxManager.Instance.CheckKey();
    }
    else if (DialogMsg.Instance.DialogPanel.activeSelf)
    {
      DialogMsg.Instance.EnterKey();
    }
    else if (Character.Instance.SelectedTargetHeadObject != null || Character.Instance.SelectedTargetHeadObject_Temp != null)
    {
      HeadObjectInfo headObjectInfo = null;

      // A temporary target takes priority over the selected target.
      if (Character.Instance.SelectedTargetHeadObject_Temp != null)
      {
        headObjectInfo = Character.Instance.SelectedTargetHeadObject_Temp;
      }
      else
      {
        headObjectInfo = Character.Instance.SelectedTargetHeadObject;
      }

      switch (headObjectInfo.Type)
      {
        // Enemy, boss and pet targets do nothing on Enter.
        case HeadObjectInfo.HeadObjectInfoType.ENEMY:
          break;
        case HeadObjectInfo.HeadObjectInfoType.BOSS:
          break;
        case HeadObjectInfo.HeadObjectInfoType.PET:
          break;
        case HeadObjectInfo.HeadObjectInfoType.NPC:
          Character.Instance.Controller.gotoNpc(headObjectInfo.NpcInfo.ObjectNPC.GetComponent<NpcObjManage>());
          break;
        case HeadObjectInfo.HeadObjectInfoType.MOB:
          Character.Instance.Controller.GotoMob(headObjectInfo.MobInfo.ObjManage);
          break;
        case HeadObjectInfo.HeadObjectInfoType.DROP_ITEM:
          Character.Instance.Controller.GotoDropItem(headObjectInfo.ItemMap.Info);
          break;
        case HeadObjectInfo.HeadObjectInfoType.PLAYER:
          CharacterSpawnController characterSpawnController = headObjectInfo.GetComponentInParent<CharacterSpawnController>();
          Character.Instance.Info.ObjectPlayer.GetComponentInChildren<CharacterController>().DoubleClickToSpawn(characterSpawnController);
          break;
        default:
          break;
      }
    }
    else if(Character.Instance.GateClick != null)
    {
      // Uses the name of the element at index 1 of GetComponentsInChildren as the map argument.
      // That array includes the gate's own RectTransform when it has one.
      Character.Instance.GateClick.GoToMap(Character.Instance.GateClick.GetComponentsInChildren<RectTransform>()[1].name);
    }
  }

  private void CheckEscapeKey()
  {
    GameCanvasManager.Instance.CloseCurrentOpenUI();
  }
}
