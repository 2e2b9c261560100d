// Stand-in for TextMesh Pro (TMPro), not the real library: text components holding their text, colour,
// size and how many characters are visible. textInfo.characterCount is the text's length once rich-text
// tags (<b>, <color=...>, ...) are taken out. Nothing is drawn or measured.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public int characterCount;
    }

    public class TMP_Text : MaskableGraphic
    {
        static readonly Regex tags = new Regex("<[^<>]*>");

        protected string m_text = string.Empty;
        public float fontSize = 36f;
        public int maxVisibleCharacters = 99999;
        public bool enableWordWrapping = true;

        public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; } }

        /// <summary>Counted from the current text each time it is read.</summary>
        public TMP_TextInfo textInfo
        {
            get { return new TMP_TextInfo { characterCount = tags.Replace(m_text ?? string.Empty, string.Empty).Length }; }
        }

        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>The world-space (renderer) variant.</summary>
    public class TextMeshPro : TMP_Text
    {
        public int sortingLayerID;
        public int sortingOrder;
    }
}
