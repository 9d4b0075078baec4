using TMPro;
using UnityEngine;

public class DropItem : MonoBehaviour
{
    public TextMeshProUGUI ItemName;
    public ItemMap info;
    public SpriteRenderer Icon;
    public SpriteRenderer headArrow;
    public GameObject TipsEffect;

    public bool IsShowEffect = false;
    Rigidbody2D rigi2D;

    /// <summary>
    /// Thông tin đầu vật phẩm
    /// </summary>
    public HeadObjectInfo HeadObject;

    // Start is called before the first frame update
    void Start()
    {
        // rigi2D is only assigned here, and OnTriggerEnter2D depends on it being set.
        rigi2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
   
    }

    /// <summary>
    /// Hiển thị hiệu ứng
    /// </summary>
    public void ShowTipsEffect(bool IsActive)
    {
        if (TipsEffect != null)
        {
            TipsEffect.SetActive(IsActive);
        }
    }

    /// <summary>
    /// Touching a collider tagged "Ground" makes the body Static with zero gravity, so the item
    /// stays where it landed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            rigi2D.bodyType = RigidbodyType2D.Static;
            rigi2D.gravityScale = 0;
        }
    }
}
