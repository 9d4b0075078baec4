/*
 * Routes every server message for the game client to the code that reads its payload and updates
 * shared game state. onMessage checks the raw command against two numeric cases: a resource
 * download exchange and a server message. Every message then also passes through a second switch
 * on the command cast to eTcpClientType. Each case reads fields from message.Reader in a fixed
 * order, so that order must match the sender's layout. The results go into singletons such as
 * Character, ZoneManager, ModelManager, LoadSceneManager and Rms, and changes to scene objects are
 * sometimes queued onto the main thread. The connection callbacks show an error dialog or forward
 * to mSystem, and a static helper splits strings recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TCP_CLIENT.Base;
using UnityEngine;

/// <summary>
/// Implements IMessageHandler. onMessage handles each received message, and the three on* methods
/// react to changes in connection state.
/// </summary>
public class ReceivePacketHandler : IMessageHandler
{
    /// <summary>
    /// Reads the payload sequentially from message.Reader. A case that skips a field or reads it
    /// with the wrong width misreads every field after it in that message.
    /// </summary>
    public void onMessage(Message message)
    {

        // Runs before the typed switch below. A command matched here is still looked up again in
        // the enum switch afterwards.
        switch (message.Command)
        {
            // Resource sync exchange, driven by a leading action byte: 0 compares versions, 1
            // starts a download, 2 carries one file, and 3 finishes. Each action is tested with
            // its own if, so only the matching block runs.
            case -74:
                sbyte action = message.Reader.ReadByte();
                Res.Log("action = " + action);
                if (action == 0)
                {
                    // The server's resource version is compared with the one that action 3 saved
                    // locally under "ResVersion".
                    int serverVersion = message.Reader.ReadInt();
                    string savedVersion = Rms.loadRMSString("ResVersion");
                    // A missing or empty saved value becomes -1, so a first run never counts as up
                    // to date. A saved value that is not a number makes int.Parse throw.
                    int localVersion = string.IsNullOrEmpty(savedVersion) ? -1 : int.Parse(savedVersion);


                    // When the versions match, this block only logs. It sends nothing further from
                    // here.
                    if (localVersion != -1 && localVersion == serverVersion)
                    {
                        Res.Log("login ngay");

                    }

                }

                // Action 1 requests the files that GET_FILE_LIST marked as needing a download.
                if (action == 1)
                {
                    // Only file names are sent, so the FileList entries are reduced to their
                    // FileName values.
                    List<string> _listFiles = new List<string>();
                    if (LoadSceneManager.Instance.FileListNeedDownload.Count > 0)
                    {
                        LoadSceneManager.Instance.FileListNeedDownload.ForEach((p) =>
                                {
                                    _listFiles.Add(p.FileName);
                                }
                            );
                    }

                    // The short that follows the action byte goes to Rms.StartDownload, the same
                    // call that GET_ALLTEMPLATE makes with its count of missing files.
                    Rms.StartDownload(message.Reader.ReadShort());

                    // Names are joined with "|", so files "a.png" and "b.png" are requested as
                    // "a.png|b.png". An empty list produces an empty string.
                    Service.Instance.getResource(2, null, String.Join("|", _listFiles));

                }
                // Action 2 delivers one file as a path, a length and that many bytes, and it
                // updates the download progress.
                if (action == 2)
                {
                    // If any read or save below throws, the rest of this file's handling is
                    // skipped, including the progress update.
                    try
                    {
                        Rms.isLoadingData = true;
                        // The counter goes up before the payload is parsed, so a file that later
                        // fails or is skipped by name still counts toward progress.
                        Rms.filesReceived++;

                        // Integer percentage. With 3 of 8 files received, 300 / 8 gives 37. The
                        // result depends on filesTotal having been set by the earlier
                        // StartDownload call.
                        Rms.percent = Rms.filesReceived * 100 / Rms.filesTotal;

                        // Only the last "/"-separated segment is kept as the name. For
                        // "data/icons\\item_5" that gives "icons\\item_5".
                        string[] arr = Res.split(message.Reader.ReadUTF(), "/", 0);
                        string fileName = arr[arr.Length - 1];
                        // Anything up to the last backslash is also removed, so "icons\\item_5"
                        // becomes "item_5". When there is no backslash, LastIndexOf returns -1 and
                        // Substring(0) keeps the whole name.
                        fileName = fileName.Substring(fileName.LastIndexOf('\\') + 1);
                        // A length-prefixed byte block follows the path, and exactly length bytes
                        // are read into data.
                        int length = message.Reader.ReadInt();
                        sbyte[] data = new sbyte[length];
                        message.Reader.Read(ref data, 0, length);
                        // Names that are empty, "." or ".." are never written through Rms.saveRMS.
                        // They still count toward progress.
                        if (fileName.Length > 0 && fileName != "." && fileName != "..")
                        {
                            Rms.saveRMS(fileName, data);
                        }
                        // The shared percent goes to the download screen after every file,
                        // including skipped names.
                        Download.Instance.setPercent(Rms.percent);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Action 3 ends the sync. The new version is stored first, so a later action 0
                // with the same number takes the matching branch.
                if (action == 3)
                {
                    int version = message.Reader.ReadInt();
                    Res.Log("last version= " + version);
                    Rms.saveRMSString("ResVersion", version + "");
                    // The version is saved and getResource(3) is called before the file list is
                    // read from the payload.
                    Service.Instance.getResource(3);

                    // The server's full file list arrives as JSON and becomes FileList_Server.
                    // Utils.CreateFileVersion is called right after it is set.
                    LoadSceneManager.Instance.FileList_Server = JsonConvert.DeserializeObject<List<FileList>>(message.Reader.ReadObject());
                    Utils.CreateFileVersion();
                    mSystem.gcc();
                    // After the download, the client reports ready and LoadSceneManager is told
                    // the download is done. These two calls come last, after all the state above
                    // has been stored.
                    SenderPacket.Instance.SendClientReady();
                    LoadSceneManager.Instance.DownloadDone();
                }

                break;

            case -60:
                // Command -60 carries one UTF string, which is passed straight to Service.getMess.
                Service.Instance.getMess(message.Reader.ReadStringUTF());
                break;

        }



        // Every message is also cast to eTcpClientType, including those the raw switch above
        // already handled.
        eTcpClientType Cmd = (eTcpClientType)message.Command;
        switch (Cmd)
        {

            // GET_ALLTEMPLATE loads every item template, works out which icon files are missing
            // locally, checks the client version, and then either downloads the missing files or
            // reports ready.
            case eTcpClientType.GET_ALLTEMPLATE:
                ModelManager.Instance.AllItemTemplate = JsonConvert.DeserializeObject<Model_AllTemplate>(message.Reader.ReadObject());

                List<Template> needsDownloadIconItem = new List<Template>();
                string vsTemplate = "";
                // A template can be added to needsDownloadIconItem once for its icon and once per
                // missing sub-file, so the list counts missing files rather than templates.
                foreach (var item in ModelManager.Instance.AllItemTemplate.Templates)
                {
                    // Icons are expected at Rms.dataPath + "/item_" + iconID, which is the same
                    // name used in the request string.
                    if (!System.IO.File.Exists(Rms.dataPath + "/" + "item_" + item.iconID))
                    {
                        needsDownloadIconItem.Add(item);
                        vsTemplate += "item_" + item.iconID + "|";
                    }
                    
                    string[] arrChildren = new string[] { };
                    // subName holds extra file names separated by "|". Each one is checked under
                    // dataPath and added to the request on its own. For iconID 12 missing and
                    // subName "a|b" with only "b" missing, vsTemplate becomes "item_12|b|" and the
                    // list holds the template twice.
                    if (!string.IsNullOrEmpty(item.subName))
                    {
                        arrChildren = item.subName.Split('|');
                        for (int i = 0; i < arrChildren.Length; i++)
                        {
                            if (!System.IO.File.Exists(Rms.dataPath + "/" + arrChildren[i]))
                            {
                                vsTemplate += arrChildren[i] + "|";
                                needsDownloadIconItem.Add(item);
                            }
                        }

                    }

                }
                
                // The highest allowed client version is chosen by platform name from the server
                // config. Platforms not listed here leave versionMax as an empty string.
                var versionBundle = GameCanvasManager.Instance.GetBundleVersion();
                string versionMax = "";
                var currentPlatform = Application.platform;
                switch (currentPlatform.ToString())
                {
                    case "Android":
                        versionMax = ServerConfigManager.Instance.FindServerConfig("CLIENT_VERSION_ANDROID").Value;
                        break;
                    case "IPhonePlayer":
                        versionMax = ServerConfigManager.Instance.FindServerConfig("CLIENT_VERSION_IOS").Value;
                        break;
                    case "WindowsPlayer":
                    case "LinuxPlayer":
                    case "OSXPlayer":
                    case "WindowsEditor":
                    case "OSXEditor":
                    case "LinuxEditor":
                        versionMax = ServerConfigManager.Instance.FindServerConfig("CLIENT_VERSION_PC").Value;
                        break;

                }

                // If Utils.Checkversion fails, the update dialog is shown and return leaves
                // onMessage entirely. No download is started and SendClientReady is not sent.
                if (!Utils.Checkversion(versionBundle, versionMax))
                {
                    DialogMsg.Instance.ShowMessageBox("Đã có phiên bản mới, hãy cập nhật game trước khi chơi", new List<ActionListenerInfo>()
                {
                    new ActionListenerInfo(){action = EnumIActionListener.NEW_VERSION_UPDATE}
                }, true, true);
                    return;
                }


                if (needsDownloadIconItem.Count > 0)
                {
                    // The count passed here is the number of missing files, which matches how many
                    // were added to needsDownloadIconItem.
                    Rms.StartDownload(needsDownloadIconItem.Count);
                    // Drops the trailing "|" left by the loop, so "item_12|b|" is sent as
                    // "item_12|b". Count > 0 guarantees the string is non-empty, so the Substring
                    // length is never negative.
                    Service.Instance.getResource(2, null, vsTemplate.Substring(0, vsTemplate.Length - 1));
                }
                else
                {
                    // With nothing missing, the client reports ready at once.
                    SenderPacket.Instance.SendClientReady();
                }

                break;

            // GET_FILE_LIST rebuilds FileListNeedDownload from scratch, so an earlier result is
            // never carried over. It holds server entries that differ by CheckSum from the local
            // copy, plus server entries with no local counterpart. Local files that the server no
            // longer lists are left alone. Example: local {a:1, b:2} and server {a:1, b:3, c:5}
            // give [b(3), c(5)].
            case eTcpClientType.GET_FILE_LIST:
                var _fileList = JsonConvert.DeserializeObject<List<FileList>>(message.Reader.ReadObject());
                LoadSceneManager.Instance.FileListNeedDownload =new List<FileList>();
                //so sánh
                //client: folder/file
                // 1. server file vừa nhiều hơn, cần download: 
                //2. file trùng tên nhưng version mới hơn: file lỗi thời, add vào danh sách cần download
                LoadSceneManager.Instance.FileList_Local.ForEach((file) =>
                {
                   // If the server list repeats a name, FirstOrDefault uses the first entry. The
                   // server entry, not the local one, is queued, so the download uses the server's
                   // checksum.
                   var compare= _fileList.Where(p => p.FileName == file.FileName).FirstOrDefault();
                   if (compare != null)
                   {
                       if (file.CheckSum != compare.CheckSum)
                       {
                           LoadSceneManager.Instance.FileListNeedDownload.Add(compare);
                       }
                   }
                });
               
                //a. file chưa tồn tại
                _fileList.ForEach((p) =>
                {
                    // This second pass adds server files with no local entry of the same name.
                    // Files already queued in the first pass always have a local match, so they
                    // are not added twice.
                    var getfile = LoadSceneManager.Instance.FileList_Local.Where(file => file.FileName == p.FileName).FirstOrDefault();
                    if (getfile == null)
                    {
                        Debug.Log("add need download "+p.FileName);
                        LoadSceneManager.Instance.FileListNeedDownload.Add(p);
                    }
                });
                
                // Any pending file shows a loading screen and a confirmation dialog whose single
                // button carries DOWNLOAD_RESOURCE_COMFIRM. With nothing pending, the first scene
                // opens directly.
                if (LoadSceneManager.Instance.FileListNeedDownload.Count > 0)
                {
                  
                    GameCanvasManager.Instance.ShowLoading();
                    DialogMsg.Instance.ShowMessageBox("Đã có tài nguyên game mới, bạn cần cập nhật để tiếp tục chơi, đồng ý chứ?", new List<ActionListenerInfo>()
                {
                    new ActionListenerInfo(){label = "Đồng ý", action = EnumIActionListener.DOWNLOAD_RESOURCE_COMFIRM }
                }, true, true);
                }
                else
                {
                    LoadSceneManager.Instance.OpenCloseFisrtScene(true);
                }

                break;
            // GET_CHARINFO builds the local player. Info.Skills is itself a JSON string, so it is
            // deserialized a second time into the skill list.
            case eTcpClientType.GET_CHARINFO:
                Character.Instance.Info = JsonConvert.DeserializeObject<Model_CharInfo>(message.Reader.ReadObject());
                Character.Instance.Skills = JsonConvert.DeserializeObject<List<SkillCharacter>>(Character.Instance.Info.Skills);
                // The main character object is created before SendLoadCharDone and the quest-tip
                // check, and the two skill panels are built last, after Skills is set.
                LoadGame.Instance.CreateMainCharacterObj();
                SenderPacket.Instance.SendLoadCharDone();
                GameCanvasManager.Instance.CheckQuestTips();
               
                
                InventoryManager.Instance.CreateSkillPanel();
                InventoryManager.Instance.CreateSkillSpecialPanel();
                break;
            // UPDATE_CHARINFO replaces the local player's info with a freshly deserialized copy.
            // It requires Character.Instance.Info to already exist.
            case eTcpClientType.UPDATE_CHARINFO:
                var cInfo = JsonConvert.DeserializeObject<Model_CharInfo>(message.Reader.ReadObject());
                // ObjectPlayer is copied from the current Info onto the new one, so the existing
                // scene object stays linked after the replacement.
                cInfo.ObjectPlayer = Character.Instance.Info.ObjectPlayer;
                Character.Instance.Info = cInfo;

                // The skills are re-parsed from the new Info before the shortcut bar and skill
                // panels are refreshed.
                var newSkill = JsonConvert.DeserializeObject<List<SkillCharacter>>(Character.Instance.Info.Skills);
                Character.Instance.Skills = newSkill;
                GameCanvasManager.Instance.UpdateSkillShortCut();
                Character.Instance.Controller.SetPosition();
                SenderPacket.Instance.SendLoadCharDone();
                DialogMsg.Instance.ClearButton();
                GameCanvasManager.Instance.CheckQuestTips();
                Debug.Log("eTcpClientType.UPDATE_CHARINFO");
                InventoryManager.Instance.CreateSkillPanel();
                InventoryManager.Instance.CreateSkillSpecialPanel();
                break;
            case eTcpClientType.GET_CHARINFO_SPAWN:
                // GET_CHARINFO_SPAWN adds another character in the zone from a JSON
                // Model_CharInfo.
                ZoneManager.Instance.AddSpawn(JsonConvert.DeserializeObject<Model_CharInfo>(message.Reader.ReadObject()));
                break;

            case eTcpClientType.GET_CHARINFO_DISCIPLE:
                ZoneManager.Instance.AddDisciple(JsonConvert.DeserializeObject<Model_CharInfo>(message.Reader.ReadObject()));
                break;
            case eTcpClientType.GET_CHARINFO_DISCIPLE_INFO:
                // Two JSON objects arrive in a fixed order: the disciple's skill list first, then
                // its info. After that, the avatar, head status and skill panel are refreshed and
                // the disciple button is shown.
                Character.Instance.DiscipleSKill= JsonConvert.DeserializeObject<List<SkillCharacter>>(message.Reader.ReadObject());
                Character.Instance.DiscipleInfo = JsonConvert.DeserializeObject<Model_CharInfo>(message.Reader.ReadObject());
                CharacterStatus.Instance.LoadDiscileAvatar();
                CharacterStatus.Instance.updateDiscipleHeadStatus();
                InventoryManager.Instance.CreateDiscipleSkillPanel();
                GameCanvasManager.Instance.DiscipleButton.gameObject.SetActive(true);
                break;
            case eTcpClientType.GET_CHARINFO_PET:
                break;
            case eTcpClientType.GET_CHARINFO_BOSS:
                ZoneManager.Instance.AddBoss(JsonConvert.DeserializeObject<Model_CharInfo>(message.Reader.ReadObject()));
                break;
            case eTcpClientType.CHAR_OUT_ZONE:
                // CHAR_OUT_ZONE carries one int, the id of the character to remove from the zone.
                int CharId = message.Reader.ReadInt();
                ZoneManager.Instance.RemoveSpawn(CharId);
                break;

            // CHAR_ITEM sends a bag's contents: a bag type byte, the bag capacity (MaxSize), then
            // Length entries.
            case eTcpClientType.CHAR_ITEM:
                eBagType BagType = (eBagType)message.Reader.ReadByte();
                int MaxSize = message.Reader.ReadInt();
                int Length = message.Reader.ReadInt();
                // Slots are indexed by each item's Place, and slots that receive no item stay
                // null. A Place outside 0..MaxSize-1 makes the assignment at the end of the loop
                // throw. Example: MaxSize 20 with entries at Place 0 and 7 gives an array of 2
                // items and 18 nulls.
                CharItem[] items = new CharItem[MaxSize];
                for (int i = 0; i < Length; i++)
                {
                    CharItem item = null;
                    int Id = message.Reader.ReadInt();
                    // An Id of -1 marks an empty entry with no further fields, so nothing else is
                    // read for it.
                    if (Id != -1)
                    {
                        item = new CharItem();
                        item.Id = Id;
                        item.TemplateId = message.Reader.ReadInt();
                        item.BagType = message.Reader.ReadInt();
                        item.Count = message.Reader.ReadInt();
                        item.Place = message.Reader.ReadInt();
                        item.IsBind = message.Reader.ReadBool();
                        item.SellGold = message.Reader.ReadDouble();
                        item.SellGem = message.Reader.ReadDouble();
                        item.StrengthenLevel = message.Reader.ReadInt();
                        item.Options = new List<ItemOptions>();
                        // Each option is an (id, value) pair of ints, and the id is resolved to
                        // its definition through ModelManager.GetOptionById.
                        int optionCount = message.Reader.ReadInt();
                        for (int j = 0; j < optionCount; j++)
                        {
                            int IdOption = message.Reader.ReadInt();
                            int Value = message.Reader.ReadInt();
                            ItemOptions ItemOption = new ItemOptions();
                            ItemOption.Options = ModelManager.Instance.GetOptionById(IdOption);
                            ItemOption.Value = Value;
                            item.Options.Add(ItemOption);
                        }
                        item.Holes = new List<int>();
                        // A hole count is followed by that many ints.
                        int holeCount = message.Reader.ReadInt();
                        for (int k = 0; k < holeCount; k++)
                        {
                            item.Holes.Add(message.Reader.ReadInt());
                        }
                        item.CoolDown = message.Reader.ReadDouble();
                        // The creation time arrives as a long of .NET DateTime ticks and is
                        // rebuilt with the DateTime(long) constructor.
                        long CreatedTimeTicks = message.Reader.ReadLong();
                        item.CreatedTime = new DateTime(CreatedTimeTicks);
                        item.ValidDate = message.Reader.ReadInt();
                        item.RarityID = message.Reader.ReadInt();
                        // The item's template is looked up after all of its fields are read, then
                        // the item is stored at its Place.
                        item.Template = ModelManager.Instance.GetTemplateById(item.TemplateId);
                        items[item.Place] = item;
                    }
                }
                switch (BagType)
                {
                    case eBagType.MAIN:
                        // The main bag feeds three views. MainBag_Right and ExchangeGiveBag each
                        // get their own copy from CloneBag, and MainBag_Left gets the original
                        // array.
                        var bagMain = Character.Instance.CloneBag(items, MaxSize);
                        var bagGive = Character.Instance.CloneBag(items, MaxSize);
                        Character.Instance.MainBag_Right.Setup(bagMain);
                        Character.Instance.ExchangeGiveBag.Setup(bagGive);
                        Character.Instance.MainBag_Left.Setup(items);
                        break;
                    case eBagType.MAIL:
                        break;
                    case eBagType.STORAGE:
                        Character.Instance.StorageBag.Setup(items);
                        break;
                    case eBagType.DISCIPLE:
                        Character.Instance.DiscipleBag.Setup(items);
                        break;
                    case eBagType.TRADE:
                        break;
                }
                break;
            case eTcpClientType.SEND_BODY:
                // SEND_BODY sends a status int, and only status 0 is followed by a UTF string.
                int bodyStatus = message.Reader.ReadInt();
                if (bodyStatus == 0)
                {
                    string msg = message.Reader.ReadStringUTF();
                }
                break;

            #region Show Body
            // UPDATE_BODY changes another character's head, body and foot resources. If the spawn
            // is unknown or all three values are unchanged, nothing happens.
            case eTcpClientType.UPDATE_BODY:
                int spawnID = message.Reader.ReadInt();
                string Head = message.Reader.ReadStringUTF();
                string Body = message.Reader.ReadStringUTF();
                string Foot = message.Reader.ReadStringUTF();

                var _spawn = ZoneManager.Instance.FindSpawn(spawnID);

                if (_spawn == null || (_spawn.Head == Head && _spawn.Body == Body && _spawn.Foot == Foot))
                {
                    break;
                }

                // The data fields are updated immediately. The scene change is queued with
                // ThreadManager.ExecuteOnMainThread, because Unity objects are only touched on the
                // main thread.
                _spawn.Head = Head;
                _spawn.Body = Body;
                _spawn.Foot = Foot;

                ThreadManager.ExecuteOnMainThread(() =>
                {
                    var objPlayer = _spawn.ObjectPlayer;
                    // A spawn without a scene object gets one created with the new parts.
                    if (objPlayer == null)
                    {
                        LoadGame.Instance.CreateOtherCharacterObj(_spawn, 3);
                    }
                    else
                    {
                        // The head part is taken as the object at child path 0/0/1. Its name is
                        // compared with the new Head, and the Spine parts are reloaded only when
                        // they differ.
                        GameObject obj1 = objPlayer.transform.GetChild(0).GetChild(0).GetChild(1).gameObject;
                        if (_spawn.Head != obj1.name)
                        {
                            LoadSpine.LoadingCharSpine(objPlayer, _spawn.Head, _spawn.Body, _spawn.Foot, 3);
                        }
                    }
                });




                break;
            #endregion

            #region Show NPC
            // UPDATE_NPC changes an NPC's avatar. It skips unknown NPCs and unchanged avatars, and
            // reloads the Spine model on the main thread.
            case eTcpClientType.UPDATE_NPC:
                int npcID = message.Reader.ReadInt();
                string avatar = message.Reader.ReadStringUTF();

                NpcInfo info = ZoneManager.Instance.FindNPC(npcID);

                if (info == null || info.Avatar == avatar)
                {
                    break;
                }

                info.Avatar = avatar;

                ThreadManager.ExecuteOnMainThread(() =>
                {
                    LoadSpine.LoadingNPCMob(info.ObjectNPC, "NPC", info.Avatar);
                });

                break;
            #endregion

            #region Load Map
            // GET_MAPINFO shows the loading screen and clears the old map, then reads the map
            // header into TileMap's static fields in this exact order.
            case eTcpClientType.GET_MAPINFO:
                GameCanvasManager.Instance.ShowLoading();
                LoadMap.Instance.ClearMap();
                TileMap.MapID = message.Reader.ReadInt();
                TileMap.planetID = message.Reader.ReadInt();
                TileMap.tileID = message.Reader.ReadInt();
                // The waypoints arrive as a JSON string deserialized into
                // TileMap.HHTJsonListWaypoint.
                TileMap.wayPoints = JsonConvert.DeserializeObject<TileMap.HHTJsonListWaypoint>(message.Reader.ReadStringUTF());
                TileMap.type = message.Reader.ReadInt();
                TileMap.MapName = message.Reader.ReadStringUTF();
                TileMap.ZoneId = message.Reader.ReadInt();
                int len = message.Reader.ReadInt();
                // The map body is a length-prefixed sbyte block. Casting each value to byte keeps
                // its bit pattern (-1 becomes 255), so the bytes decode as UTF-8 text for LoadMap.
                sbyte[] data1 = new sbyte[len];
                message.Reader.Read(ref data1, 0, len);
                byte[] bytes = data1.Select(sb => (byte)sb).ToArray();
                string mapText = Encoding.UTF8.GetString(bytes);
                LoadMap.Instance.Loading(mapText);
                break;

            // MAP_CLEAR empties the zone of spawns, bosses, NPCs and mobs, and clears the map and
            // game objects.
            case eTcpClientType.MAP_CLEAR:
                GameCanvasManager.Instance.ShowLoading();
                ZoneManager.Instance.RemoveAllSpawn();
                ZoneManager.Instance.RemoveAllBoss();
                ZoneManager.Instance.RemoveAllNPCAndMob();
                LoadMap.Instance.ClearMap();
                LoadGame.Instance.ClearGame();
                // With a local player present, map readiness and all target selections are reset,
                // with -1 meaning no selection. ObjectPlayer must exist when Info is set.
                if (Character.Instance.Info != null)
                {
                    var player = Character.Instance.Info.ObjectPlayer.GetComponent<CharacterBase>();

                    if (player != null)
                    {
                        player.MapOk = false;
                        Character.Instance.SelectedCharId = -1;
                        Character.Instance.SelectedNpcId = -1;
                        Character.Instance.SelectedTargetHeadObject = null;
                        Character.Instance.SelectedTargetHeadObject_Temp = null;


                    }
                }

                break;
            #endregion

            #region Show Info Map
            // UPDATE_CHECKCHANGMAP stores a single bool on the local player's CharacterController,
            // if both exist.
            case eTcpClientType.UPDATE_CHECKCHANGMAP:
                var check = message.Reader.ReadBool();
                if (Character.Instance.Info != null)
                {
                    var player = Character.Instance.Info.ObjectPlayer.GetComponent<CharacterController>();
                    if (player != null)
                    {
                        player.CheckChangMap = check;
                    }
                }
                break;
            // MAP_INFO fills a newly loaded map with NPCs, mobs and ground items, and hides the
            // loading screen shown by GET_MAPINFO or MAP_CLEAR.
            case eTcpClientType.MAP_INFO:
                // The NPC count is a signed byte, so at most 127 NPCs fit, and a negative count
                // skips the loop.
                sbyte NPCsCount = message.Reader.ReadByte();
                for (int i = 0; i < NPCsCount; i++)
                {
                    int Id = message.Reader.ReadInt();
                    float X = message.Reader.ReadFloat();
                    float Y = message.Reader.ReadFloat();
                    int IdNPCBase = message.Reader.ReadInt();
                    string Name = message.Reader.ReadString();
                    string Avatar = message.Reader.ReadString();
                    int mapId = message.Reader.ReadInt();
                    NpcInfo newNPC = new NpcInfo(IdNPCBase, Id, X, Y, Name, Avatar, mapId);
                    
                    ZoneManager.Instance.AddNPC(newNPC);

                }

                // The mob count is also a signed byte. Each mob has 19 fields in this exact order.
                sbyte MobsCount = message.Reader.ReadByte();

                for (int j = 0; j < MobsCount; j++)
                {
                    bool IsMonster = message.Reader.ReadBool();
                    bool IsBoss = message.Reader.ReadBool();
                    bool IsPet = message.Reader.ReadBool();
                    bool IsMiniPet = message.Reader.ReadBool();
                    bool IsWolfMan = message.Reader.ReadBool();
                    int TypeMob = message.Reader.ReadInt();
                    int MobId = message.Reader.ReadInt();
                    sbyte Status = message.Reader.ReadByte();
                    long HP = message.Reader.ReadLong();
                    long HPFull = message.Reader.ReadLong();
                    int Level= message.Reader.ReadInt();
                    long Exp = message.Reader.ReadLong();
                    long EXPFull = message.Reader.ReadLong();
                    float X = message.Reader.ReadFloat();
                    float Y = message.Reader.ReadFloat();
                    int Speed = message.Reader.ReadInt();
                    int IdBoss = message.Reader.ReadInt();
                    bool IsLander = message.Reader.ReadBool();
                    int RangeMove = message.Reader.ReadInt();
                    // The last constructor argument is false here. UPDATE_MONSTER_ME0 passes true
                    // when it builds the owner-bound monsters.
                    MonsterBase newMob = new MonsterBase(IsMonster, IsBoss, IsPet, IsMiniPet, IsWolfMan, TypeMob, MobId, Status, HP, HPFull, Level,
                                                         Exp, EXPFull, X, Y, Speed, IdBoss, IsLander, RangeMove, false);
                    ZoneManager.Instance.AddMob(newMob);
                }

                // The item count is a full int. These entries carry no RarityID, unlike
                // ITEM_MAP_ADD.
                int ItemsCount = message.Reader.ReadInt();
                for (int k = 0; k < ItemsCount; k++)
                {
                    ItemMap newItem = new ItemMap();
                    newItem.Id = message.Reader.ReadInt();
                    newItem.CharId = message.Reader.ReadInt();
                    newItem.TemplateId = message.Reader.ReadInt();
                    newItem.X = message.Reader.ReadFloat();
                    newItem.Y = message.Reader.ReadFloat();
                    newItem.Template = ModelManager.Instance.GetTemplateById(newItem.TemplateId);
                    ZoneManager.Instance.AddItemMap(newItem);
                }
                
                GameCanvasManager.Instance.HideLoading();
                break;
            #endregion

            #region Move Character Players
            // CHARACTER_MOVE only updates the stored X and Y of a known spawn and does not touch
            // its scene object.
            case eTcpClientType.CHARACTER_MOVE:
                int senderId = message.Reader.ReadInt();
                float xsen = message.Reader.ReadFloat();
                float ysen = message.Reader.ReadFloat();
                
                var spawnInfo = ZoneManager.Instance.FindSpawn(senderId);
                if (spawnInfo != null)
                {
                    spawnInfo.X = xsen;
                    spawnInfo.Y = ysen;
                }

                // The selected target index resets to 0 on every move message, even when the
                // sender is unknown.
                Character.Instance.SelectedTargetIndex = 0;

                break;
            #endregion

            #region Move Monster

            // MOB_POS reads the coordinates after the lookup but before the null check, so both
            // floats are read even for an unknown mob.
            case eTcpClientType.MOB_POS:
                int mobId = message.Reader.ReadInt();

                var mob = ZoneManager.Instance.FindMob(mobId);

                float xmobs = message.Reader.ReadFloat();
                float ymobs = message.Reader.ReadFloat();

                if (mob != null)
                {
                    mob.X = xmobs;
                    mob.Y = ymobs;
                    // Checksync is set after the new position is stored, for every position update
                    // of a known mob.
                    mob.Checksync = true;
                }

                break;

            #endregion

            #region Update HP Monster
            // MONSTER_HP applies only increases. For a current Hp of 100 and a new value of 150,
            // Hp becomes 150 and "+50" is shown. A value equal to or below the current Hp changes
            // nothing.
            case eTcpClientType.MONSTER_HP:
                int idMobHp = message.Reader.ReadInt();
                var mobHp = ZoneManager.Instance.FindMob(idMobHp);
                
                double newHp = message.Reader.ReadDouble();
                int mHpFull = message.Reader.ReadInt();


                if (mobHp != null)
                {
                    double dm = newHp - mobHp.Hp;

                    if (newHp <= mobHp.Hp)
                    {
                        break;
                    }

                    if (dm <= 0)
                    {
                        break;
                    }

                    TextEffect.TextEfectType effect = TextEffect.TextEfectType.REDUCE;
                   
                    mobHp.Hp = (long)newHp;
                    
                    mobHp.ObjectMob.GetComponentInChildren<TextEffect>().ShowText("+" + String.Format("{0}", dm), effect);
                }

                break;

            // MONSTER_HP_DAMAGE carries the remaining HP, the damage dealt, a crit flag and a
            // display cap, in that order.
            case eTcpClientType.MONSTER_HP_DAMAGE:
                int idM = message.Reader.ReadInt();
                var mobHp_DM = ZoneManager.Instance.FindMob(idM);
                double HP_DM = message.Reader.ReadDouble();
                int dameMobHp = message.Reader.ReadInt();
                bool isCrit=message.Reader.ReadBool();
                int limitDame = message.Reader.ReadInt();

                if (mobHp_DM != null)
                {
                    TextEffect.TextEfectType effect = TextEffect.TextEfectType.REDUCE;
                    if (isCrit)
                    {
                        effect = TextEffect.TextEfectType.CRIT;
                    }

                    // The remaining HP goes to both the mob wrapper (Hp) and its model (mob.HP).
                    mobHp_DM.Hp = (long)HP_DM;
                    mobHp_DM.mob.HP = (long)HP_DM;

                    // The number shown is capped. A damage of 5000 with a limit of 3000 displays
                    // "-3000".
                    if (dameMobHp>=limitDame)
                    {
                        dameMobHp = limitDame;
                    }
                    mobHp_DM.ObjectMob.GetComponentInChildren<TextEffect>().ShowText("-" + String.Format("{0}", dameMobHp), effect);
                    // The damaged mob's head object becomes the selected target head.
                    Character.Instance.SelectedTargetHeadObject = mobHp_DM.ObjManage.HeadObject;
                }


                break;

            #endregion

            #region MONSTER ATTACK ME-CharID
            // MONSTER_ATTACK_ME reads all three fields before checking that a local player exists.
            // It then shows the damage on the player in CRIT style.
            case eTcpClientType.MONSTER_ATTACK_ME:
                int _mobId = message.Reader.ReadInt();
                int dame = message.Reader.ReadInt();
                double HpRemain = message.Reader.ReadDouble();
                if (Character.Instance.Info == null) break;
                
                Character.Instance.Info.ObjectPlayer.GetComponentInChildren<TextEffect>().ShowText(string.Format("{0}", dame),TextEffect.TextEfectType.CRIT);
                break;
           
            // HAVE_ATTACK_PLAYER shows a number over another character. With mess -1, HP is set
            // and a negative number is shown. With mess 0, a positive number is shown in ADD
            // style. Any other value shows nothing.
            case eTcpClientType.HAVE_ATTACK_PLAYER:
                int idOtherChar = message.Reader.ReadInt();
                int hp = message.Reader.ReadInt();
                int dmg = message.Reader.ReadInt();
                message.Reader.ReadBool();
                int mess = message.Reader.ReadInt();
                var _spawnss=ZoneManager.Instance.FindSpawn(idOtherChar);
                if (_spawnss != null)
                {
                    if (mess == -1)//TRỪ HP
                    {
                        _spawnss.HP = hp;
                        _spawnss.ObjectPlayer.GetComponentInChildren<TextEffect>().ShowText(string.Format("-{0}", dmg), TextEffect.TextEfectType.CRIT);
                    }
                    else if (mess == 0)//Cộng ZEN
                    {
                        _spawnss.ObjectPlayer.GetComponentInChildren<TextEffect>().ShowText(string.Format("+{0}", dmg), TextEffect.TextEfectType.ADD);
                    }
                    
                   
                    
                }
                break;


            // MONSTER_ATTACK_PLAYER carries a mob id, a character id, then remaining HP and MP as
            // doubles. The lookups happen between the reads.
            case eTcpClientType.MONSTER_ATTACK_PLAYER:
                
                int _mobId2 = message.Reader.ReadInt();
                
                var _monster2 = ZoneManager.Instance.FindMob(_mobId2);
                int charId2 = message.Reader.ReadInt();
                var _char2 = ZoneManager.Instance.FindSpawn(charId2);



               
                double hp2 = message.Reader.ReadDouble();

                double MpRemain = message.Reader.ReadDouble();


                if (_monster2 == null) break;
                // A hit is animated only when the character is known and still has HP above 0.
                // Otherwise, the mob's target is cleared.
                if (_char2 != null && hp2 > 0)
                {
                    // Within 1 unit horizontally the mob plays its melee "Attack" animation.
                    // Farther away it fires a projectile named from its level, "Shoot-fly-3" for
                    // level 3, and plays "Skill".
                    if (System.Math.Abs(_char2.ObjectPlayer.transform.position.x - _monster2.X) < 1)
                    {
                        _monster2.ObjectMob.GetComponentInChildren<MobObjManage>().SkillName = "Attack";
                    }
                    else
                    {
                        var pos = new Vector2(_monster2.X, _monster2.Y);
                        LoadGame.Instance.CallBall(pos, _char2.ObjectPlayer, "Shoot-fly-" + _monster2.Level,10, 500, "Shoot-dame-4", 1, -99, 7);
                        _monster2.ObjectMob.GetComponentInChildren<MobObjManage>().SkillName = "Skill";

                    }

                    _monster2.TargetChar = _char2.ObjectPlayer.GetComponent<CharacterBase>();
                    
                    _char2.HP = (long)hp2;
                    _char2.MP = (long)MpRemain;

                    // The attacked character is auto-selected only when neither a character nor an
                    // NPC is selected, both marked by -1.
                    if (Character.Instance.SelectedCharId==-1&& Character.Instance.SelectedNpcId==-1)
                    {
                        Character.Instance.ChangeSeledted(_monster2.TargetChar.gameObject);
                    }
                    
                }
                else
                {
                    _monster2.TargetChar = null;
                }
                break;

           
            // PLAYER_ATTACK_MOB plays the attack sound before anything is read, so it plays even
            // for unknown attackers.
            case eTcpClientType.PLAYER_ATTACK_MOB:
                SoundManager.Instance.PlayAttackNear();
                var charId = message.Reader.ReadInt();
                var _char = ZoneManager.Instance.FindSpawn(charId);
                int skillId = message.Reader.ReadInt();
                int pointSkill = message.Reader.ReadInt();

                // At least one target id is read, then more until the reader has no bytes left.
                // Only the first target is animated.
                List<int> mobIds = new List<int>();
                mobIds.Add(message.Reader.ReadInt());
                while (message.Reader.Available() > 0)
                {
                    mobIds.Add(message.Reader.ReadInt());
                }



                if (_char != null)
                {
                    //THỰC THI HIỆU ỨNG SKILL
                    CharacterBase sk = _char.ObjectPlayer.GetComponent<CharacterBase>();
                    var _m = ZoneManager.Instance.FindMob(mobIds[0]);
                    if (_m==null)
                    {
                        break;
                    }
                    var _mo = _m.ObjectMob.GetComponentInChildren<MobObjManage>();
                    SkillDetail getskill = ModelManager.Instance.GetSkilDetail(skillId, pointSkill);
                    var setskill = Utils.GetSkill(skillId, pointSkill);

                    sk.SkillName = setskill.Nameskill;
                    // The effect duration is the skill time divided by the attacker's speed,
                    // truncated. A Time of 1000 at Speed 2 gives 500.
                    var timestatus = (int)(setskill.Time / sk.Speed);

                    int flip = 1;

                    // flip is -1 when the attacker stands left of the mob and 1 otherwise. It is
                    // passed to every effect call below.
                    if (sk.rigi2D.transform.position.x < _mo.gameObject.transform.position.x)
                    {
                        flip = -1;
                    }

                    _char.NumAttack++;

                    // The counter fires the self skill effect on every seventh attack. Counts 1 to
                    // 6 skip it, and 7 fires it and resets to 0.
                    if (_char.NumAttack > 6)
                    {
                        LoadGame.Instance.CallEffect_Skill_Self(sk.transform.gameObject, flip, skillId);
                        _char.NumAttack = 0;
                    }

                    LoadGame.Instance.CallEffect_Atk_self(sk.transform.gameObject, flip, skillId, pointSkill);

                    {
                        LoadGame.Instance.CallEffect_Atk_hit(_mo.gameObject, flip, skillId, pointSkill);

                        // Skill points of 7 or more add a scene-wide effect on the target.
                        if (pointSkill >= 7)
                        {
                            LoadGame.Instance.CallEffect_Skill_scene(_mo.gameObject, flip, skillId);
                        }
                    }

                    // Skills with dx over 40 launch a projectile toward the mob.
                    if (getskill.dx > 40)
                    { //shoot
                        // dx / 50 is how far left of the mob the "Ranged-QuaCauGenki" ball starts.
                        // A dx of 100 starts it 2 units left. Other skills start at the attacker's
                        // position.
                        float pushdeff = getskill.dx / 50;

                        
                        Vector2 posAttack;
                        if (setskill.Nameskill == "Ranged-QuaCauGenki")
                        {
                            posAttack = new Vector2(_mo.gameObject.transform.position.x - pushdeff,
                                _mo.gameObject.transform.position.y);
                        }
                        else
                        {
                            posAttack = sk.rigi2D.transform.position;
                        }

                        LoadGame.Instance.CallBall(posAttack, _mo.gameObject, setskill.BallType, 10, timestatus,
                            setskill.ExType, flip, skillId, pointSkill);
                    }
                    else
                    {
                      // For short-range skills, a projectile fires only when SkillQuickBar maps
                      // this skill to slot 6. It starts at the attacker's position and targets the
                      // attacker's own object.
                      if(CharacterPlayMgr.Instance.SkillQuickBar.TryGetValue(skillId, out int sskid))
                        {
                            if (sskid == 6)
                            {
                                Debug.LogError("se set");
                                Vector2 posAttacks =new  Vector2(_char.ObjectPlayer.gameObject.transform.position.x ,
                                _char.ObjectPlayer.gameObject.transform.position.y);
                            LoadGame.Instance.CallBall(posAttacks, _char.ObjectPlayer.gameObject, setskill.BallType, 10, timestatus,
                               setskill.ExType, flip, skillId, pointSkill);
                            }
                        }


                       
                       
                    }
                }

                break;

            #endregion

            #region Update Cooldown
            // UPDATE_COOLDOWN reads (skill id, remaining ms) pairs until the reader is empty. Ids
            // the local player lacks are skipped, and skillDetail is only dereferenced after Skill
            // passes the null check.
            case eTcpClientType.UPDATE_COOLDOWN:
                while (message.Reader.Available() > 0)
                {
                    int SkillId = message.Reader.ReadInt();
                    int CoolDown = message.Reader.ReadInt();
                    SkillCharacter Skill = Character.Instance.Skills.FirstOrDefault(p => p.SkillId == SkillId);
                    SkillDetail skillDetail = Skill != null ? ModelManager.Instance.GetSkilDetail(Skill.SkillId, Skill.Point) : null;
                    if (Skill != null && CoolDown <= skillDetail.coolDown)
                    {
                        // The last-use time is back-dated so the local timer shows the server's
                        // remaining time. With a full coolDown of 5000 and 2000 remaining, the
                        // last use is set to now - 3000.
                        long seccond = mSystem.currentTimeMillis() - (skillDetail.coolDown - CoolDown);
                        Skill.lastTimeUseThisSkill = seccond;
                    }
                }
                break;
            #endregion

            #region MONSTER_LIVE or MONSTER_DIE 

            // MONSTER_DIE fires the "Die" animation trigger on the main thread. The mob itself
            // stays in ZoneManager.
            case eTcpClientType.MONSTER_DIE:
                int mobIdIdie = message.Reader.ReadInt();

                var monsterr = ZoneManager.Instance.FindMob(mobIdIdie);

                if (monsterr == null)
                {
                    break;
                }
                
                ThreadManager.ExecuteOnMainThread(() =>
                {
                    monsterr.ObjectMob.GetComponentInChildren<MobObjManage>().anim.SetTrigger("Die");
                });

                break;

            case eTcpClientType.SEND_FOCUS:
                int mobIdd = message.Reader.ReadInt();
                var Mobb = ZoneManager.Instance.FindMob(mobIdd);

                // The focus is set to whatever FindMob returns, including null for an unknown id.
                // A local player with an ObjectPlayer must exist.
                Character.Instance.Info.ObjectPlayer.GetComponentInChildren<CharacterController>().mobFocus = Mobb;
                break;
            case eTcpClientType.CLEAR_FOCUS:
                // One byte is read before the local player's focus is cleared.
                int mobIdd1 = message.Reader.ReadByte();
                Character.Instance.Info.ObjectPlayer.GetComponentInChildren<CharacterController>().clearFocus();
                break;
            // MONSTER_LIVE respawns a known mob. Its name is restored, with " (Boss)" appended
            // when the boss flag is set, and its HP, target and position are reset.
            case eTcpClientType.MONSTER_LIVE:
                int mobId5 = message.Reader.ReadInt();
                int limit = message.Reader.ReadInt();
                bool isBoss = message.Reader.ReadBool();
                int idBoss = message.Reader.ReadInt();
                float mobX = message.Reader.ReadFloat();
                float mobY = message.Reader.ReadFloat();
                double HP5 = message.Reader.ReadDouble();
                var mob5 = ZoneManager.Instance.FindMob(mobId5);
                if (mob5 == null) break;
                mob5.ObjectMob.name = mob5.mob.Name;

                var objectMob5 = mob5.ObjectMob.GetComponentInChildren<MobObjManage>();
                objectMob5.SetName(mob5.mob.Name);
                if (isBoss) {
                    string st = " (Boss)";
                    mob5.ObjectMob.name = mob5.mob.Name + st;
                    objectMob5.SetName(mob5.mob.Name + st); 
                }
                mob5.Hp = (long)HP5;
                mob5.TargetChar = null;
                
                mob5.X =mobX;
                mob5.Y = mobY;
                // The position is written to both the stored X/Y and the physics body, so the mob
                // appears at the respawn point at once.
                mob5.ObjectMob.GetComponentInChildren<MobObjManage>().rigi2D.position = new Vector2(mobX, mobY);
               
                // timeDelayDie is set one second after the local clock reading.
                mob5.timeDelayDie =System.DateTime.Now.AddSeconds(1);

                break;
            #endregion

            #region ITEM_MAP
            // ITEM_MAP_ADD has the same layout as the MAP_INFO item entries plus a trailing
            // RarityID.
            case eTcpClientType.ITEM_MAP_ADD:
                ItemMap newItemmap = new ItemMap();
                newItemmap.Id = message.Reader.ReadInt();
                newItemmap.CharId = message.Reader.ReadInt();
                newItemmap.TemplateId = message.Reader.ReadInt();
                newItemmap.X = message.Reader.ReadFloat();
                newItemmap.Y = message.Reader.ReadFloat();
                newItemmap.RarityID = message.Reader.ReadInt();
                newItemmap.Template = ModelManager.Instance.GetTemplateById(newItemmap.TemplateId);
                ZoneManager.Instance.AddItemMap(newItemmap);

                break;

            case eTcpClientType.ITEM_MAP_REMOVE:
                int mapIdd = message.Reader.ReadInt();
                ZoneManager.Instance.RemoveItemMap(mapIdd);
                break;
            #endregion
            #region UPDATE SPEED
            case eTcpClientType.PLAYER_LOAD_SPEED:

                // PLAYER_LOAD_SPEED reads an id and a speed, and stores the speed on the spawn if
                // it is known.
                int id = message.Reader.ReadInt();
                int speed = message.Reader.ReadInt();

                var info1 = ZoneManager.Instance.FindSpawn(id);

                if (info1 != null)
                {
                    info1.Speed = speed;
                }


                break;
            #endregion

            #region CLEAR POPUP
            case eTcpClientType.CLEAR_BUTTON:
                // The dialog buttons are cleared before the trailing id is read.
                DialogMsg.Instance.ClearButton();
                int clearId = message.Reader.ReadInt();
                break;
            #endregion

            #region LEVEL UP
            // PLAYER_LEVEL reads seven stats only when the spawn is known. For an unknown id they
            // are never read.
            case eTcpClientType.PLAYER_LEVEL:
                
                int charLvlUpId = message.Reader.ReadInt();

                var spawnnn = ZoneManager.Instance.FindSpawn(charLvlUpId);

                if (spawnnn == null)
                {
                    break;
                }

                spawnnn.HP = message.Reader.ReadInt();
                spawnnn.HPFull = message.Reader.ReadInt();
                spawnnn.MP = message.Reader.ReadInt();
                spawnnn.MpFull = message.Reader.ReadInt();
                spawnnn.DamageFull = message.Reader.ReadInt();
                spawnnn.DefendFull = message.Reader.ReadInt();
                spawnnn.CritFull = message.Reader.ReadInt();
                // The local head info and HP/MP bar refresh after any character's stats change,
                // not only the local player's.
                CharacterStatus.Instance.UpdateHeadInfo();
                GameCanvasManager.Instance.UpdateHPMPBar();
                break;
            #endregion
            // CALL_DRAGON_EFF with status true and a known spawn plays the dragon effect, turns
            // the first camera's background black and hides the "Bg4" object. Status false removes
            // the effect, even when the spawn is unknown.
            case eTcpClientType.CALL_DRAGON_EFF:
                int id2 = message.Reader.ReadInt();
                int skillID = message.Reader.ReadInt();
                bool status = message.Reader.ReadBool();

                var _spawnsss = ZoneManager.Instance.FindSpawn(id2);

                if (_spawnsss != null && status == true)
                {
                    LoadGame.Instance.CallEffect_Dragon(_spawnsss.ObjectPlayer.transform.gameObject, 1, skillID);
                    Camera.allCameras[0].backgroundColor = new Color(0, 0, 0);
                    GameObject.Find("Bg4").SetActive(false);
                    // Inventories close only when the effect belongs to the local player.
                    if (Character.Instance.Info.Id == _spawnsss.Id)
                        InventoryManager.Instance.CloseAllInventory();
                }
                if (status == false)
                {
                    LoadGame.Instance.Removeffect_Dragon();
                }

                break;
            #region CALL_EFF(Rada- Transform)
            // CALL_EFF plays an effect on a known spawn. For the local player it also plays the
            // success sound and closes all inventories.
            case eTcpClientType.CALL_EFF:
                int IdPlayerEff = message.Reader.ReadInt();
                int skillMonresult = message.Reader.ReadInt();

                var spwanEff = ZoneManager.Instance.FindSpawn(IdPlayerEff);
                if (spwanEff == null)
                {
                    break;
                }
                LoadGame.Instance.CallEffect(spwanEff.ObjectPlayer.transform.gameObject, 1, skillMonresult);

                if (Character.Instance.Info.Id != spwanEff.Id) break;

                SoundManager.Instance.PlaySuccess();
                InventoryManager.Instance.CloseAllInventory();

                break;
            #endregion
            #region NPC - SHOP

            case eTcpClientType.SHOP_OPEN:
                var info2 = JsonConvert.DeserializeObject<ShopInfo>(message.Reader.ReadObject());
                ShopManager.Instance.OpenShop(info2);
                break;
            #endregion

            case eTcpClientType.TRADE_OPEN:
                
                // TRADE_OPEN carries a shop id and a currency type, followed by the item list as
                // JSON.
                int shopId = message.Reader.ReadInt();
                int currencyType = message.Reader.ReadInt();
                var info3 = JsonConvert.DeserializeObject<List<TradeItemInfo>>(message.Reader.ReadObject());
                TradeItemManager.Instance.OpenShop(shopId, currencyType, info3);
                break;
            #region Top Rank

            case eTcpClientType.RANK_INFO:
                TopRankManager.Instance.RankDetail = JsonConvert.DeserializeObject<TopRankManager.TopRankDetail>(message.Reader.ReadObject());
                TopRankManager.Instance.OpenTopRank();
                break;
            #endregion

            #region MELOAD_INFO
            // MELOAD_INFO reads five ints in the order gold, gem, HP, MP, locked gem, and
            // overwrites the local player's values.
            case eTcpClientType.MELOAD_INFO:
                int gold = message.Reader.ReadInt();
                int gem = message.Reader.ReadInt();
                int meHp = message.Reader.ReadInt();
                int MP = message.Reader.ReadInt();
                int gemLock = message.Reader.ReadInt();
                Character.Instance.Info.Gold = gold;
                Character.Instance.Info.Gem = gem;
                Character.Instance.Info.HP = meHp;
                Character.Instance.Info.MP = MP;
                Character.Instance.Info.GemLock = gemLock;

                break;
            #endregion

            #region TÍ SIÊU NHÂN
            // SKILL_NOT_FOCUS_1 starts a charge. isCharge is set, and the self and attack effects
            // always face 1. The self effect always plays, because the counter is raised and reset
            // to 0 around it.
            case eTcpClientType.SKILL_NOT_FOCUS_1:
                int idChar = message.Reader.ReadInt();
                int idSkill = message.Reader.ReadInt();
                int pointSkill1 = message.Reader.ReadInt();

                var playerr = ZoneManager.Instance.FindSpawn(idChar);
                if (playerr == null)
                {
                    break;
                }

                playerr.isCharge = true;


                CharacterBase skk = playerr.ObjectPlayer.GetComponent<CharacterBase>();
                SkillDetail getskillz = ModelManager.Instance.GetSkilDetail(idSkill, pointSkill1);
                var setskillz = Utils.GetSkill(idSkill, pointSkill1);

                skk.SkillName = setskillz.Nameskill;
                
                int flipz = 1;

                playerr.NumAttack++;
                LoadGame.Instance.CallEffect_Skill_Self(skk.transform.gameObject, flipz, idSkill);
                playerr.NumAttack = 0;
                LoadGame.Instance.CallEffect_Atk_self(skk.transform.gameObject, flipz, idSkill, pointSkill1);

                if (pointSkill1 >= 7)
                {
                    LoadGame.Instance.CallEffect_Skill_scene(skk.gameObject, flipz, idSkill);
                }

                break;
            // SKILL_NOT_FOCUS_3 ends a charge. isCharge is cleared and the "Idle" animation is
            // set, and only the local player gets the notice.
            case eTcpClientType.SKILL_NOT_FOCUS_3:
                int idChar3 = message.Reader.ReadInt();
                int idSkill3 = message.Reader.ReadInt();
                var player3 = ZoneManager.Instance.FindSpawn(idChar3);

                if (player3 == null)
                {
                    break;
                }

                player3.isCharge = false;

                CharacterBase skk3 = player3.ObjectPlayer.GetComponent<CharacterBase>();
                skk3.SkillName = "Idle";

                if (Character.Instance.Info.Id == idChar3)
                {
                    GameCanvasManager.Instance.OpenDynamicNotice("Death Beam", "Bạn vừa dồn nạp năng lượng xong ^^");
                }
                
                Debug.Log("TTNL Xong");

                break;
            #endregion

            #region TUYỆT KỸ GỌI MẬP
            // SKILL_NOT_FOCUS_4 sets LazeLast to now plus effzoom ms before looking up the mob.
            // The caster enters this state even when the mob is unknown.
            case eTcpClientType.SKILL_NOT_FOCUS_4:
                int idChar4 = message.Reader.ReadInt();

                int idMob = message.Reader.ReadInt();
                int idSkill4 = message.Reader.ReadInt();
                int pointSkill4 = message.Reader.ReadInt();
                int effzoom = message.Reader.ReadInt();


                var player4 = ZoneManager.Instance.FindSpawn(idChar4);
                if (player4 == null)
                {
                    break;
                }
                player4.LazeLast = mSystem.currentTimeMillis() + effzoom;
                player4.isLaze = true;

                var skMob = ZoneManager.Instance.FindMob(idMob);
                if (skMob == null)
                {
                    break;
                }

                CharacterBase skkk = player4.ObjectPlayer.GetComponent<CharacterBase>();
                SkillDetail getskillzz = ModelManager.Instance.GetSkilDetail(idSkill4, pointSkill4);
                var setskillzz = Utils.GetSkill(idSkill4, pointSkill4);

                skkk.SkillName = setskillzz.Nameskill;
                var timestatuss = (int)(setskillzz.Time / skkk.Speed);

                var mooo = skMob.ObjectMob.GetComponentInChildren<MobObjManage>();
                int flippp = 1;
                // The flip test here is the reverse of PLAYER_ATTACK_MOB: flip is -1 when the
                // caster stands right of the mob.
                if (skkk.rigi2D.transform.position.x > mooo.gameObject.transform.position.x)
                {
                    flippp = -1;
                }

                player4.NumAttack++;
                LoadGame.Instance.CallEffect_Skill_Self(skkk.transform.gameObject, flippp, idSkill4);

                {
                    player4.NumAttack = 0;
                }
                LoadGame.Instance.CallEffect_Atk_self(skkk.transform.gameObject, flippp, idSkill4, pointSkill4);

                LoadGame.Instance.CallEffect_Atk_hit(mooo.gameObject, flippp, idSkill4, pointSkill4);

                if (pointSkill4 >= 7)
                {
                   LoadGame.Instance.CallEffect_Skill_scene(mooo.gameObject, flippp, idSkill4);
                }

                // This handles three paths. An OFF_SHOOT4 ball with ExType "Troitakettude" adds
                // nothing beyond the hit effects above. A dx over 40 fires a ball and a second hit
                // effect. Another "Troitakettude" skill sends ExType as both ball and explosion.
                // Anything else plays ExType directly on the mob.
                if (setskillzz.BallType == EFFSTATIC.OFF_SHOOT4 && setskillzz.ExType == "Troitakettude")
                {

                }
                else
                {
                    if (getskillzz.dx > 40)
                    { //shoot
                        float pushdeffff = getskillzz.dx / 50;

                        Vector2 posAttackzz;
                       
                        // Besides "Ranged-QuaCauGenki", the listed skill ids also start their ball
                        // dx / 50 units left of the mob.
                        if (setskillzz.Nameskill == "Ranged-QuaCauGenki" || idSkill4 == SKILL.HACH_NUOT ||idSkill4== SKILL.TIEN_THAN_KI
                             || idSkill4 == SKILL.SONG_LONG_VO_DANG)
                        {
                            posAttackzz = new Vector2(mooo.gameObject.transform.position.x - pushdeffff,
                            mooo.gameObject.transform.position.y);
                        }
                        else
                        {
                            posAttackzz = skkk.rigi2D.transform.position;
                        }

                        LoadGame.Instance.CallBall(posAttackzz, mooo.gameObject, setskillzz.BallType, 10, timestatuss,
                   setskillzz.ExType, flippp, idSkill4, pointSkill4);
                        LoadGame.Instance.CallEffect_Atk_hit(mooo.gameObject, flippp, idSkill4, pointSkill4);
                    }
                    else if (setskillzz.ExType == "Troitakettude")
                    {
                        Vector2 posAttackzz;
                        
                        posAttackzz = skkk.rigi2D.transform.position;  

                        LoadGame.Instance.CallBall(posAttackzz, mooo.gameObject, setskillzz.ExType, 10, timestatuss,
                            setskillzz.ExType, flippp, idSkill4, pointSkill4);
                    }
                    else
                    {
                        LoadGame.Instance.CallEff(null, skMob.ObjectMob, setskillzz.ExType, timestatuss, 0, setskillzz.ExType, 0.15f);
                    }

                    
                }

                break;
            #endregion
            #region QUÁI KO LẤY TARGET
            // SKILL_NOT_FOCUS_5 matches case 4 but also looks for the target among the owner-bound
            // mobs, through FindMobPets, when FindMob fails.
            case eTcpClientType.SKILL_NOT_FOCUS_5:
                int idChar5 = message.Reader.ReadInt();

                int idMob5 = message.Reader.ReadInt();
                int idSkill5 = message.Reader.ReadInt();
                int pointSkill5 = message.Reader.ReadInt();
                int effzoom5 = message.Reader.ReadInt();


                var player5 = ZoneManager.Instance.FindSpawn(idChar5);

                if (player5 == null)
                {
                    break;
                }
                player5.LazeLast = mSystem.currentTimeMillis() + effzoom5;
                player5.isLaze = true;

                var skMob5 = ZoneManager.Instance.FindMob(idMob5);
                if (skMob5 == null)
                {
                    skMob5 = ZoneManager.Instance.FindMobPets(idMob5);
                }
                if (skMob5 == null)
                {
                    break;
                }
                CharacterBase skkk5 = player5.ObjectPlayer.GetComponent<CharacterBase>();
                SkillDetail getskillzz5 = ModelManager.Instance.GetSkilDetail(idSkill5, pointSkill5);
                var setskillzz5 = Utils.GetSkill(idSkill5, pointSkill5);

                skkk5.SkillName = setskillzz5.Nameskill;
                var timestatuss5 = (int)(setskillzz5.Time / skkk5.Speed);

                var mooo5 = skMob5.ObjectMob.GetComponentInChildren<MobObjManage>();
                int flippp5 = 1;
                if (skkk5.rigi2D.transform.position.x > mooo5.gameObject.transform.position.x)
                {
                    flippp5 = -1;
                }

                player5.NumAttack++;
                LoadGame.Instance.CallEffect_Skill_Self(skkk5.transform.gameObject, flippp5, idSkill5);

                {
                    player5.NumAttack = 0;
                }
                LoadGame.Instance.CallEffect_Atk_self(skkk5.transform.gameObject, flippp5, idSkill5, pointSkill5);

                LoadGame.Instance.CallEffect_Atk_hit(mooo5.gameObject, flippp5, idSkill5, pointSkill5);

                if (pointSkill5 >= 7)
                {
                    LoadGame.Instance.CallEffect_Skill_scene(mooo5.gameObject, flippp5, idSkill5);
                }

                if (getskillzz5.dx > 40)
                { //shoot
                    float pushdeffff5 = getskillzz5.dx / 50;

                    Vector2 posAttackzz5;
                   
                    if (setskillzz5.Nameskill == "Ranged-QuaCauGenki" )
                    {
                        posAttackzz5 = new Vector2(mooo5.gameObject.transform.position.x - pushdeffff5,
                        mooo5.gameObject.transform.position.y);
                    }
                    else
                    {
                        posAttackzz5 = skkk5.rigi2D.transform.position;
                    }
                    LoadGame.Instance.CallBall(posAttackzz5, mooo5.gameObject, setskillzz5.BallType, 10, timestatuss5,
                        setskillzz5.ExType, flippp5, idSkill5, pointSkill5);
                }

                break;
            #endregion

            #region QUÁI KO LẤY TARGET 2
            // SKILL_NOT_FOCUS_6 offsets the ball start dx / 50 left of the mob only for the listed
            // skill ids. "Buff-VucDayTinhThan" also shows a "candau" effect on the mob.
            case eTcpClientType.SKILL_NOT_FOCUS_6:
                int idChar6 = message.Reader.ReadInt();

                int idMob6 = message.Reader.ReadInt();
                int idSkill6 = message.Reader.ReadInt();
                int pointSkill6 = message.Reader.ReadInt();
                int effzoom6 = message.Reader.ReadInt();


                var player6 = ZoneManager.Instance.FindSpawn(idChar6);

                if (player6 == null)
                {
                    break;
                }
                player6.LazeLast = mSystem.currentTimeMillis() + effzoom6;
                player6.isLaze = true;

                var skMob6 = ZoneManager.Instance.FindMob(idMob6);
                if (skMob6 == null)
                {
                    break;
                }

                CharacterBase skkk6 = player6.ObjectPlayer.GetComponent<CharacterBase>();
                SkillDetail getskillzz6 = ModelManager.Instance.GetSkilDetail(idSkill6, pointSkill6);
                var setskillzz6 = Utils.GetSkill(idSkill6, pointSkill6);

                skkk6.SkillName = setskillzz6.Nameskill;
                var timestatuss6 = (int)(setskillzz6.Time / skkk6.Speed);

                var mooo6 = skMob6.ObjectMob.GetComponentInChildren<MobObjManage>();
                int flippp6 = 1;
                if (skkk6.rigi2D.transform.position.x > mooo6.gameObject.transform.position.x)
                {
                    flippp6 = -1;
                }

                player6.NumAttack++;
                LoadGame.Instance.CallEffect_Skill_Self(skkk6.transform.gameObject, flippp6, idSkill6);

                {
                    player6.NumAttack = 0;
                }
                LoadGame.Instance.CallEffect_Atk_self(skkk6.transform.gameObject, flippp6, idSkill6, pointSkill6);

                LoadGame.Instance.CallEffect_Atk_hit(mooo6.gameObject, flippp6, idSkill6, pointSkill6);

                if (pointSkill6 >= 7)
                {
                    LoadGame.Instance.CallEffect_Skill_scene(mooo6.gameObject, flippp6, idSkill6);
                }

                if (getskillzz6.dx > 40)
                { //shoot
                    float pushdeffff6 = getskillzz6.dx / 50;

                    Vector2 posAttackzz6;

                    if (idSkill6 == SKILL.SONG_LONG_VO_DANG 
                        || idSkill6==SKILL.TIEN_THAN_KI || idSkill6==SKILL.CHIU_PHO_CO_THE || 
                        idSkill6== SKILL.NANG_LUONG_KEP|| idSkill6== SKILL.GIAM_TOC_DO|| idSkill6== SKILL.HACH_NUOT)
                    {
                        posAttackzz6 = new Vector2(mooo6.gameObject.transform.position.x - pushdeffff6,
                        mooo6.gameObject.transform.position.y);
                    }
                    else
                    {
                        posAttackzz6 = skkk6.rigi2D.transform.position;
                    }

                    if (setskillzz6.Nameskill == "Buff-VucDayTinhThan")//candau
                    {
                        LoadGame.Instance.CallEff(null, mooo6.gameObject, "candau", 0.7f, 0, "candau", 0f);
                    }

                    LoadGame.Instance.CallBall(posAttackzz6, mooo6.gameObject, setskillzz6.BallType, 10, timestatuss6,
                        setskillzz6.ExType, flippp6, idSkill6, pointSkill6);
                }

                break;
            #endregion

            #region GIEO THUẬT(KO DAME, KO STT)
            // SKILL_NOT_FOCUS_7 applies a skill to one player with no damage. A JSON DateTime from
            // the server becomes the creation time of any buff made here.
            case eTcpClientType.SKILL_NOT_FOCUS_7:
                int idBeStun = message.Reader.ReadInt();
                int idSkillStun = message.Reader.ReadInt();
                int pointSkillStun = message.Reader.ReadInt();
                int zoomEff = message.Reader.ReadInt();


                DateTime now = JsonConvert.DeserializeObject<DateTime>(message.Reader.ReadObject());
                var playerBeStun = ZoneManager.Instance.FindSpawn(idBeStun);

                if (playerBeStun == null)
                {
                    break;
                }

                CharacterBase skkkk7 = playerBeStun.ObjectPlayer.GetComponent<CharacterBase>();

                SkillDetail getskillz7 = ModelManager.Instance.GetSkilDetail(idSkillStun, pointSkillStun);
                var setskillzz7 = Utils.GetSkill(idSkillStun, pointSkillStun);

                skkkk7.SkillName = setskillzz7.Nameskill;
                var timestatus7 = (int)(setskillzz7.Time / skkkk7.Speed);
                int flip7 = 1;

                playerBeStun.NumAttack++;
                LoadGame.Instance.CallEffect_Skill_Self(skkkk7.transform.gameObject, flip7, idSkillStun);
                playerBeStun.NumAttack = 0;

                LoadGame.Instance.CallEffect_Atk_self(skkkk7.transform.gameObject, flip7, idSkillStun, pointSkillStun);


                if (pointSkillStun >= 7)
                {
                    LoadGame.Instance.CallEffect_Skill_scene(skkkk7.gameObject, flip7, idSkillStun);
                }
                // TDHS fires its ball from a fixed 0.5 units left of the player.
                if (idSkillStun == SKILL.TDHS)
                {
                    float pushdeffff5 = 0.5f;
                    Vector2 posAttackzz5 = new Vector2(playerBeStun.ObjectPlayer.gameObject.transform.position.x - pushdeffff5,
                            playerBeStun.ObjectPlayer.gameObject.transform.position.y);

                    LoadGame.Instance.CallBall(posAttackzz5, playerBeStun.ObjectPlayer.gameObject, setskillzz7.BallType, 10, timestatus7, setskillzz7.ExType, flip7, idSkillStun, pointSkillStun);
                    Debug.Log("TDHS");
                }
                if (idSkillStun == SKILL.VU_NO_CUOI_CUNG)//Vũ nổ cuối cùng
                {
                    // VU_NO_CUOI_CUNG keeps its state until the current time plus timestatus7 ms,
                    // and its ball starts dx / 50 units left of the player.
                    playerBeStun.VuNoCuoiCungLast = mSystem.currentTimeMillis() + timestatus7;
                    playerBeStun.isVuNoCuoiCung = true;
                    float pushdeffff5 = getskillz7.dx / 50;
                    Vector2 posAttack5 = new Vector2(playerBeStun.ObjectPlayer.gameObject.transform.position.x - pushdeffff5,
                            playerBeStun.ObjectPlayer.gameObject.transform.position.y);
                    LoadGame.Instance.CallBall(posAttack5, playerBeStun.ObjectPlayer.gameObject, setskillzz7.BallType
                        , 10, timestatus7, setskillzz7.ExType, flip7
                        , idSkillStun, pointSkillStun);

                    Debug.Log("isVuNoCuoiCung");

                }
                // The buff duration is timestatus7 / 1000 in whole seconds, so 2500 gives 2. The
                // buff is registered only when the affected player is the local one.
                if (idSkillStun == SKILL.BUFF_KHIEN_NANG_LUONG)//Đưa player vào trạng thái bất khả xâm phạm
                {
                    LoadGame.Instance.CallEff(null, playerBeStun.ObjectPlayer, setskillzz7.Nameskill, timestatus7 / 1000, 0, setskillzz7.ExType, 0.15f);
                    Char_Buffs Buff = new Char_Buffs();
                    Buff.CharID = Character.Instance.Info.Id;
                    Buff.UniqID = Guid.NewGuid();
                    Buff.BuffType = idSkillStun;
                    Buff.IsExist = true;
                    Buff.CreatedTime = now;
                    Buff.TimeDown = timestatus7 / 1000;
                    Buff.Value = 0;
                    Buff.DatetimeServer = now;
                    Buff.Pic = "skill_19";
                    if (idBeStun == Character.Instance.Info.Id)
                    {
                        BuffManager.Instance.CreateSingleBuff(Buff);
                    }
                    Debug.Log("khien " + idBeStun + " - " + timestatus7);
                }

                // NANG_LUONG_KEP builds the same kind of buff as the shield above, with a
                // different Pic, and again registers it only for the local player.
                if (idSkillStun == SKILL.NANG_LUONG_KEP)
                {
                    LoadGame.Instance.CallEff(null, playerBeStun.ObjectPlayer, setskillzz7.Nameskill, timestatus7 / 1000, 0, setskillzz7.ExType, 0.15f);
                    Char_Buffs Buff = new Char_Buffs();
                    Buff.CharID = Character.Instance.Info.Id;
                    Buff.UniqID = Guid.NewGuid();
                    Buff.BuffType = idSkillStun;
                    Buff.IsExist = true;
                    Buff.CreatedTime = now;
                    Buff.TimeDown = timestatus7 / 1000;
                    Buff.Value = 0;
                    Buff.DatetimeServer = now;
                    Buff.Pic = "skill_21";
                    if (idBeStun == Character.Instance.Info.Id)
                    {
                        BuffManager.Instance.CreateSingleBuff(Buff);
                    }
                    Debug.Log("huyt sao " + idBeStun );
                }
                break;
            #endregion

            #region TOWN - PLAY EFF / KNB
            // SKILL_EFFECT_MONSTER looks up the caster before reading the rest, and the duration
            // is passed to CallEff as whole seconds. A time of 1500 becomes 1.
            case eTcpClientType.SKILL_EFFECT_MONSTER:
                int idChar8 = message.Reader.ReadInt();
                var playerRada = ZoneManager.Instance.FindSpawn(idChar8);

                int _idMob = message.Reader.ReadInt();
                string eff = message.Reader.ReadString();
                int time = message.Reader.ReadInt();

                var _mobTarget = ZoneManager.Instance.FindMob(_idMob);
                if (_mobTarget == null)
                {
                    break;
                }
                // Without its caster in the zone the binding shows on the monster alone.
                if (eff == "Troi" && playerRada != null)
                {
                    LoadGame.Instance.CallEff(playerRada.ObjectPlayer, _mobTarget.ObjectMob, eff, time / 1000, 0, eff, 0.15f);
                    LoadGame.Instance.CallLine(playerRada.ObjectPlayer, _mobTarget.ObjectMob.transform, time / 1000);
                    Debug.Log("eff troi" + _idMob);
                    break;
                }
                LoadGame.Instance.CallEff(null, _mobTarget.ObjectMob, eff, time / 1000, 0, eff, 0.15f);


                break;
            #endregion
            
            #region QUÁI DONT MOVE
            // MONSTER_DONT_MOVE stores the bool as received in IsDontMove. A false value also
            // clears the mob's target.
            case eTcpClientType.MONSTER_DONT_MOVE:
                int idMonsterr3=message.Reader.ReadInt();
                var mobbb = ZoneManager.Instance.FindMob(idMonsterr3);
                bool isMove=message.Reader.ReadBool();
                if (mobbb==null)
                {
                    break;
                }
                mobbb.IsDontMove = isMove;
                if (isMove==false)
                {
                    mobbb.TargetChar = null;
                }
                break;
            #endregion

            #region PLAYER POS
            // SEND_POS moves a known spawn immediately, writing both its physics transform and its
            // stored X/Y. The holdEff int is read before the null check.
            case eTcpClientType.SEND_POS:
                int idChar9 = message.Reader.ReadInt();
                var _char9 = ZoneManager.Instance.FindSpawn(idChar9);
                float X9 = message.Reader.ReadFloat();
                float Y9 = message.Reader.ReadFloat();
                var holdEff=message.Reader.ReadInt();
                if (_char9 == null)
                {
                    break;
                }
                _char9.ObjectPlayer.GetComponent<CharacterBase>().rigi2D.transform.position=new Vector2(X9, Y9);
                _char9.X = X9;
                _char9.Y = Y9;
                break;
            #endregion

            #region Send Hp
            // SEND_HP carries only the local player's HP, and the head info is refreshed
            // afterwards.
            case eTcpClientType.SEND_HP:
                int hpLast23 = message.Reader.ReadInt();
                var player23 = Character.Instance.Info;
                if (player23 == null) {
                    break;
                }
                player23.HP = hpLast23;

                CharacterStatus.Instance.UpdateHeadInfo();
                break;
            #endregion

            #region SEND MP
            case eTcpClientType.SEND_MP:
                int mpLast23 = message.Reader.ReadInt();
                var playerMp = Character.Instance.Info;
                if (playerMp == null) {
                    break;
                }
                playerMp.MP = mpLast23;

                CharacterStatus.Instance.UpdateHeadInfo();
                break;
            #endregion

            #region CHANGE MONSTER CLOTHES
            // CHANGE_MONSTER_BODY type 1 carries an extra resource string and loads it onto the
            // mob. Type 0 reloads the mob's own icon and avatar. The string is read only inside
            // the type 1 branch because it is present only then.
            case eTcpClientType.CHANGE_MONSTER_BODY:
                int typeDoll = message.Reader.ReadInt();
                int mobIddd = message.Reader.ReadInt();
                var mobTaget = ZoneManager.Instance.FindMob(mobIddd);
                if (mobTaget == null)
                {
                    break;
                }

                var _mobBase = mobTaget.ObjectMob.GetComponentInChildren<MobObjManage>();

                if (typeDoll == 1)
                {
                    string newRes = message.Reader.ReadString();
                    LoadSpine.LoadingSpineEff(_mobBase.gameObject, newRes, 3);


                }

                if (typeDoll == 0)
                {
                    LoadSpine.LoadingNPCMob(_mobBase.gameObject, mobTaget.mob.Icon, mobTaget.mob.Avatar);
                }
                break;
            #endregion

            #region PK 
            // PLAYER_ATTACK_PLAYER has the layout of PLAYER_ATTACK_MOB, but its target ids are
            // character ids resolved with FindSpawn. It has no attack counter and no hit effect.
            case eTcpClientType.PLAYER_ATTACK_PLAYER:
                int charId1 = message.Reader.ReadInt();


                var _char3 = ZoneManager.Instance.FindSpawn(charId1);
                int skillId3 = message.Reader.ReadInt();
                int pointSkill3 = message.Reader.ReadInt();

                List<int> mobIds3 = new List<int>();
                mobIds3.Add(message.Reader.ReadInt());
                while (message.Reader.Available() > 0)
                {
                    mobIds3.Add(message.Reader.ReadInt());
                }

                if (_char3 != null)
                {
                    CharacterBase sk = _char3.ObjectPlayer.GetComponent<CharacterBase>();
                    var _chartarget = ZoneManager.Instance.FindSpawn(mobIds3[0]);
                    if (_chartarget == null)
                    {
                        break;
                    }
                    var _mo = _chartarget.ObjectPlayer.GetComponentInChildren<CharacterBase>();
                    SkillDetail getskill = ModelManager.Instance.GetSkilDetail(skillId3, pointSkill3);
                    var setskill = Utils.GetSkill(skillId3, pointSkill3);

                    sk.SkillName = setskill.Nameskill;
                    var timestatus = (int)(setskill.Time / sk.Speed);

                    int flip = 1;

                    if (sk.rigi2D.transform.position.x < _mo.gameObject.transform.position.x)
                    {
                        flip = -1;
                    }

                    LoadGame.Instance.CallEffect_Atk_self(sk.transform.gameObject, flip, skillId3, pointSkill3);

                    {
                        if (pointSkill3 >= 7)
                        {
                            LoadGame.Instance.CallEffect_Skill_scene(_mo.gameObject, flip, skillId3);
                        }
                    }

                    if (getskill.dx > 40)
                    { //shoot
                        float pushdeff = getskill.dx / 50;

                        Vector2 posAttack;

                        if (setskill.Nameskill == "Ranged-QuaCauGenki")
                        {
                            posAttack = new Vector2(_mo.gameObject.transform.position.x - pushdeff,
                                _mo.gameObject.transform.position.y);
                        }
                        else
                        {
                            posAttack = sk.rigi2D.transform.position;
                        }

                        // These two buff names also show a "candau" effect on the target.
                        if(setskill.Nameskill == "Buff-VucDayTinhThan"|| setskill.Nameskill== "Buff-HoSaoKhongLo")//candau
                        {
                            LoadGame.Instance.CallEff(null, _mo.gameObject, "candau", 0.7f, 0, "candau", 0f);
                        }

                        LoadGame.Instance.CallBall(posAttack, _mo.gameObject, setskill.BallType, 10
                            , timestatus, setskill.ExType, flip
                            , skillId3, pointSkill3);
                    }
                }

                break;
            #endregion

            #region UPDATE_MONSTER_EM_0 : Create

            // UPDATE_MONSTER_ME0 creates a monster bound to a character. HP, HPFull, Level, Exp
            // and EXPFull are all set to the level value received, and it spawns at 0,0.
            case eTcpClientType.UPDATE_MONSTER_ME0:
            {
                int charIdEm = message.Reader.ReadInt();
                int mobIdEm = message.Reader.ReadInt();
                int level = message.Reader.ReadInt();
                bool isMonster = true;
                sbyte Status = 1;
                long HP = level;
                long HPFull = level;
                int Level = level;
                long Exp = Level;
                long EXPFull = Level;
                float X = 0;
                float Y = 0;
                int Speed = 1;
                int IdOwnerNPC = 0;
                bool IsLander = false;
                int RangeMove = 100;
                var mobEm = ZoneManager.Instance.FindSpawn(charIdEm);
                if (mobEm == null)
                {
                    break;
                }
                var objEm = mobEm.ObjectPlayer.GetComponent<CharacterBase>();

                // The character plays skill 12's attack effect at point 7 before the monster is
                // added.
                LoadGame.Instance.CallEffect_Atk_self(objEm.transform.gameObject, 1, 12, 7);

                // The owner's character id fills the monster's mob-id argument. RemoveMobPets runs
                // with that same id just before AddMobPets.
                ZoneManager.Instance.RemoveMobPets(charIdEm);
                MonsterBase newMobEm = new MonsterBase(false, isMonster, false, false, false, mobIdEm, charIdEm, Status,
                                                       HP, HPFull, Level, Exp, EXPFull, X, Y, Speed, IdOwnerNPC,
                                                       IsLander, RangeMove, true);

                ZoneManager.Instance.AddMobPets(newMobEm);
                break;
            }
            #endregion

            #region UPDATE_MONSTER_EM_3 : Attack Monser Base

            // UPDATE_MONSTER_ME3 shows a bound monster attacking a regular mob. The target's HP is
            // set and a damage of 0 shows "-MISS". Otherwise the damage appears negative on the
            // target and positive on the attacker.
            case eTcpClientType.UPDATE_MONSTER_ME3:

                int idMobMe = message.Reader.ReadInt();
                int idTargetMe = message.Reader.ReadInt();
                int hPMe = message.Reader.ReadInt();
                int dameMe = message.Reader.ReadInt();

                var monsterMe = ZoneManager.Instance.FindMobPets(idMobMe);
                if (monsterMe==null)
                {
                    break;
                }

                var monsterTargetMe = ZoneManager.Instance.FindMob(idTargetMe);
                if (monsterTargetMe == null)
                    break;

                monsterTargetMe.Hp = hPMe;

                if (dameMe == 0)
                {
                    monsterTargetMe.ObjectMob.GetComponentInChildren<TextEffect>().ShowText("-MISS", TextEffect.TextEfectType.REDUCE);
                }
                else
                {
                    monsterTargetMe.ObjectMob.GetComponentInChildren<TextEffect>().ShowText("-" + String.Format("{0}", dameMe),
                                                                    TextEffect.TextEfectType.REDUCE);
                    monsterMe.ObjectMob.GetComponentInChildren<TextEffect>().ShowText(String.Format("{0}", dameMe),
                                                                    TextEffect.TextEfectType.ADD);
                }

                var PosX = new Vector2(monsterMe.ObjectMob.transform.position.x, monsterMe.ObjectMob.transform.position.y);
                var objTarget = monsterTargetMe.ObjectMob.GetComponentInChildren<MobObjManage>();
                // The projectile is named from the attacker's level, which ME0 set from the level
                // it received.
                LoadGame.Instance.CallBall(PosX, objTarget.gameObject, "Shoot-fly-" + monsterMe.Level, 10, 500, "Shoot-dame-4", 1, -99, 7);

                monsterMe.ObjectMob.GetComponentInChildren<MobObjManage>().SkillName = "Skill";


                break;
            #endregion

            #region UPDATE_MONSTER_EM_6 : Remove Monster Base
            case eTcpClientType.UPDATE_MONSTER_ME6:
                int delMe = message.Reader.ReadInt();
                ZoneManager.Instance.RemoveMobPets(delMe);
                break;

            #endregion

            #region UPDATE_MONSTER_EM_7 : Remove Monster When Player Disconnected
            case eTcpClientType.UPDATE_MONSTER_ME7:
                int ownerId = message.Reader.ReadInt();
                ZoneManager.Instance.RemoveMobPets(ownerId);
                break;

            #endregion


            #region UPDATE EXP
            // UPDATE_EXP applies a gain to the local player or the disciple. Type 0 adds
            // experience with floating text, type 1 adds to TiemNang, and type 2 adds to both.
            // Other types change nothing but still refresh the head status.
            case eTcpClientType.UPDATE_EXP:
                int typeUpdate = message.Reader.ReadInt();
                int expAdd = message.Reader.ReadInt();
                bool isCharacter = message.Reader.ReadBoolean();
                Model_CharInfo currentInfo = null;
                if (isCharacter)
                {
                    currentInfo = Character.Instance.Info;
                }
                else
                {
                    currentInfo = Character.Instance.DiscipleInfo;
                }

                if (currentInfo == null) break;
                switch (typeUpdate)
                {
                    case 0:
                        currentInfo.Exp += expAdd;

                        if (currentInfo.ObjectPlayer != null)
                        {
                            currentInfo.ObjectPlayer.GetComponentInChildren<TextEffect>().ShowText(String.Format("{0}", expAdd),
                                                                                               TextEffect.TextEfectType.ADD);
                        }

                        break;
                    case 1:
                        currentInfo.TiemNang += expAdd;
                        break;
                    case 2: //cong tiem nang

                        currentInfo.Exp += expAdd;
                        currentInfo.TiemNang += expAdd;
                        break;
                }

                if (isCharacter)
                {
                    CharacterStatus.Instance.UpdateHeadInfo();
                }
                else
                {
                    CharacterStatus.Instance.updateDiscipleHeadStatus();
                }

                break;

            #endregion
            case eTcpClientType.UPDATE_STATTUS_DISCIPLE:
                int disStatus = message.Reader.ReadInt();
               
                var currentDis = Character.Instance.DiscipleInfo;

                if (currentDis == null) break;
                // UPDATE_STATTUS_DISCIPLE stores the status int on the disciple's info, if a
                // disciple exists.
                currentDis.Stattus = disStatus;

                CharacterStatus.Instance.updateDiscipleHeadStatus();
                break;
            #region HợP THỂ VÀ HUỶ HP
            // FUSION looks up the character by the second int. Type 4 starts the disciple buff
            // with the duration and server time, and any other type removes it. The button label
            // switches to match.
            case eTcpClientType.FUSION: // hp the
                int type = message.Reader.ReadInt();
                int idSkisll = message.Reader.ReadInt();
                int TimeSkill = message.Reader.ReadInt();
             
                DateTime now1 = JsonConvert.DeserializeObject<DateTime>(message.Reader.ReadObject());
                var fusionPlayer = ZoneManager.Instance.FindSpawn(idSkisll);
              
                if (fusionPlayer == null) {
                    break;
                }

                if (type == 4)
                {
                    Debug.Log("hop the");
                    BuffManager.Instance.createDiscipleBuff(TimeSkill, now1);
                    CharacterBase sk = fusionPlayer.ObjectPlayer.GetComponent<CharacterBase>();
                    GameCanvasManager.Instance.DiscipleFusionText.text = "Huỷ hợp thể";
                }
                else
                {
                    Debug.Log("huy hop the");
                    BuffManager.Instance.RemoveDiscipleBuff();
                    GameCanvasManager.Instance.DiscipleFusionText.text = "Hợp thể";
                }

                break;
            #endregion
            #region AUTO
            // AUTO_PLAY switches auto play on the local player's controller when a local player
            // exists.
            case eTcpClientType.AUTO_PLAY:
                bool auto = message.Reader.ReadBool();
                var info30 = Character.Instance.Info;
                if (info30 == null) {
                    break;
                }
                info30.ObjectPlayer.GetComponent<CharacterController>().SetAuto(auto);
                break;
            #endregion

            #region CALL PLAYER
            // CALL_PLAYER takes a type and a value. Type 1 faces the local player right for 1 or
            // left for -1 by the sign of its x scale, cancels PvP registration and opens a
            // countdown of 5. Type 2 opens the PvP notice with the value. Type 3 only cancels
            // registration.
            case eTcpClientType.CALL_PLAYER:
                int callTypePlayer = message.Reader.ReadInt();
                int callPlayer = message.Reader.ReadInt();
                switch (callTypePlayer)
                {
                    case 1://Set Vector transformPlayer
                        var currentPlayer = Character.Instance.Info.ObjectPlayer.GetComponent<CharacterController>();
                        if (callPlayer == 1)
                        {

                            currentPlayer.characterBase.transform.localScale = new Vector3(1, 1, 1);
                            currentPlayer.characterBase.IsFacingRight = true;
                        }
                        else if (callPlayer == -1)
                        {
                            currentPlayer.characterBase.transform.localScale = new Vector3(-1, 1, 1);
                            currentPlayer.characterBase.IsFacingRight = false;
                        }
                        GameCanvasManager.Instance.SendCancelPvpRegsiter(false);
                        GameCanvasManager.Instance.OpenMessCountdown(5);
                        break;
                    case 2://bat dau pk
                        GameCanvasManager.Instance.OpenPvpNotice(true, callPlayer);
                        break;
                    case 3:
                        GameCanvasManager.Instance.SendCancelPvpRegsiter(false);
                        break;
                }

                // For every type, including unknown ones, the received pair is sent back through
                // SendCallPlayer.
                SenderPacket.Instance.SendCallPlayer(callTypePlayer, callPlayer);
                break;

            #endregion

            // GIFTS_OF_ENCOUNTER reads the first JSON list with ReadString and the second with
            // ReadStringUTF. Both lists are stored on AllItemTemplate, so GET_ALLTEMPLATE must
            // have run first.
            case eTcpClientType.GIFTS_OF_ENCOUNTER:
                int type1 = message.Reader.ReadInt();
                EncounterMgr.Instance.Sign_num = message.Reader.ReadInt();
                

                string giftcheck = message.Reader.ReadString();
                string giftReward = message.Reader.ReadStringUTF();
               
               
                ModelManager.Instance.AllItemTemplate.GiftCheckList = JsonConvert.DeserializeObject<List<GiftCheck>>(giftcheck);
                ModelManager.Instance.AllItemTemplate.GiftEncounterList = JsonConvert.DeserializeObject<List<GiftEncounter>>(giftReward);
                EncounterMgr.Instance.CreateList();

                break;
        }
    }
    /// <summary>
    /// One entry of the gift check list, filled by Json.NET from the GIFTS_OF_ENCOUNTER payload.
    /// </summary>
    public class GiftCheck
    {
        public int Level { get; set; }
        public DateTime TimeGift { get; set; }
        public bool Check { get; set; }
    }

    /// <summary>
    /// An option on a reward item, an id with its parameter, as it appears inside the reward JSON.
    /// </summary>
    public class Option
    {
        public int id { get; set; }
        public int param { get; set; }
    }

    /// <summary>
    /// One reward inside a GiftEncounter: template id, quantity, validity and options.
    /// </summary>
    public class Reward
    {
        public int TemplateID { get; set; }
        public int Quantity { get; set; }
        public int ValidDate { get; set; }
        public List<Option> Options { get; set; }
    }

    /// <summary>
    /// The rewards listed for one level in the encounter gift list.
    /// </summary>
    public class GiftEncounter
    {
        public int Level { get; set; }
        public List<Reward> Reward { get; set; }
    }

    /// <summary>
    /// Any failed connection shows a dialog whose only button carries CLOSE_GAME.
    /// </summary>
    public void onConnectionFail(bool isMain)
    {
        DialogMsg.Instance.ShowMessageBox("Kết nối máy chủ thất bại", new List<ActionListenerInfo>()
        {
            new ActionListenerInfo(){action = EnumIActionListener.CLOSE_GAME}
        }, false, true);
    }

    /// <summary>
    /// A successful connection is forwarded to mSystem.onConnectOK.
    /// </summary>
    public void onConnectOK(bool isMain)
    {


        mSystem.onConnectOK();
    }

    /// <summary>
    /// A disconnect is forwarded to mSystem.onDisconnected.
    /// </summary>
    public void onDisconnected(bool isMain)
    {
        mSystem.onDisconnected();


    }
    /// <summary>
    /// Splits a string on a separator by recursing once per occurrence. The deepest call allocates
    /// the array and each level fills its own segment on the way back. For "a/b/c" with count 0,
    /// the calls see "a/b/c", "b/c" and "c". The last one allocates 3 slots and stores "c", then
    /// "b" and "a" are filled in. Empty segments are kept, so "a//b" gives ["a", "", "b"].
    /// </summary>
    public static string[] split(string original, string separator, int count)
    {
        int index = original.IndexOf(separator);
        string[] array;
        if (index >= 0)
        {
            // The recursion continues on the remainder after the separator, and count records this
            // segment's index.
            array = split(original.Substring(index + separator.Length), separator, count + 1);
        }
        else
        {
            // With no separator left, this is the last segment. The array is sized to the segments
            // seen so far, and index is set to the full length so the whole remainder is stored.
            array = new string[count + 1];
            index = original.Length;
        }

        array[count] = original.Substring(0, index);
        return array;
    }
}
