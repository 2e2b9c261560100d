// Stand-in for Unity's object cloning behind Object.Instantiate (UnityEngine), not the real engine.
#pragma warning disable SYSLIB0050 // FieldInfo.IsNotSerialized is how [NonSerialized] is read
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Clones a hierarchy: new components of the same types, serialized fields copied, references inside the hierarchy remapped.</summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static readonly Assembly stubs = typeof(Cloner).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy;
                if (original is Material m) copy = new Material(m);
                else if (original is ScriptableObject) { copy = (Object)New(original.GetType()); CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0); }
                else copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject root = CloneGo(srcGo, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var p in pairs) CopyFields(p.src, p.dst, map, 0);

            Transform t = root.transform, st = srcGo.transform;
            if (position.HasValue)
            {
                t.SetParentRaw(parent);
                t.position = position.Value; t.rotation = rotation.Value;
            }
            else if (parent != null && worldSpace)
            {
                t.SetParentRaw(parent);
                t.position = st.position; t.rotation = st.rotation;
            }
            else if (parent == null && st.parent != null)
            {
                t.localPosition = st.position; t.localRotation = st.rotation;
            }
            else t.SetParentRaw(parent);
            if (parent != null && parent.gameObject.isAsset) root.MarkAsset(true);
            foreach (var p in pairs) p.dst.OnAddedInternal();
            EngineHost.Adopt(root);
            return (Object)map[original];
        }

        static GameObject CloneGo(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            map[src] = go;
            go.tag = src.tag; go.layer = src.layer; go.activeSelfField = src.activeSelfField;
            Transform st = src.transform, t = go.transform;
            t.localPositionField = st.localPositionField; t.localRotationField = st.localRotationField; t.localScaleField = st.localScaleField;
            if (st is RectTransform sr) ((RectTransform)t).CopyFrom(sr);
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachRaw(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = CloneGo(child.gameObject, map, pairs);
                cg.transform.SetParentRaw(t);
            }
            return go;
        }

        static List<FieldInfo> GetFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool engineField = t.Assembly == stubs;
                    if (!engineField && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
                    list.Add(f);
                }
            fieldCache[type] = list;
            return list;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in GetFields(src.GetType()))
            {
                object v = f.GetValue(src);
                bool engineField = f.DeclaringType.Assembly == stubs;
                if (Serializable(f.FieldType, v, engineField, out object copied, map, depth))
                    f.SetValue(dst, copied);
            }
        }

        static object New(Type t) => t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>Like Unity's serializer on a new component: null arrays/lists become empty, null [Serializable] class fields get an instance.</summary>
        internal static void FillSerializedNulls(object obj, int depth = 0)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in GetFields(obj.GetType()))
            {
                if (f.DeclaringType.Assembly == stubs || f.GetValue(obj) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (IsSerializableClass(t) && !t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object v = Activator.CreateInstance(t);
                    FillSerializedNulls(v, depth + 1);
                    f.SetValue(obj, v);
                }
            }
        }

        static bool IsSerializableClass(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && t.Namespace?.StartsWith("System") != true && !typeof(Object).IsAssignableFrom(t)
            && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);

        /// <summary>Value to store in the clone; false when Unity would not serialize it (the clone keeps its initializer value).</summary>
        static bool Serializable(Type declared, object v, bool engineField, out object result, Dictionary<object, object> map, int depth)
        {
            result = v;
            if (v == null)
            {
                if (depth > 6 || engineField) return true;
                if (declared.IsArray && declared.GetArrayRank() == 1) { result = Array.CreateInstance(declared.GetElementType(), 0); return true; }
                if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>)) { result = Activator.CreateInstance(declared); return true; }
                if (IsSerializableClass(declared) && !declared.IsValueType && declared.GetConstructor(Type.EmptyTypes) != null) { result = Activator.CreateInstance(declared); CopyFields(result, result, map, depth + 1); return true; }
                return true;
            }
            // Types here are judged by the value's runtime type. A field declared as an interface
            // or a base class that holds a [Serializable] instance is copied with its derived type
            // and fields. Unity serializes such a field by its declared type alone, and an
            // interface-typed field not at all.
            Type t = v.GetType();
            if (v is Object uo) { result = map.TryGetValue(uo, out object m) ? m : uo; return true; }
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return true;
            if (t.IsArray)
            {
                Array a = (Array)v;
                if (a.Rank != 1) return engineField;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { Serializable(t.GetElementType(), a.GetValue(i), engineField, out object e, map, depth + 1); n.SetValue(e, i); }
                result = n; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object o in l) { Serializable(et, o, engineField, out object e, map, depth + 1); n.Add(e); }
                result = n; return true;
            }
            if (t.IsValueType)
            {
                // A struct from user code that is not [Serializable] is copied whole here. A
                // [Serializable] one also keeps its [NonSerialized] fields, since its boxed source
                // value is reused. Unity copies neither; it leaves them as the new component's
                // initializers set them.
                if (t.Assembly == stubs || !IsSerializableClass(t)) return true;
                CopyFields(v, v, map, depth + 1); result = v; return true;
            }
            if (v is Delegate) return false;
            if (IsSerializableClass(t) && depth < 8)
            {
                // An instance met twice in one clone is copied once and shared by every field that
                // pointed at it. Unity serializes plain [Serializable] classes by value, so those
                // fields get separate copies in its clone.
                if (map.TryGetValue(v, out object done)) { result = done; return true; }
                object n = New(t);
                map[v] = n;
                // a UnityEvent's runtime listeners are not copied (as in Unity)
                if (!(v is UnityEngine.Events.UnityEventBase)) CopyFields(v, n, map, depth + 1);
                result = n; return true;
            }
            return engineField;
        }
    }
}
