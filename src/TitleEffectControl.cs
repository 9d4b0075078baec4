/*
 * Shows a title on a TextMeshPro label: SetInfo sets the title's text, swaps in a font loaded from
 * Resources, and, if a color effect asset is found, installs a copy of it as the only manually
 * triggered global effect, optionally with a two-stop gradient.
 */
using EasyTextEffects.Effects;
using Newtonsoft.Json.Linq;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;

public class TitleEffectControl : MonoBehaviour
{
    public TMP_Text tmpText;
    public EasyTextEffects.TextEffect textEffect;

    void Start()
    {
        
    }

    void Update()
    {
    }

    /// <summary>
    /// If the effect asset is missing, the effects already on textEffect stay as they were.
    /// </summary>
    public void SetInfo(Char_Titles title)
    {
        tmpText.text = title.Text;
        TMP_FontAsset font = Resources.Load<TMP_FontAsset>("Fonts/title_font/" + title.Font);
        if (font != null)
        {
            tmpText.font = font;
            // The size is set only when the font is found, so a missing font keeps both the old
            // font and the old size.
            tmpText.fontSize = title.Size;
        }
        Effect_Color effect = Resources.Load<Effect_Color>("TextEffect/" + title.EffectName);
        if (effect != null)
        {
            // The asset is copied so that the gradient change below does not alter the shared
            // loaded asset.
            Effect_Color instance = Effect_Color.Instantiate(effect);

            if (!string.IsNullOrEmpty(title.StartColor) && !string.IsNullOrEmpty(title.EndColor))
            {
                Color startColor = Color.white;
                Color endColor = Color.white;
                // The parse results are ignored, so an unparseable color still builds the
                // gradient.
                ColorUtility.TryParseHtmlString(title.StartColor, out startColor);
                ColorUtility.TryParseHtmlString(title.EndColor, out endColor);

                Gradient gradient = new Gradient();
                GradientColorKey[] colorKey = new GradientColorKey[2];

                colorKey[0].color = startColor;
                colorKey[0].time = 0.0f;
                colorKey[1].color = endColor;
                colorKey[1].time = 1.0f;

                GradientAlphaKey[] alphaKey = new GradientAlphaKey[2];
                alphaKey[0].alpha = 1.0f;
                alphaKey[0].time = 0.0f;
                alphaKey[1].alpha = 1.0f;
                alphaKey[1].time = 1.0f;

                gradient.SetKeys(colorKey, alphaKey);
                instance.gradient = gradient;
            }

            // Clearing first leaves this effect as the only global one.
            textEffect.globalEffects.Clear();
            var global = new EasyTextEffects.GlobalTextEffectEntry
            {
                effect = instance,
                triggerWhen = EasyTextEffects.TextEffectEntry.TriggerWhen.Manual,
            };
            textEffect.globalEffects.Add(global);
            textEffect.Refresh();
            textEffect.StartManualEffects();
        }
    }
}
