/*
 * Uses the inherited joystick behaviour unchanged and adds no members.
 */
using UnityEngine;

public class FixedJoystick : Joystick
{

}
