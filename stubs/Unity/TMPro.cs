// Stand-in for TextMesh Pro (TMPro): texts and input fields that hold their values.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center = 514,
        Midline = 8706,
    }

    public enum TextOverflowModes
    {
        Overflow = 0,
    }

    public class TMP_FontAsset : ScriptableObject
    {
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";

        public TMP_FontAsset font;
        public float fontSize = 36f;
        public TextAlignmentOptions alignment;
        public bool enableWordWrapping = true;
        public bool enableAutoSizing;
        public TextOverflowModes overflowMode;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        // No glyphs are measured: each character counts half the font size.
        public float preferredWidth
        {
            get { return m_text.Length * fontSize * 0.5f; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Selectable, IPointerClickHandler
    {
        [SerializeField] private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        /// <summary>
        /// Only selects the field, while TMP_InputField itself also starts text editing on a click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Select();
        }
    }
}
