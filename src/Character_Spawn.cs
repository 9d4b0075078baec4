/*
 * Bundles a character's info model with a controller assigned after construction.
 */
using UnityEngine;

public class Character_Spawn
{
    public Model_CharInfo Info;
    public CharacterController Controller { get; set; }
    public Character_Spawn(Model_CharInfo _Info)
    {
        this.Info = _Info;
    }
}
