/*
 * Holds one NPC's placement and display data; the constructor looks up the NPC record by id
 * through ModelManager, keeps it in Npc, takes Name from that record and stores the other
 * arguments as given.
 */
using UnityEngine;

public class NpcInfo
{
    public int Id { get; set; }
    public int Status { get; set; }
    public float X { get; set; }
    public float Y { get; set; }
    public string Name { get; set; }
    public string Avatar { get; set; }
    public GameObject ObjectNPC { get; set; }
    public int Height { get; set; }
    public NPC Npc = new NPC();
    public NpcInfo(int npcId, int status, float cx, float cy, string name, string avatar, int height)
    {
        Npc = ModelManager.Instance.GetNPCById(npcId);
        Id = npcId;
        Status = status;
        X = cx;
        Y = cy;
        Name = Npc.Name;
        Avatar = avatar;
        Height = height;
    }
}
