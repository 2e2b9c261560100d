// Stand-in for Unity's GameObject (UnityEngine), not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfField = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool dontDestroyOnLoad, destroying;
        [NonSerialized] Transform transformField;
        [NonSerialized] string tagField = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transformField = rect ? new RectTransform() : new Transform();
            AttachRaw(transformField);
            EngineHost.Register(this);
        }

        public GameObject gameObject => this;
        public Transform transform => transformField;
        /// <summary>
        /// Any string is stored as the tag, unlike Unity, which throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get => tagField; set => tagField = value; }
        /// <summary>
        /// Any int is kept as the layer, unlike Unity, which refuses a layer outside 0 to 31 and
        /// logs an error.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !destroyed && activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        public bool CompareTag(string t) => tagField == t;

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineHost.Activate(this);
            else if (was && !now) EngineHost.Deactivate(this);
        }

        internal void AttachRaw(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        internal void MarkAsset(bool value)
        {
            isAsset = value;
            foreach (Transform c in transformField.children) c.gameObject.MarkAsset(value);
        }

        internal void ReplaceTransform(RectTransform rt)
        {
            Transform old = transformField;
            rt.localPositionField = old.localPositionField; rt.localRotationField = old.localRotationField; rt.localScaleField = old.localScaleField;
            Transform p = old.parent;
            int index = p != null ? p.children.IndexOf(old) : -1;
            if (p != null) p.children[index] = rt;
            rt.parentField = p;
            foreach (Transform c in old.children) { c.parentField = rt; rt.children.Add(c); }
            old.children.Clear();
            components[components.IndexOf(old)] = rt;
            rt.go = this;
            transformField = rt;
            old.destroyed = true;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (transformField is RectTransform r) return r;
                RectTransform rt = new RectTransform();
                ReplaceTransform(rt);
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerializedNulls(c);
            AttachRaw(c);
            c.OnAddedInternal();
            if (c is MonoBehaviour mb) EngineHost.AddBehaviour(mb);
            else EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type) return c; return null; }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { List<T> r = new List<T>(); foreach (Component c in components) if (c is T t) r.Add(t); return r.ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public Component[] GetComponents(Type type) { List<Component> r = new List<Component>(); foreach (Component c in components) if (type.IsInstanceOfType(c)) r.Add(c); return r.ToArray(); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (T t in Walk<T>(includeInactive)) return t;
            return default;
        }
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Component c in Walk<Component>(includeInactive)) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => new List<T>(Walk<T>(includeInactive)).ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(Walk<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in Walk<Component>(includeInactive)) if (type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }

        IEnumerable<T> Walk<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (Component c in components.ToArray()) if (c is T t) yield return t;
            foreach (Transform ch in transformField.children.ToArray())
                foreach (T t in ch.gameObject.Walk<T>(includeInactive)) yield return t;
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = transformField; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components) if (c is T r) return r;
            return default;
        }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformField; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { Component c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> r = new List<T>();
            for (Transform t = transformField; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.GetComponents<T>());
            return r.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                foreach (GameObject g in EngineHost.SceneObjects())
                    if (g.transform.parent == null && g.activeInHierarchy)
                    {
                        int s = path.IndexOf('/');
                        if (s < 0) { if (g.name == path) return g; continue; }
                        if (g.name != path.Substring(0, s)) continue;
                        Transform t = g.transform.Find(path.Substring(s + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject g in EngineHost.SceneObjects()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined simply gives null in this stub, unlike Unity, which throws
            // for a tag missing from the project's tag list.
            foreach (GameObject g in EngineHost.SceneObjects()) if (g.tagField == tag && g.activeInHierarchy) return g;
            return null;
        }
    }
}
