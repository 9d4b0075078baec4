using TMPro;
using UnityEngine;
using UnityEngine.UI;

[ExecuteAlways]
public class DlgMsgAutoResize : MonoBehaviour
{
    [Header("Refs (để trống sẽ tự tìm)")] public Image background; // Background của Dlg
    public TextMeshProUGUI messageTMP; // Text TMP (ưu tiên)
    public Text messageUGUI; // Text UGUI (fallback)
    public RectTransform buttonPanel; // Panel chứa Buttons (tự dời xuống)
    public RectTransform reserveBottomRect;

    [Header("Layout")] public float maxTextWidth = 900f; // Wrap width ưu tiên
    public int paddingLeft = 32;
    public int paddingRight = 32;
    public int paddingTop = 32;
    public int paddingBottom = 40;
    public float spacing = 16f;

    [Header("Giới hạn chiều cao & vùng chừa đáy")]
    [Range(0.4f, 0.95f)]
    public float maxHeightPercent = 0.75f;

    public bool enableAutoScroll = true; // bật flip Auto→ScrollRect nếu quá cao
    public float reserveBottomExtra = 12f; // dư an toàn khi chừa đáy
    [Range(0f, 0.4f)] public float fallbackBottomPercent = 0.14f;

    /// <summary>
    /// The layout is rebuilt before measuring so the preferred height reflects the new text.
    /// </summary>
    public void SetMessage(string s)
    {
        if (messageTMP) messageTMP.text = s;
        if (messageUGUI) messageUGUI.text = s;
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        ApplyLayout(false);
    }
 

    void OnEnable()
    {
        ApplyLayout(false);
    }

    void OnValidate()
    {
        // Validate runs skip reparenting and ScrollRect creation, which may not alter the
        // hierarchy during OnValidate.
        ApplyLayout(true);
    }

    [ContextMenu("Auto Setup / Fix Now")]
    public void ApplyLayout()
    {
        ApplyLayout(false);
    }

