using UnityEngine;

/// <summary>
/// An item lying on the map, with the object that shows it.
/// </summary>
public class ItemMap
{
    public int Id { get; set; }
    public int CharId { get; set; }
    public int TemplateId { get; set; }
    public int RarityID { get; set; }
    public float X { get; set; }
    public float Y { get; set; }
    public Template Template { get; set; }
    public DropItem Info { get; set; }
    public GameObject Object { get; set; }
}
