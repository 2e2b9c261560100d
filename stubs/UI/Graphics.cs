// Stand-in for Unity's UI graphics (UnityEngine.UI), not the real engine: Graphic, MaskableGraphic, Image,
// Text hold their values (nothing is drawn). A Graphic with raycastTarget on an active object under a
// Canvas receives pointer events from EngineHost.Tap / Drag (see EngineHost.UI.cs).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        protected Color m_Color = Color.white;
        public bool raycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        float m_FillAmount = 1f;

        /// <summary>Shown instead of sprite while set; reads back sprite when none is set.</summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : MaskableGraphic
    {
        protected string m_Text = string.Empty;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class Selectable : MonoBehaviour
    {
        bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>Makes this the event system's selected object.</summary>
        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        /// <summary>Would switch to the selected look; nothing is drawn here.</summary>
        public virtual void OnSelect(BaseEventData eventData) { }

        /// <summary>interactable, and no CanvasGroup above (up to one ignoring its parents) says otherwise.</summary>
        public bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>Runs onClick when active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!isActiveAndEnabled || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    /// <summary>Holds the scroll position only (0..1 per axis, 0 = left / bottom); nothing scrolls.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public Vector2 normalizedPosition = new Vector2(0f, 1f);
    }

    /// <summary>Marks its children as clipped to its graphic; nothing is clipped here.</summary>
    public class Mask : MonoBehaviour
    {
    }

    /// <summary>
    /// Places its active RectTransform children in cells of cellSize, spacing apart, row by row from the top
    /// left, as many columns as fit its width (Unity's defaults: flexible constraint, upper-left start corner
    /// and alignment, horizontal start axis, no padding); each child is anchored top left and sized to its cell.
    /// Unity lays out a group marked dirty (enabled, children added, removed or (de)activated, a setting or its
    /// size changed) after the frame's scripts: here LateUpdate lays out when any of those differs from the last layout.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        [NonSerialized] string laidOut;

        void OnEnable() { laidOut = null; }

        void LateUpdate()
        {
            RectTransform rect = (RectTransform)transform;
            var cells = new System.Collections.Generic.List<RectTransform>();
            foreach (Transform t in transform) if (t is RectTransform c && c.gameObject.activeInHierarchy) cells.Add(c);
            string state = string.Join(",", cells.ConvertAll(c => c.GetInstanceID())) + cellSize + spacing + rect.rect.size;
            if (state == laidOut) return;
            laidOut = state;
            int columns = Mathf.Max(1, Mathf.FloorToInt((rect.rect.width + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
            for (int i = 0; i < cells.Count; i++)
            {
                RectTransform c = cells[i];
                c.anchorMin = c.anchorMax = Vector2.up;
                c.sizeDelta = cellSize;
                float x = i % columns * (cellSize.x + spacing.x), y = i / columns * (cellSize.y + spacing.y);
                c.anchoredPosition = new Vector2(x + cellSize.x * c.pivot.x, -y - cellSize.y * (1f - c.pivot.y));
            }
        }
    }
}