    // ============== CORE ==============
    void ApplyLayout(bool fromValidate)
    {
        // 1) Resolve refs
        // A missing component is looked for with Unity's own null test: in the editor GetComponent
        // gives a fake null that the ?? operator takes for an object.
        var rootRT = GetComponent<RectTransform>();
        if (!rootRT) rootRT = gameObject.AddComponent<RectTransform>();
        if (!background) background = GetComponent<Image>();
        if (!messageTMP) messageTMP = GetComponentInChildren<TextMeshProUGUI>(true);
        if (!messageUGUI && !messageTMP) messageUGUI = GetComponentInChildren<Text>(true);
        if (!buttonPanel)
        {
            var btn = transform.Find("button_pnl");
            if (btn) buttonPanel = btn as RectTransform;
        }

        // 2) Ensure background & layout, AutoResize + LayoutElement.preferred theo maxTextWidth
        if (!background) background = gameObject.AddComponent<Image>();
        // Sliced only when the sprite has 9-slice borders; otherwise the existing image type is
        // kept.
        if (background.sprite && background.sprite.border.sqrMagnitude > 0) background.type = Image.Type.Sliced;

        // VerticalLayoutGroup
        var vLayout = background.GetComponent<VerticalLayoutGroup>();
        if (!vLayout) vLayout = background.gameObject.AddComponent<VerticalLayoutGroup>();
        vLayout.padding = new RectOffset(paddingLeft, paddingRight, paddingTop, paddingBottom);
        vLayout.spacing = spacing;
        vLayout.childAlignment = TextAnchor.UpperLeft;
        vLayout.childControlWidth = true;
        vLayout.childControlHeight = true;
        vLayout.childForceExpandWidth = false;
        vLayout.childForceExpandHeight = false;

        // ContentSizeFitter (Horizontal: PreferredSize; Vertical: tùy flip sau)
        var csf = background.GetComponent<ContentSizeFitter>();
        if (!csf) csf = background.gameObject.AddComponent<ContentSizeFitter>();
        csf.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;

        // RectMask2D để không tràn nội dung (khi có ScrollRect)
        if (!background.GetComponent<RectMask2D>())
            background.gameObject.AddComponent<RectMask2D>();

        // ------------------------------
        // 3) Nội dung: TMP đặt thẳng dưới Background (không bọc Content)
        // ------------------------------
        var bgContent = background.transform;

        if (messageTMP)
        {
            var rt = messageTMP.rectTransform;

            // Đưa message vào Background (layout sẽ xếp 1 cột từ trên xuống)
            if (!fromValidate && rt.parent != bgContent)
                rt.SetParent(bgContent, false);

            // Auto-wrap theo LayoutElement (không stretch/AutoSize)
            messageTMP.enableWordWrapping = true;
            messageTMP.enableAutoSizing = false;
            messageTMP.overflowMode = TextOverflowModes.Overflow;

            var le = rt.GetComponent<LayoutElement>();
            if (!le) le = rt.gameObject.AddComponent<LayoutElement>();
            // The preferred width sets the wrap width; with flexibleWidth 0 the text never grows
            // past it.
            le.preferredWidth = maxTextWidth; // điều khiển wrap
            le.flexibleWidth = 0f;
        }
        else if (messageUGUI)
        {
            var rt = messageUGUI.rectTransform;

            if (!fromValidate && rt.parent != bgContent)
                rt.SetParent(bgContent, false);

            messageUGUI.horizontalOverflow = HorizontalWrapMode.Wrap;
            messageUGUI.resizeTextForBestFit = false;

            var le = rt.GetComponent<LayoutElement>();
            if (!le) le = rt.gameObject.AddComponent<LayoutElement>();
            le.preferredWidth = maxTextWidth; // wrap theo maxTextWidth
            le.flexibleWidth = 0f;
        }

        // 4) Buttons ở dưới message (tùy chọn)
        if (buttonPanel)
        {
            // The button panel goes after the message so it is laid out underneath it.
            if (!fromValidate && buttonPanel.parent != bgContent)
                buttonPanel.SetParent(bgContent, false);

            var le = buttonPanel.GetComponent<LayoutElement>();
            if (!le) le = buttonPanel.gameObject.AddComponent<LayoutElement>();
            le.flexibleWidth = 0f;
        }

        // 5) Trước khi flip: đo preferred thật (+chừa đáy)
        LayoutRebuilder.ForceRebuildLayoutImmediate(background.rectTransform);
        var preferred = LayoutUtility.GetPreferredHeight(background.rectTransform);

        var canvasHeight = GetCanvasHeight(background.rectTransform);
        var bottomReserve = GetBottomReservePixels(background.rectTransform);

        var maxPercentPx = canvasHeight * maxHeightPercent;
        // The cap is the smaller of the height percentage and the space left above the bottom
        // reserve, never below 100. Example: canvas 1080, percent 0.75, reserve 163 gives min(810,
        // 917) = 810.
        var availablePx = Mathf.Max(100f, canvasHeight - bottomReserve);
        var maxAllowed = Mathf.Max(100f, Mathf.Min(maxPercentPx, availablePx));

        // 6) Flip theo chiều cao:
        //    - preferred <= cap → Auto height
        //    - preferred  > cap → Cap height + (Auto→ScrollRect) nếu enableAutoScroll
        var bgRT = background.rectTransform;

        // With auto scroll turned off, a too-tall box keeps its previous vertical fit and its full
        // height.
        if (preferred > maxAllowed && enableAutoScroll)
        {
            csf.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            // The fitter is unconstrained first, otherwise it would overwrite the capped height.
            bgRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, maxAllowed);

            // The ScrollRect and its content are only built in play mode; in edit mode only the
            // height is capped.
            if (!fromValidate && Application.isPlaying)
            {
                // Đảm bảo ScrollRect
                var scroll = background.GetComponent<ScrollRect>();
                if (!scroll) scroll = background.gameObject.AddComponent<ScrollRect>();
                scroll.horizontal = false;
                scroll.vertical = true;
                scroll.movementType = ScrollRect.MovementType.Elastic;
                scroll.inertia = true;

                // Content container phục vụ scroll (không cắt theo layout)
                RectTransform contentRT = background.transform.Find("ScrollContent") as RectTransform;
                if (!contentRT)
                {
                    var go = new GameObject("ScrollContent", typeof(RectTransform), typeof(VerticalLayoutGroup),
                        typeof(ContentSizeFitter), typeof(LayoutElement));
                    contentRT = go.GetComponent<RectTransform>();
                    contentRT.SetParent(background.transform, false);
                    // The background's own layout group leaves the content's anchors and size alone.
                    go.GetComponent<LayoutElement>().ignoreLayout = true;

                    var vlg = go.GetComponent<VerticalLayoutGroup>();
                    vlg.childAlignment = TextAnchor.UpperLeft;
                    vlg.childControlWidth = true;
                    vlg.childControlHeight = true;
                    vlg.childForceExpandWidth = false;
                    vlg.childForceExpandHeight = false;
                    vlg.spacing = spacing;

                    // The content is stretched to the background minus the padding, and its height
                    // then follows its children.
                    contentRT.anchorMin = Vector2.zero;
                    contentRT.anchorMax = Vector2.one;
                    contentRT.offsetMin = new Vector2(paddingLeft, paddingBottom);
                    contentRT.offsetMax = new Vector2(-paddingRight, -paddingTop);

                    var csfContent = go.GetComponent<ContentSizeFitter>();
                    csfContent.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    csfContent.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                }

                // Reparent message & button vào content để cuộn cả hai
                if (messageTMP) messageTMP.rectTransform.SetParent(contentRT, false);
                if (messageUGUI) messageUGUI.rectTransform.SetParent(contentRT, false);
                if (buttonPanel) buttonPanel.SetParent(contentRT, false);

                // The background serves as the viewport; its RectMask2D clips the content that
                // scrolls out of view.
                scroll.viewport = bgRT;
                scroll.content = contentRT;
            }
        }
        else
        {
            // Tắt ScrollRect nếu đang có (khi không vượt ngưỡng)
            var scroll = background.GetComponent<ScrollRect>();
            if (scroll)
            {
                // Destroy is used only in play mode; otherwise the ScrollRect is just disabled.
                if (!fromValidate && Application.isPlaying) Destroy(scroll);
                else scroll.enabled = false;
            }

            csf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }

