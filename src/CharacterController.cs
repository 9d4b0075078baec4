using UnityEngine;

/// <summary>
/// The game's controller of the local player (not Unity's CharacterController): its position, the
/// map-change permission, auto play and the focused target.
/// </summary>
public class CharacterController : MonoBehaviour
{
    public CharacterBase characterBase;
    public bool CheckChangMap;
    public MonsterBase mobFocus;
    public GameObject temhit;

    void Awake()
    {
        characterBase = GetComponent<CharacterBase>();
    }

    /// <summary>
    /// Moves the player's body to the position the server holds.
    /// </summary>
    public void SetPosition()
    {
        Model_CharInfo info = Character.Instance.Info;
        Transform body = characterBase.rigi2D != null ? characterBase.rigi2D.transform : transform;
        body.position = new Vector2(info.X, info.Y);
    }

    public void SetAuto(bool auto)
    {
    }

    public void clearFocus()
    {
        mobFocus = null;
    }

    public void gotoNpc(NpcObjManage npc)
    {
    }

    public void GotoMob(MobObjManage mob)
    {
    }

    public void GotoDropItem(DropItem item)
    {
    }

    public void DoubleClickToSpawn(CharacterSpawnController spawn)
    {
    }

    public void GetTarget(GameObject target, bool isSkill)
    {
    }
}
