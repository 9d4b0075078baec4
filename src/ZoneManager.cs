/*
 * Keeps the lists of what is loaded in the current zone in step with the scene objects that
 * LoadGame creates and deletes. Each Add records an entry and asks LoadGame for its object, and
 * each Remove drops the entry and deletes that object. NPCs, monsters and ground items are public
 * static lists shared by every caller. Characters, bosses, disciples and monster pets belong to
 * the single lazily created instance. Character objects are removed through DestroyCharacter,
 * which deletes the whole tree and clears ObjectPlayer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Everything in the current zone: other players, bosses, disciples, NPCs, monsters, pets and ground
/// items. Adding one creates its object through LoadGame; removing one destroys it.
/// </summary>
public class ZoneManager
{
    private static ZoneManager m_instance;

    public static ZoneManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ZoneManager();
            }
            return m_instance;
        }
    }

    public static List<NpcInfo> NPCs = new List<NpcInfo>();
    public static List<MonsterBase> Mobs = new List<MonsterBase>();
    public static List<ItemMap> Items = new List<ItemMap>();

    private readonly List<Model_CharInfo> m_spawns = new List<Model_CharInfo>();
    private readonly List<Model_CharInfo> m_bosses = new List<Model_CharInfo>();
    private readonly List<Model_CharInfo> m_disciples = new List<Model_CharInfo>();
    private readonly List<MonsterBase> m_mobPets = new List<MonsterBase>();

    public void AddSpawn(Model_CharInfo info)
    {
        // Any character already listed with this id is destroyed first, so a repeated spawn never
        // leaves two objects for one id.
        RemoveSpawn(info.Id);
        m_spawns.Add(info);
        LoadGame.Instance.CreateSpawnCharacterObj(info);
    }

    public void AddBoss(Model_CharInfo info)
    {
        // Unlike AddSpawn, an id that is already present gets a second entry and a second object;
        // the same holds for AddDisciple.
        m_bosses.Add(info);
        LoadGame.Instance.CreateBossObj(info);
    }

    public void AddDisciple(Model_CharInfo info)
    {
        m_disciples.Add(info);
        LoadGame.Instance.CreateDiscipleObj(info);
    }

    /// <summary>
    /// Any character of the zone by id, the player included.
    /// </summary>
    public Model_CharInfo FindSpawn(int charId)
    {
        // The player's own info is checked first, then spawns, bosses and disciples in that order.
        // The first id match wins, and the result is null when nothing matches.
        if (Character.Instance.Info != null && Character.Instance.Info.Id == charId)
        {
            return Character.Instance.Info;
        }
        return m_spawns.Concat(m_bosses).Concat(m_disciples).FirstOrDefault(c => c.Id == charId);
    }

    public void RemoveSpawn(int charId)
    {
        // Only ordinary spawns are searched; a boss or disciple with this id stays.
        Model_CharInfo info = m_spawns.FirstOrDefault(c => c.Id == charId);
        if (info != null)
        {
            m_spawns.Remove(info);
            DestroyCharacter(info);
        }
    }

    public void RemoveAllSpawn()
    {
        // Disciples go with the spawns here, while bosses stay until RemoveAllBoss.
        m_spawns.ForEach(DestroyCharacter);
        m_spawns.Clear();
        m_disciples.ForEach(DestroyCharacter);
        m_disciples.Clear();
    }

    public void RemoveAllBoss()
    {
        m_bosses.ForEach(DestroyCharacter);
        m_bosses.Clear();
    }

    public void RemoveMySelf()
    {
        if (Character.Instance.Info != null)
        {
            // The player's object is deleted, but Character.Instance.Info stays, with its
            // ObjectPlayer cleared.
            DestroyCharacter(Character.Instance.Info);
        }
    }

    public void AddNPC(NpcInfo npc)
    {
        NPCs.Add(npc);
        LoadGame.Instance.CreateNPCObj(npc);
    }

    public NpcInfo FindNPC(int npcId)
    {
        return NPCs.FirstOrDefault(n => n.Id == npcId);
    }

    /// <summary>
    /// The NPC that gives a new character its first quest.
    /// </summary>
    public NpcInfo FindParentNPC()
    {
        return FindNPC(ModelManager.Instance.PARENT_NPC_ID);
    }

    public void AddMob(MonsterBase mob)
    {
        Mobs.Add(mob);
        LoadGame.Instance.CreateMobObj(mob);
    }

    public MonsterBase FindMob(int mobId)
    {
        return Mobs.FirstOrDefault(m => m.Id == mobId);
    }

    public List<MonsterBase> FindAllMob()
    {
        // Returns the live shared list, so a caller that changes it changes the zone's list.
        return Mobs;
    }

    public void AddMobPets(MonsterBase pet)
    {
        m_mobPets.Add(pet);
        LoadGame.Instance.CreateMobPetObj(pet);
    }

    public MonsterBase FindMobPets(int ownerId)
    {
        return m_mobPets.FirstOrDefault(m => m.Id == ownerId);
    }

    public void RemoveMobPets(int ownerId)
    {
        MonsterBase pet = FindMobPets(ownerId);
        if (pet != null)
        {
            m_mobPets.Remove(pet);
            LoadGame.Instance.DelObj(pet.ObjectMob);
        }
    }

    public void AddItemMap(ItemMap item)
    {
        Items.Add(item);
        LoadGame.Instance.CreateItemMap(item);
    }

    public void RemoveItemMap(int id)
    {
        ItemMap item = Items.FirstOrDefault(i => i.Id == id);
        if (item != null)
        {
            Items.Remove(item);
            LoadGame.Instance.DelObj(item.Object);
        }
    }

    public void RemoveAllNPCAndMob()
    {
        // Every object is deleted before its list is cleared. Characters, bosses and disciples are
        // not touched here.
        NPCs.ForEach(n => LoadGame.Instance.DelObj(n.ObjectNPC));
        NPCs.Clear();
        Mobs.ForEach(m => LoadGame.Instance.DelObj(m.ObjectMob));
        Mobs.Clear();
        m_mobPets.ForEach(m => LoadGame.Instance.DelObj(m.ObjectMob));
        m_mobPets.Clear();
        Items.ForEach(i => LoadGame.Instance.DelObj(i.Object));
        Items.Clear();
    }

    // ObjectPlayer is the spine object inside the character's object; the whole object goes.
    private void DestroyCharacter(Model_CharInfo info)
    {
        // A character whose object was never created or is already gone is skipped, which makes a
        // repeated call harmless.
        if (info.ObjectPlayer == null)
        {
            return;
        }
        Transform root = info.ObjectPlayer.transform;
        // Climbs from the spine object to the child directly under one of LoadGame's Characters,
        // Bosss or Disciples groups. If none of them is an ancestor, it climbs to the scene root.
        // For example, Characters/char/body/spine stops at char.
        while (root.parent != null && root.parent.gameObject != LoadGame.Instance.Characters
               && root.parent.gameObject != LoadGame.Instance.Bosss && root.parent.gameObject != LoadGame.Instance.Disciples)
        {
            root = root.parent;
        }
        // Stopped at once: its scripts read the logged-in character, which a relogin forgets in this frame.
        root.gameObject.SetActive(false);
        LoadGame.Instance.DelObj(root.gameObject);
        // Clearing this makes a later DestroyCharacter on the same info do nothing.
        info.ObjectPlayer = null;
    }
}