        // 7) Canvas ROOT chỉ co bó theo bề ngang; chiều cao xử lý bên trong (nếu content cao)
        LayoutRebuilder.ForceRebuildLayoutImmediate(rootRT);
    }

    /// <summary>
    /// Height of the root canvas in its own units; Screen.height is used when there is no canvas.
    /// </summary>
    float GetCanvasHeight(RectTransform child)
    {
        var c = child.GetComponentInParent<Canvas>();
        if (c && c.rootCanvas)
        {
            var canvasRT = c.rootCanvas.GetComponent<RectTransform>();
            if (canvasRT) return canvasRT.rect.height;
        }

        return Screen.height;
    }

    float GetBottomReservePixels(RectTransform bg)
    {
        var canvasH = GetCanvasHeight(bg);
        float reserve;

        if (reserveBottomRect)
        {
            // The reserve rect's height in world units, divided by the root canvas's scale, is in
            // the canvas units of the canvas height.
            var c = bg.GetComponentInParent<Canvas>();
            var canvasScale = c && c.rootCanvas ? c.rootCanvas.transform.lossyScale.y : 1f;
            reserve = reserveBottomRect.rect.height * reserveBottomRect.lossyScale.y / canvasScale;
        }
        else
        {
            // Example: canvas 1080 with 0.14 reserves 151.2, and the extra 12 gives 163.2.
            reserve = canvasH * Mathf.Clamp01(fallbackBottomPercent);
        }

        return Mathf.Max(0f, reserve + reserveBottomExtra);
    }
}
