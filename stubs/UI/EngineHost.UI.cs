// Host control surface of the Unity stand-in (not a Unity API), UI part: pointer input for the UI event
// handlers, Click, and the per-frame tick / reset of the library stand-ins (DOTween, Spine, services).
//
// Raycast: while an EventSystem is enabled, the hits at a screen point are the active, enabled Graphics with
// raycastTarget under an enabled Canvas whose RectTransform contains the point (RectTransformUtility: a
// RectTransform's position is its screen point; under a world-space canvas, the point goes through Camera.main),
// skipping any under a CanvasGroup with blocksRaycasts off.
// Topmost first: higher Canvas.sortingOrder, then later in the hierarchy (later siblings and children are on top).
// Handlers run on the hit object or its nearest parent that has one (enabled components only), as Unity does:
// down, then on drag begin-drag/drag, then up, click (when released over the same click handler, not after a
// drag that went to another object) and end-drag. Button implements the click handler: onClick when interactable.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        static PointerEventData pointer;

        /// <summary>Pointer down, up and click handlers on the target (or its nearest parent having each), no raycast.</summary>
        public static void Click(GameObject target)
        {
            var rt = target.transform as RectTransform;
            var data = new PointerEventData(EventSystem.current)
            {
                position = rt != null ? (Vector2)rt.position : Vector2.zero,
                eligibleForClick = true,
            };
            data.pressPosition = data.position;
            data.pointerCurrentRaycast = data.pointerPressRaycast = new RaycastResult { gameObject = target, screenPosition = data.position };
            GameObject press = ExecuteHierarchy<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d))
                ?? HandlerOf<IPointerClickHandler>(target);
            data.pointerPress = press;
            if (press == null) return;
            Execute<IPointerUpHandler>(press, data, (h, d) => h.OnPointerUp(d));
            Execute<IPointerClickHandler>(press, data, (h, d) => h.OnPointerClick(d));
        }

        /// <summary>The UI hits at a screen point, topmost first (empty without an enabled EventSystem).</summary>
        internal static List<RaycastResult> UIRaycast(Vector2 p)
        {
            var hits = new List<(Graphic g, List<int> key)>();
            if (EventSystem.current == null || !EventSystem.current.isActiveAndEnabled) return new List<RaycastResult>();
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
            {
                if (!g.raycastTarget || !g.isActiveAndEnabled) continue;
                var rt = g.rectTransform;
                Canvas canvas = g.GetComponentInParent<Canvas>();
                if (rt == null || canvas == null || !canvas.enabled || !BlocksRaycasts(g.transform)) continue;
                Vector2 q = canvas.renderMode == RenderMode.WorldSpace && Camera.main != null ? (Vector2)Camera.main.ScreenToWorldPoint(p) : p;
                if (!RectTransformUtility.RectangleContainsScreenPoint(rt, q)) continue;
                hits.Add((g, DrawOrder(g.transform, canvas)));
            }
            hits.Sort((a, b) => Compare(b.key, a.key));
            var results = new List<RaycastResult>();
            for (int i = 0; i < hits.Count; i++)
            {
                results.Add(new RaycastResult
                {
                    gameObject = hits[i].g.gameObject,
                    index = i,
                    screenPosition = p,
                });
            }
            return results;
        }

        static bool BlocksRaycasts(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.blocksRaycasts) return false;
                    if (g.ignoreParentGroups) return true;
                }
            }
            return true;
        }

        // [canvas sorting order, root object's creation order, sibling index at each level down to t]
        static List<int> DrawOrder(Transform t, Canvas canvas)
        {
            var path = new List<int>();
            for (Transform x = t; x.parent != null; x = x.parent) path.Insert(0, x.GetSiblingIndex());
            path.Insert(0, t.root.gameObject.GetInstanceID());
            path.Insert(0, canvas.sortingOrder);
            return path;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
                if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            return a.Count.CompareTo(b.Count);
        }

        static GameObject TopHit(Vector2 p)
        {
            var hits = UIRaycast(p);
            return hits.Count > 0 ? hits[0].gameObject : null;
        }

        /// <summary>The object itself or its nearest parent with an enabled component handling T.</summary>
        static GameObject HandlerOf<T>(GameObject go) where T : IEventSystemHandler
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.GetComponents<Component>())
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
            }
            return null;
        }

        static void Execute<T>(GameObject go, PointerEventData data, System.Action<T, PointerEventData> call) where T : IEventSystemHandler
        {
            if (go == null) return;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) call(h, data);
            }
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, PointerEventData data, System.Action<T, PointerEventData> call) where T : IEventSystemHandler
        {
            GameObject handler = HandlerOf<T>(go);
            Execute(handler, data, call);
            return handler;
        }

        static partial void UIPointerDown(Vector2 p)
        {
            pointer = null;
            if (EventSystem.current == null) return;
            GameObject hit = TopHit(p);
            var data = new PointerEventData(EventSystem.current)
            {
                position = p,
                pressPosition = p,
                eligibleForClick = true,
                rawPointerPress = hit,
            };
            data.pointerCurrentRaycast = data.pointerPressRaycast = new RaycastResult { gameObject = hit, screenPosition = p };
            pointer = data;
            if (hit == null) return;
            data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(hit, data, (h, d) => h.OnPointerDown(d))
                ?? HandlerOf<IPointerClickHandler>(hit);
            data.pointerDrag = HandlerOf<IDragHandler>(hit);
        }

        static partial void UIPointerDrag(Vector2 p, Vector2 delta)
        {
            var data = pointer;
            if (data == null) return;
            data.position = p;
            data.delta = delta;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = TopHit(p), screenPosition = p };
            if (data.pointerDrag == null || delta == Vector2.zero) return;
            if (!data.dragging)
            {
                Execute<IBeginDragHandler>(data.pointerDrag, data, (h, d) => h.OnBeginDrag(d));
                data.dragging = true;
                if (data.pointerPress != data.pointerDrag)
                {
                    // The drag went to another object: the pressed one is released and gets no click.
                    Execute<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp(d));
                    data.eligibleForClick = false;
                    data.pointerPress = null;
                }
            }
            Execute<IDragHandler>(data.pointerDrag, data, (h, d) => h.OnDrag(d));
        }

        static partial void UIPointerUp(Vector2 p)
        {
            var data = pointer;
            pointer = null;
            if (data == null) return;
            data.position = p;
            data.delta = Vector2.zero;
            GameObject hit = TopHit(p);
            data.pointerCurrentRaycast = new RaycastResult { gameObject = hit, screenPosition = p };
            Execute<IPointerUpHandler>(data.pointerPress, data, (h, d) => h.OnPointerUp(d));
            if (data.pointerPress != null && data.eligibleForClick && HandlerOf<IPointerClickHandler>(hit) == data.pointerPress)
            {
                data.clickCount = 1;
                Execute<IPointerClickHandler>(data.pointerPress, data, (h, d) => h.OnPointerClick(d));
            }
            if (data.dragging) Execute<IEndDragHandler>(data.pointerDrag, data, (h, d) => h.OnEndDrag(d));
        }

        static partial void TickLibraries()
        {
            DG.Tweening.DOTween.Tick();
            Spine.Unity.SpinePlayer.Tick();
        }

        static partial void ResetLibraries()
        {
            pointer = null;
            EventSystem.current = null;
            DG.Tweening.DOTween.Clear();
            Spine.Unity.SpinePlayer.Clear();
            Firebase.FirebaseApp.DependencyCheckResult = Firebase.DependencyStatus.Available;
            Firebase.Analytics.FirebaseAnalytics.Clear();
            Firebase.Messaging.FirebaseMessaging.Clear();
            OPAds.AdsController.Clear();
        }
    }
}
