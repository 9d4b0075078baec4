/*
 * Holds the state of one monster or pet in the zone: its kind flags, HP, experience, position and
 * movement values as given, plus links to its scene object, object manager and current target. The
 * constructor copies every value it receives, then looks up the MonsterTemplate for TypeMob
 * through ModelManager and takes the height from that template.
 */
using System;
using UnityEngine;

/// <summary>
/// One monster of the zone (or a player's summoned pet) with its scene object.
/// </summary>
public class MonsterBase
{
    public bool IsMonster;
    public bool IsBoss;
    public bool IsPet;
    public bool IsMiniPet;
    public bool IsWolfMan;
    public bool IsLander;
    public bool IsPlayerPet;
    public int TypeMob;
    public int Id;
    public sbyte Status;
    public long Hp;
    public long HpFull;
    public int Level;
    public long Exp;
    public long ExpFull;
    public float X;
    public float Y;
    public int Speed;
    public int IdBoss;
    public int RangeMove;
    public int Height;
    public MonsterTemplate mob;

    public GameObject ObjectMob;
    public MobObjManage ObjManage;
    public CharacterBase TargetChar;
    public bool Checksync;
    public bool IsDontMove;
    public DateTime timeDelayDie;

    public MonsterBase(bool IsMonster, bool IsBoss, bool IsPet, bool IsMiniPet, bool IsWolfMan, int TypeMob, int MobId, sbyte Status,
        long HP, long HPFull, int Level, long Exp, long EXPFull, float X, float Y, int Speed, int IdBoss, bool IsLander, int RangeMove,
        bool IsPlayerPet)
    {
        this.IsMonster = IsMonster;
        this.IsBoss = IsBoss;
        this.IsPet = IsPet;
        this.IsMiniPet = IsMiniPet;
        this.IsWolfMan = IsWolfMan;
        this.TypeMob = TypeMob;
        this.Id = MobId;
        this.Status = Status;
        this.Hp = HP;
        this.HpFull = HPFull;
        this.Level = Level;
        this.Exp = Exp;
        this.ExpFull = EXPFull;
        this.X = X;
        this.Y = Y;
        this.Speed = Speed;
        this.IdBoss = IdBoss;
        this.IsLander = IsLander;
        this.RangeMove = RangeMove;
        this.IsPlayerPet = IsPlayerPet;
        // The template lookup runs in the constructor, so templates must be loaded before any
        // monster is created; Height comes from the template, not from the arguments.
        mob = ModelManager.Instance.GetMonsterById(TypeMob);
        Height = mob.Height;
    }
}
