/*
 * Plain data holder that pairs a display label with an action kind and an untyped parameter.
 */
using UnityEngine;

public class ActionListenerInfo
{
    public string label { get; set; }

    public EnumIActionListener action { get; set; }

    public object param { get; set; }
}
