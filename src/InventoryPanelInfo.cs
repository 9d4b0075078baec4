/*
 * Pairs a panel object with the side it belongs to, as plain data.
 */
using System;
using UnityEngine;

public class InventoryPanelInfo
{
    public GameObject Panel { get; set; }
    public PanelType Type { get; set; }
}
