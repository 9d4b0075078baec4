/*
 * Builds the game's scene objects from model data (the player character, other characters,
 * disciples, bosses, NPCs, mobs, mob pets and dropped items) and spawns short-lived visual
 * effects. Most methods go through the static Instance, which Start fills in, so creation calls
 * made before Start runs find it null. Each created object is linked both ways with its model: the
 * model keeps the object, and the object's components keep the model. Attack and skill effects are
 * skipped while IsActiveEffect is false. Effects are parented under AutoDestroy and removed on
 * timers, except the single dragon effect held in effectdragon.
 */
using System;
using Cinemachine;
using Model;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour
{
    [SerializeField] public GameObject frmGame;
    [SerializeField] public GameObject MainCharacter, MainNpc, MainMob;
    [SerializeField] public GameObject Characters, Npcs, Mobs, MobPets, Bosss, Pets, Disciples, Camera;
    [SerializeField] public GameObject ClickEffectObj, AutoDestroy, Ball, line, self, effectdragon;

    /// <summary>
    /// Effect prefab tables indexed by skill id or type. A missing entry is either null, which
    /// makes the caller return, or out of range, which throws and is swallowed by the caller's
    /// empty catch, so in both cases nothing is shown.
    /// </summary>
    public GameObject[] List_Atk_bullet, List_Atk_hit, List_Atk_self, List_Skill_self, List_Skill_scene, List_Dragon, List_Eff;

    private static LoadGame m_instance;

    public static LoadGame Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// Mirrors the "OnOffAttackEffect" preference. When false, the CallEffect_Atk_* and
    /// CallEffect_Skill_* methods return without creating anything, while the dragon and List_Eff
    /// effects are still shown.
    /// </summary>
    public bool IsActiveEffect;

    /// <summary>
    /// Sets the singleton and loads the effect switch. The preference is stored as text and
    /// defaults to "true" the first time; bool.Parse accepts only "true" or "false" in any letter
    /// case.
    /// </summary>
    private void Start()
    {
        m_instance = FindObjectOfType<LoadGame>();
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("OnOffAttackEffect")))
        {
            PlayerPrefs.SetString("OnOffAttackEffect", "true");
        }
        IsActiveEffect = bool.Parse(PlayerPrefs.GetString("OnOffAttackEffect"));
    }

    public void Update()
    {
    }

    /// <summary>
    /// Spawns the local player's object at the position in Character.Instance.Info, scaled 1.2 and
    /// placed under Characters. The child carrying CharacterBase is the part the rest of the code
    /// works with: it becomes Info.ObjectPlayer, gets its Spine parts at order 3, and receives the
    /// CharacterController that Character.Instance keeps. The camera follows the root object
    /// instead.
    /// </summary>
    public void CreateMainCharacterObj()
    {
        var charInfo = Character.Instance.Info;
        var obj = Instantiate(Instance.MainCharacter.transform.gameObject,
            new Vector3(charInfo.X, charInfo.Y), Quaternion.identity);

        obj.tag = "Player";
        obj.transform.localScale = new Vector3(1.2f, 1.2f, 0f);
        obj.transform.parent = Instance.Characters.transform;
        obj.name = charInfo.Name;

        var spiner = obj.GetComponentInChildren<CharacterBase>().gameObject;
        charInfo.ObjectPlayer = spiner;
        LoadSpine.LoadingCharSpine(spiner, charInfo.Head, charInfo.Body, charInfo.Foot, 3);
        Instance.Camera.GetComponent<CinemachineVirtualCamera>().Follow = obj.transform;
        var controller = spiner.AddComponent<CharacterController>();

        Character.Instance.Controller = controller;
        obj.GetComponentInChildren<CharacterBase>().HeadObject.CharInfo = charInfo;
        obj.GetComponentInChildren<CharacterBase>().HeadObject.updateCharTitle();
    }

    /// <summary>
    /// Spawns another player's character under Characters with tag "Spawn" and a
    /// CharacterSpawnController holding its model; its Spine parts use order 2, one below the main
    /// character's 3.
    /// </summary>
    public void CreateSpawnCharacterObj(Model_CharInfo charInfo)
    {
        var obj = Instantiate(Instance.MainCharacter.transform.gameObject,
            new Vector3(charInfo.X, charInfo.Y), Quaternion.identity);

        obj.tag = "Spawn";
        obj.transform.localScale = new Vector3(1.2f, 1.2f, 0f);
        obj.transform.parent = Instance.Characters.transform;
        obj.name = charInfo.Name;

        // Every 2D box collider becomes a trigger, so these characters report overlaps without
        // physically pushing against others.
        foreach (var item in obj.GetComponentsInChildren<BoxCollider2D>())
        {
            item.isTrigger = true;
        }

        var characterBase = obj.GetComponentInChildren<CharacterBase>();
        var spiner = obj.GetComponentInChildren<CharacterBase>().gameObject;
        var charspawn = spiner.AddComponent<CharacterSpawnController>();
        charspawn.info = charInfo;
        charInfo.ObjectPlayer = spiner;

        // Name plate raised to local y 120; disciples and bosses use 160.
        characterBase.HeadObject.transform.localPosition = new Vector2(characterBase.HeadObject.transform.localPosition.x, 120);

        characterBase.HeadObject.LabelName.text = charInfo.Name;
        characterBase.HeadObject.CharInfo = charInfo;
        // The name turns light green only when the local player and this character both have a
        // nonzero GuildID and this one's matches Character.Instance.GuildInfo.GuildId; e.g. ids 5
        // and 5 colour it, while 0 and 0 do not.
        if (Character.Instance.Info != null && Character.Instance.Info.GuildID != 0 && charspawn.info.GuildID != 0 &&
            charspawn.info.GuildID == Character.Instance.GuildInfo.GuildId)
        {
            Color col;
            ColorUtility.TryParseHtmlString("#93EE9B", out col);
            characterBase.HeadObject.LabelName.color = col;
        }

        obj.GetComponentInChildren<CharacterBase>().HeadObject.updateCharTitle();

        LoadSpine.LoadingCharSpine(spiner, charInfo.Head, charInfo.Body, charInfo.Foot, 2);
    }


    /// <summary>
    /// Builds the character through CreateSpawnCharacterObj, which already loads its Spine parts at
    /// order 2 and sets charInfo.ObjectPlayer; the second load then applies the caller's order to
    /// that same object.
    /// </summary>
    public void CreateOtherCharacterObj(Model_CharInfo charInfo, int order)
    {
        CreateSpawnCharacterObj(charInfo);
        LoadSpine.LoadingCharSpine(charInfo.ObjectPlayer, charInfo.Head, charInfo.Body, charInfo.Foot, order);
    }

    /// <summary>
    /// Like CreateSpawnCharacterObj but under Disciples, keeping the prefab's own scale, with no
    /// guild colouring or title update, and with the model stored in HeadObject.BossInfo rather
    /// than CharInfo.
    /// </summary>
    public void CreateDiscipleObj(Model_CharInfo charInfo)
    {
        var obj = Instantiate(Instance.MainCharacter.transform.gameObject,
            new Vector3(charInfo.X, charInfo.Y), Quaternion.identity);

        obj.tag = "Spawn";
        obj.transform.parent = Instance.Disciples.transform;
        obj.name = charInfo.Name;

        foreach (var item in obj.GetComponentsInChildren<BoxCollider2D>())
        {
            item.isTrigger = true;
        }

        var spiner = obj.GetComponentInChildren<CharacterBase>().gameObject;
        var charspawn = spiner.AddComponent<CharacterSpawnController>();
        charspawn.info = charInfo;
        charInfo.ObjectPlayer = spiner;
        LoadSpine.LoadingCharSpine(spiner, charInfo.Head, charInfo.Body, charInfo.Foot, 2);

        var characterBase = obj.GetComponentInChildren<CharacterBase>();

        characterBase.HeadObject.transform.localPosition = new Vector2(characterBase.HeadObject.transform.localPosition.x, 160);
        characterBase.HeadObject.LabelName.text = charInfo.Name;
        characterBase.HeadObject.BossInfo = charInfo;
    }

    /// <summary>
    /// Same build as CreateDiscipleObj but scaled to 1.5 and placed under Bosss.
    /// </summary>
    public void CreateBossObj(Model_CharInfo charInfo)
    {
        var obj = Instantiate(Instance.MainCharacter.transform.gameObject,
            new Vector3(charInfo.X, charInfo.Y), Quaternion.identity);

        obj.tag = "Spawn";
        obj.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
        obj.transform.parent = Instance.Bosss.transform;
        obj.name = charInfo.Name;

        foreach (var item in obj.GetComponentsInChildren<BoxCollider2D>())
        {
            item.isTrigger = true;
        }

        var spiner = obj.GetComponentInChildren<CharacterBase>().gameObject;
        var charspawn = spiner.AddComponent<CharacterSpawnController>();
        charspawn.info = charInfo;
        charInfo.ObjectPlayer = spiner;
        LoadSpine.LoadingCharSpine(spiner, charInfo.Head, charInfo.Body, charInfo.Foot, 2);

        var characterBase = obj.GetComponentInChildren<CharacterBase>();

        characterBase.HeadObject.transform.localPosition = new Vector2(characterBase.HeadObject.transform.localPosition.x, 160);
        characterBase.HeadObject.LabelName.text = charInfo.Name;
        characterBase.HeadObject.BossInfo = charInfo;
    }

    /// <summary>
    /// Unity's Destroy removes the object at the end of the current frame, not immediately.
    /// </summary>
    public void DelObj(GameObject obj)
    {
        Destroy(obj);
    }

    /// <summary>
    /// Spawns an NPC from the MainNpc prefab under Npcs; its NpcObjManage keeps the model and the
    /// model keeps the object in ObjectNPC.
    /// </summary>
    public void CreateNPCObj(NpcInfo npcinfo)
    {
        var folder = "NPC";
        var obj = Instantiate(Instance.MainNpc.transform.gameObject,
            new Vector3(npcinfo.X, npcinfo.Y), Quaternion.identity);
        obj.transform.parent = Instance.Npcs.transform;
        obj.name = npcinfo.Npc.Name;
        var objmange = obj.GetComponent<NpcObjManage>();
        objmange.SetName(npcinfo.Npc.Name);
        objmange.npcinfo = npcinfo;
        // One avatar value is loaded from a folder of its own name with the "default" skin. All
        // others come from the "NPC" folder, using npcinfo.Avatar unless it is "0", in which case
        // the template's Npc.Avatar is used.
        if (npcinfo.Npc.Avatar == "Effect-BBQ-Chicken")
        {
            folder = npcinfo.Npc.Avatar;

            LoadSpine.LoadingNPCMob(obj, folder, "default");
        }
        else
        {
            LoadSpine.LoadingNPCMob(obj, folder, npcinfo.Avatar == "0" ? npcinfo.Npc.Avatar : npcinfo.Avatar);
        }

        npcinfo.ObjectNPC = obj;

        objmange.HeadObject.NpcInfo = npcinfo;
        // The name plate sits 60 above the NPC's Height, e.g. Height 100 gives local y 160.
        objmange.HeadObject.transform.localPosition =
            new Vector2(objmange.HeadObject.transform.localPosition.x, objmange.npcinfo.Height + 60);
    }

    /// <summary>
    /// Spawns a monster from MainMob under Mobs. The MobObjManage may sit on a child, so the Spine
    /// is loaded onto that component's object, using mob.Icon as the folder and mob.Avatar as the
    /// skin.
    /// </summary>
    public void CreateMobObj(MonsterBase mobinfo)
    {
        var obj = Instantiate(Instance.MainMob.transform.gameObject,
            new Vector3(mobinfo.X, mobinfo.Y), Quaternion.identity);
        obj.transform.parent = Instance.Mobs.transform;
        obj.name = mobinfo.mob.Name;
        var objmange = obj.GetComponentInChildren<MobObjManage>();
        objmange.SetName(mobinfo.mob.Name);

        // Bosses get " (Boss)" added to both the object name and the label and are scaled 1.5;
        // SetName is called again to overwrite the plain name set above.
        if (mobinfo.IsBoss)
        {
            String bossSuffix = " (Boss)";

            obj.name = mobinfo.mob.Name + bossSuffix;
            objmange.SetName(mobinfo.mob.Name + bossSuffix);

            obj.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
        }

        // Two-way link: the manager keeps the model and the model keeps the manager, while
        // ObjectMob then keeps the root object.
        objmange.Mobinfo = mobinfo;
        objmange.Mobinfo.ObjManage = objmange;


        LoadSpine.LoadingNPCMob(objmange.gameObject, mobinfo.mob.Icon,
            mobinfo.mob.Avatar);

        mobinfo.ObjectMob = obj;

        objmange.HeadObject.MobInfo = mobinfo;
        // Height + 60 as for NPCs, e.g. Height 80 gives 140.
        objmange.HeadObject.transform.localPosition =
            new Vector2(objmange.HeadObject.transform.localPosition.x, objmange.Mobinfo.Height + 60);
    }

    /// <summary>
    /// Same build as CreateMobObj for a pet under MobPets, tagged "MobPet" and with no boss
    /// handling.
    /// </summary>
    public void CreateMobPetObj(MonsterBase mobinfo)
    {
        var obj = Instantiate(Instance.MainMob.transform.gameObject,
            new Vector3(mobinfo.X, mobinfo.Y), Quaternion.identity);
        obj.transform.parent = Instance.MobPets.transform;
        obj.name = mobinfo.mob.Name;
        obj.tag = "MobPet";
        var objmange = obj.GetComponentInChildren<MobObjManage>();
        objmange.SetName(mobinfo.mob.Name);

        objmange.Mobinfo = mobinfo;
        objmange.Mobinfo.ObjManage = objmange;


        LoadSpine.LoadingNPCMob(objmange.gameObject, mobinfo.mob.Icon,
            mobinfo.mob.Avatar);

        mobinfo.ObjectMob = obj;

        objmange.HeadObject.MobInfo = mobinfo;
        objmange.HeadObject.transform.localPosition =
            new Vector2(objmange.HeadObject.transform.localPosition.x, objmange.Mobinfo.Height + 60);
    }

    /// <summary>
    /// Spawns a dropped item from GameObjectManager's prefab under Mobs and links it with its model
    /// through DropItem.info, item.Info and info.Object. The icon is read from the local data
    /// folder, e.g. iconID 12 loads Rms.dataPath + "/item_12".
    /// </summary>
    public void CreateItemMap(ItemMap item)
    {
        var obj = Instantiate(GameObjectManager.Instance.PerfabItemMap,
            new Vector3(item.X, item.Y), Quaternion.identity);
        obj.transform.parent = Instance.Mobs.transform;
        obj.GetComponent<DropItem>().info = item;
        obj.GetComponent<DropItem>().info.Object = obj;
        obj.GetComponent<DropItem>().Icon.sprite = Utils.LoadImage(Rms.dataPath + "/item_" + item.Template.iconID);
        item.Info = obj.GetComponent<DropItem>();
        item.Info.HeadObject.ItemMap = item;
        item.Info.ItemName.text = item.Template.name;
    }

    /// <summary>
    /// Fires a moving ball effect toward posTo. An empty carrier "BallObj" with a dynamic,
    /// gravity-free Rigidbody2D is placed 0.3 above posFrom and handed to BallEff as rigi2D, with
    /// the ball as its child. The carrier is destroyed after 10 seconds and takes the ball with it,
    /// so TimeDestroy only matters when it is shorter.
    /// </summary>
    public void CallBall(Vector2 posFrom, GameObject posTo, string Trigger, float TimeDestroy, int TimeShown,
        String ExType, int scale, int skillId, int Point)
    {
        var newPos = new Vector2(posFrom.x, posFrom.y + 0.3f);
        var newPoint = new GameObject();
        newPoint.transform.parent = AutoDestroy.transform;
        newPoint.name = "BallObj";
        newPoint.tag = "BallObj";
        newPoint.transform.position = newPos;
        var newBody = newPoint.AddComponent<Rigidbody2D>();
        newBody.bodyType = RigidbodyType2D.Dynamic;
        newBody.gravityScale = 0f;
        Destroy(newPoint, 10.0f);

        var ball = Instantiate(Ball, new Vector3(0, 0), Quaternion.identity);
        ball.transform.position = newPos;
        ball.transform.parent = newPoint.transform;
        var comp = ball.GetComponent<BallEff>();
        comp.Taget = posTo;
        comp.rigi2D = newBody;
        comp.anim.SetTrigger(Trigger);
        // TimeShown becomes an absolute time by adding it to mSystem.currentTimeMillis().
        comp.TimeShown = mSystem.currentTimeMillis() + TimeShown;
        comp.ExType = ExType;
        comp.scale = scale;

        comp.skillId = skillId;
        comp.Point = Point;
        Destroy(ball, TimeDestroy);
    }

    /// <summary>
    /// Shows an effect attached to target, plusY above its position, so it moves with the target.
    /// It reuses the Ball prefab but swaps BallEff for TargetEff; Unity removes the destroyed
    /// component at the end of the frame. from is optional and only supplies a CharacterBase when
    /// it has one.
    /// </summary>
    public void CallEff(GameObject from, GameObject target, string Trigger, float TimeDestroy, int TimeShown,
    String ExType, float plusY)
    {
        var newPos = new Vector2(target.transform.position.x, target.transform.position.y + plusY);
        var ball = Instantiate(Ball, new Vector3(0, 0), Quaternion.identity);
        ball.name = Trigger;
        ball.transform.position = newPos;
        ball.transform.parent = target.transform;
        Destroy(ball.GetComponent<BallEff>());
        TargetEff comp = ball.AddComponent<TargetEff>();
        comp.ExType = ExType;
        if (from != null)
        {
            CharacterBase characterBase = from.GetComponent<CharacterBase>();
            if (characterBase != null)
                comp.characterBase = characterBase;
        }

        Destroy(ball, TimeDestroy);
    }

    /// <summary>
    /// Draws a line from the from object to pointB, parented to from. DrawLine.Time is always now
    /// plus 5000 whatever TimeDestroy is, and TimeDestroy alone decides when the line object is
    /// destroyed.
    /// </summary>
    public void CallLine(GameObject from, Transform pointB, float TimeDestroy)
    {
        var lineObject = Instantiate(line, new Vector3(0, 0), Quaternion.identity);
        lineObject.name = "Line";
        lineObject.transform.position = from.transform.position;
        lineObject.transform.parent = from.transform;
        DrawLine drawLine = lineObject.GetComponent<DrawLine>();
        CharacterBase characterBase = from.GetComponent<CharacterBase>();
        if (characterBase != null)
            drawLine.characterBase = characterBase;
        drawLine.pointA = from.transform;
        drawLine.pointB = pointB;
        drawLine.Time = mSystem.currentTimeMillis() + 5000;

        Destroy(lineObject, TimeDestroy);
    }

    /// <summary>
    /// Spawns the self attack effect for idSkill at from's position when effects are on. Both axes
    /// scale with Point as 0.3 + Point × 0.1, and the x axis is also multiplied by scale; e.g.
    /// scale 2 and Point 3 give x 1.2 and y 0.6. A negative scale mirrors the effect. Any failure,
    /// such as an idSkill past the table's end, is swallowed and nothing appears. The effect lives
    /// 5 seconds.
    /// </summary>
    public void CallEffect_Atk_self(GameObject from, int scale, int idSkill, int Point)
    {
        try
        {
            if (!this.IsActiveEffect)
            {
                return;
            }
            var prefabs = this.List_Atk_self[idSkill];
            if (prefabs == null)
            {
                return;
            }
            float plusScale = 0.3f + Point * 0.1f;
            float newScale = scale * plusScale;
            var selfPerfab = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            selfPerfab.transform.position = from.transform.position;
            selfPerfab.transform.parent = AutoDestroy.transform;
            selfPerfab.transform.localScale = new Vector3(newScale, plusScale, 1);
            Destroy(selfPerfab, 5);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Same as CallEffect_Atk_self but taken from List_Atk_hit and kept for 7 seconds.
    /// </summary>
    public void CallEffect_Atk_hit(GameObject from, int scale, int idSkill, int Point)
    {
        try
        {
            if (!this.IsActiveEffect)
            {
                return;
            }
            var prefabs = this.List_Atk_hit[idSkill];
            if (prefabs == null)
            {
                return;
            }
            float plusScale = 0.3f + Point * 0.1f;
            float newScale = scale * plusScale;
            var selfPerfab = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            selfPerfab.transform.position = from.transform.position;
            selfPerfab.transform.parent = AutoDestroy.transform;
            selfPerfab.transform.localScale = new Vector3(newScale, plusScale, 1);
            Destroy(selfPerfab, 7);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Same as CallEffect_Atk_hit but taken from List_Atk_bullet.
    /// </summary>
    public void CallEffect_Atk_Battle(GameObject from, int scale, int idSkill, int Point)
    {
        try
        {
            if (!this.IsActiveEffect)
            {
                return;
            }
            var prefabs = this.List_Atk_bullet[idSkill];
            if (prefabs == null)
            {
                return;
            }
            float plusScale = 0.3f + Point * 0.1f;
            float newScale = scale * plusScale;
            var selfPerfab = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            selfPerfab.transform.position = from.transform.position;
            selfPerfab.transform.parent = AutoDestroy.transform;
            selfPerfab.transform.localScale = new Vector3(newScale, plusScale, 1);
            Destroy(selfPerfab, 7);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Scene skill effect from List_Skill_scene: the x scale is scale itself and y stays 1, with no
    /// Point factor. It is kept 7 seconds and skipped when effects are off.
    /// </summary>
    public void CallEffect_Skill_scene(GameObject from, int scale, int idSkill)
    {
        try
        {
            if (!this.IsActiveEffect)
            {
                return;
            }
            var prefabs = this.List_Skill_scene[idSkill];
            if (prefabs == null)
            {
                return;
            }
            var selfPerfab = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            selfPerfab.transform.position = from.transform.position;
            selfPerfab.transform.parent = AutoDestroy.transform;
            selfPerfab.transform.localScale = new Vector3(scale, 1, 1);
            Destroy(selfPerfab, 7);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Same as CallEffect_Skill_scene but taken from List_Skill_self.
    /// </summary>
    public void CallEffect_Skill_Self(GameObject from, int scale, int idSkill)
    {
        try
        {
            if (!this.IsActiveEffect)
            {
                return;
            }
            var prefabs = this.List_Skill_self[idSkill];
            if (prefabs == null)
            {
                return;
            }
            var selfPerfab = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            selfPerfab.transform.position = from.transform.position;
            selfPerfab.transform.parent = AutoDestroy.transform;
            selfPerfab.transform.localScale = new Vector3(scale, 1, 1);
            Destroy(selfPerfab, 7);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Shows the dragon effect of the given Type, even when IsActiveEffect is false. The previous
    /// one is removed first, so at most one exists. It has no timer and lasts until
    /// Removeffect_Dragon or ClearGame; it is placed at z 10.
    /// </summary>
    public void CallEffect_Dragon(GameObject from, int scale, int Type)
    {
        try
        {
            var prefabs = this.List_Dragon[Type];
            if (prefabs == null)
            {
                return;
            }
            this.Removeffect_Dragon();
            this.effectdragon = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            this.effectdragon.transform.position = new Vector3(from.transform.position.x, from.transform.position.y, 10);
            this.effectdragon.transform.parent = AutoDestroy.transform;
            this.effectdragon.transform.localScale = new Vector3(scale, 1, 1);
        }
        catch
        {

        }
    }
    /// <summary>
    /// After Destroy the field still holds the object, but once it is destroyed Unity's null check
    /// treats it as null, so later calls do nothing.
    /// </summary>
    public void Removeffect_Dragon()
    {
        try
        {
            if (this.effectdragon == null)
                return;
            Destroy(this.effectdragon);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Shows a List_Eff effect of the given Type at z 10, kept 5 seconds and not gated by
    /// IsActiveEffect; it also removes the current dragon effect.
    /// </summary>
    public void CallEffect(GameObject from, int scale, int Type)
    {
        try
        {
            var prefabs = this.List_Eff[Type];
            if (prefabs == null)
            {
                return;
            }
            this.Removeffect_Dragon();
            GameObject Eff = Instantiate(prefabs, new Vector3(0, 0), Quaternion.identity);
            Eff.transform.position = new Vector3(from.transform.position.x, from.transform.position.y, 10);
            Eff.transform.parent = AutoDestroy.transform;
            Eff.transform.localScale = new Vector3(scale, 1, 1);
            Destroy(Eff, 5);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Cleanup here only removes the dragon effect; timed effects are left to their own timers.
    /// </summary>
    public void ClearGame()
    {
        try
        {
            this.Removeffect_Dragon();
        }
        catch
        {

        }
    }
}
