using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Flag : MonoBehaviour,IPointerClickHandler
{
    public Text Name;
    public Text Price;


    public void OnPointerClick(PointerEventData eventData)
    {
        Color colorSelect;
        ColorUtility.TryParseHtmlString("#2076CF", out colorSelect);
        // The default reset runs before this flag is recoloured, so only this flag keeps the
        // selected colour.
        GuildMgr.Instance.SetSelectDefault();
        Name.color = colorSelect;
        Price.color = colorSelect;

        // The GameObject name must be "Flag" plus a number: "Flag12" sets Icon to 12. Any other
        // name makes int.Parse throw.
        GuildMgr.Instance.Icon = int.Parse(this.name.Replace("Flag",""));
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
