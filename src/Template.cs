/*
 * Holds one item template's fields as loaded, with options kept as a JSON string until
 * CreateOption turns it into a list of ItemOptions.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class Template
{
    public int TemplateID { get; set; }
    public byte? type { get; set; }
    public short? skill { get; set; }
    public byte? Plan { get; set; }
    public string name { get; set; }
    public string subName { get; set; }
    public string description { get; set; }
    public int? level { get; set; }
    public int? iconID { get; set; }
    public int? part { get; set; }
    public string isUpToUp { get; set; }
    public int? isDrop { get; set; }
    public long? require { get; set; }
    public byte? isExpires { get; set; }
    public long? secondsExpires { get; set; }
    public long? saleCoinLock { get; set; }
    public string options { get; set; }
    public int maxCount { get; set; }
    public int cooldown { get; set; }
    public System.Guid checksum { get; set; }
    public List<ItemOptions> Options { get; set; }


    /// <summary>
    /// Replaces Options with a new list on each call. options must hold a JSON array of
    /// ShopItemOption; each entry's id is resolved through ModelManager to its option definition,
    /// and its param becomes the Value, in array order.
    /// </summary>
    public void CreateOption()
    {
        Options = new List<ItemOptions>();
        var _options = options.Split(',').ToList();
        var arrList = JsonConvert.DeserializeObject<List<ShopItemOption>>(options);
        arrList.ForEach(__option =>
        {
            var _option = new ItemOptions();
            _option.Options = ModelManager.Instance.GetOptionById(__option.id);
            _option.Value = __option.param;
            Options.Add(_option);
        });
    }
}
