using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One character as the server sends it: the player, another player, a boss or a disciple.
/// </summary>
public class Model_CharInfo
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int Class { get; set; }
    public int Gender { get; set; }
    public int Level { get; set; }
    public long Exp { get; set; }
    public long TiemNang { get; set; }
    public float X { get; set; }
    public float Y { get; set; }
    public int Speed { get; set; }
    public string Head { get; set; }
    public string Body { get; set; }
    public string Foot { get; set; }
    public long HP { get; set; }
    public long HPFull { get; set; }
    public long MP { get; set; }
    public long MpFull { get; set; }
    public long DamageFull { get; set; }
    public long DefendFull { get; set; }
    public long CritFull { get; set; }
    public int Stamina { get; set; }
    public int MaxStamina { get; set; }
    public long Gold { get; set; }
    public long Gem { get; set; }
    public long GemLock { get; set; }
    public int GuildID { get; set; }
    public int Stattus { get; set; }
    public int ProcessQuest { get; set; }
    public string Skills { get; set; }
    public List<Char_Titles> Titles { get; set; } = new List<Char_Titles>();
    /// <summary>
    /// The server's clock: the time the server gave, going on with the local clock. ServerTimeDiff is
    /// its offset from the local clock in ticks.
    /// </summary>
    public DateTime ServerTime
    {
        get { return new DateTime(DateTime.Now.Ticks + ServerTimeDiff); }
        set { ServerTimeDiff = value.Ticks - DateTime.Now.Ticks; }
    }

    public long ServerTimeDiff { get; set; }
    public long ArmorWearStartTime { get; set; }
    public bool IsWearingSpecialArmor { get; set; }

    public long HpGoc { get; set; }
    public long NeedSkillPoint_HP { get; set; }
    public long UpSkillPoint_HP { get; set; }
    public long MpGoc { get; set; }
    public long NeedSkillPoint_MP { get; set; }
    public long UpSkillPoint_MP { get; set; }
    public long DamageGoc { get; set; }
    public long NeedSkillPoint_Damage { get; set; }
    public long UpSkillPoint_Damage { get; set; }
    public long DefendGoc { get; set; }
    public long UpSkillPoint_Defend { get; set; }
    public long CritGoc { get; set; }
    public long NeedSkillPoint_Crit { get; set; }
    public long UpSkillPoint_Crit { get; set; }
    public int SKillSpecial_ID { get; set; }
    public int SKillSpecial_Value { get; set; }
    public List<Skill_Special> ListSkillSpecial { get; set; } = new List<Skill_Special>();
    // The skill ids of the shortcut bar's slots, -1 for an empty one.
    public List<int> ListSkillShortcut { get; set; } = new List<int>();
    public int CSkill { get; set; }
    public int CurrentTachItemCount { get; set; }

    public int DauThanLevel { get; set; }
    public int DauThanCount { get; set; }
    public DateTime DauThanGetTime { get; set; }
    public DateTime DauThanGetTimeUpgrade { get; set; }

    // Runtime state, not sent by the server.
    [JsonIgnore] public GameObject ObjectPlayer { get; set; }
    [JsonIgnore] public int NumAttack;
    [JsonIgnore] public bool isCharge;
    [JsonIgnore] public long LazeLast;
    [JsonIgnore] public bool isLaze;
    [JsonIgnore] public long VuNoCuoiCungLast;
    [JsonIgnore] public bool isVuNoCuoiCung;
}
