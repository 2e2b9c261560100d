// Stand-in for Unity's Transform hierarchy (UnityEngine), not the real engine. World = parent's TRS applied to local.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Vector3 localPositionField;
        [NonSerialized] internal Quaternion localRotationField = Quaternion.identity;
        [NonSerialized] internal Vector3 localScaleField = Vector3.one;
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPositionField; set => localPositionField = value; }
        public Quaternion localRotation { get => localRotationField; set => localRotationField = value.normalized; }
        public Vector3 localScale { get => localScaleField; set => localScaleField = value; }
        public Vector3 localEulerAngles { get => localRotationField.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentField == null ? localPositionField : parentField.TransformPoint(localPositionField);
            set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentField == null ? localRotationField : parentField.rotation * localRotationField;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);

        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 l = localPositionField + localRotationField * Vector3.Scale(localScaleField, p);
            return parentField == null ? l : parentField.TransformPoint(l);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = parentField == null ? p : parentField.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(localRotationField) * (l - localPositionField), localScaleField);
        }
        static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : rotation * t; }
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotationField * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        // ---- hierarchy ----
        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parentField != null) t = t.parentField; return t; } }
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentField) return;
            for (Transform t = p; t != null; t = t.parentField) if (t == this) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            if (p != null && p.gameObject.isAsset && !gameObject.isAsset) gameObject.MarkAsset(true);
            bool now = gameObject.activeInHierarchy;
            if (!was && now) EngineHost.Activate(gameObject);
            else if (was && !now) EngineHost.Deactivate(gameObject);
        }
        internal void SetParentRaw(Transform p)
        {
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
        }
        /// <summary>
        /// A transform with no parent gives 0 in this stub, unlike Unity, where a root object gives
        /// its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parentField == null ? 0 : parentField.children.IndexOf(this);
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        [NonSerialized] Vector2 anchorMinField = new Vector2(0.5f, 0.5f), anchorMaxField = new Vector2(0.5f, 0.5f), pivotField = new Vector2(0.5f, 0.5f);
        [NonSerialized] Vector2 sizeDeltaField = new Vector2(100, 100);

        internal void CopyFrom(RectTransform o) { anchorMinField = o.anchorMinField; anchorMaxField = o.anchorMaxField; pivotField = o.pivotField; sizeDeltaField = o.sizeDeltaField; }

        RectTransform parentRect => parentField as RectTransform;
        Vector2 parentSize => parentRect != null ? parentRect.rect.size : new Vector2(Screen.width, Screen.height);
        Vector2 parentMin => parentRect != null ? parentRect.rect.min : new Vector2(-Screen.width / 2f, -Screen.height / 2f);
        Vector2 AnchorReference()
        {
            Vector2 a = new Vector2(anchorMinField.x + (anchorMaxField.x - anchorMinField.x) * pivotField.x, anchorMinField.y + (anchorMaxField.y - anchorMinField.y) * pivotField.y);
            return parentMin + Vector2.Scale(parentSize, a);
        }

        public Vector2 anchorMin { get => anchorMinField; set { Vector2 ap = anchoredPosition; anchorMinField = value; anchoredPosition = ap; } }
        public Vector2 anchorMax { get => anchorMaxField; set { Vector2 ap = anchoredPosition; anchorMaxField = value; anchoredPosition = ap; } }
        public Vector2 pivot { get => pivotField; set => pivotField = value; }
        public Vector2 sizeDelta { get => sizeDeltaField; set => sizeDeltaField = value; }
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference();
            set { Vector2 r = AnchorReference() + value; localPosition = new Vector3(r.x, r.y, localPosition.z); }
        }
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDeltaField + Vector2.Scale(parentSize, anchorMaxField - anchorMinField);
                return new Rect(-pivotField.x * size.x, -pivotField.y * size.y, size.x, size.y);
            }
        }
        /// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }

    /// <summary>Screen/rect helpers for an overlay canvas (a RectTransform's world position is its screen point).</summary>
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector2 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            Rect r = rect.rect;
            return local.x >= r.xMin && local.x <= r.xMax && local.y >= r.yMin && local.y <= r.yMax;
        }
        /// <summary>With a camera, the screen point goes through it (a camera-space canvas); without, it is the world point.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // This stub always returns true, and with a camera it takes the point from
            // ScreenToWorldPoint at depth 0 before moving it to the rect's depth; Unity casts the
            // screen ray onto the rectangle's plane and returns false when it misses.
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            worldPoint.z = rect.position.z;
            return true;
        }
    }
}
