// Stand-in for the part of Unity's serializer that scripts rely on: a new component's serialized fields start
// as empty objects, lists, arrays and strings; Instantiate copies a GameObject tree with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly != engine && Unserializable(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || (t.Assembly == engine && !f.Name.Contains("BackingField") && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(Transform) && t != typeof(RectTransform)))
                        yield return f;
                }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsAbstract
                && t.IsDefined(typeof(SerializableAttribute), false);
        }
        // Like Unity's serializer, a class without a parameterless constructor is still made, its fields left empty.
        static object Create(Type t)
        {
            return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }
        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        // Unity's serializer leaves out multi-dimensional and nested arrays or lists, dictionaries and interfaces.
        static bool Unserializable(Type t)
        {
            if (t.IsArray && t.GetArrayRank() > 1) return true;
            Type e = t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
            if (e != null) return e.IsArray || IsList(e) || Unserializable(e);
            return t.IsInterface || t.IsClass && t.IsGenericType;
        }

        internal static void FillSerializedFields(object obj) { Fill(obj, 0); }

        static void Fill(object obj, int depth)
        {
            // Nesting stops after eight levels here, which is fewer than Unity's serializer, whose
            // limit is ten levels; deeper serializable classes are left null here.
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (IsList(t)) v = Activator.CreateInstance(t);
                else if (IsSerializableClass(t)) { v = Create(t); Fill(v, depth + 1); }
                if (v != null) f.SetValue(obj, v);
            }
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                // Field values are assigned as they are, so a list, array or serializable class
                // object ends up shared between the original and the copy; Unity's copy gets its
                // own instances.
                foreach (FieldInfo f in SerializedFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go ?? comp.gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CreateTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                var c = pair.Key as Component;
                if (c == null || c is Transform) continue;
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                    if (Copyable(f.GetValue(c))) f.SetValue(pair.Value, Copy(f.GetValue(c), map, 0));
                FillSerializedFields(pair.Value);
            }
            if (parent != null) clone.transform.SetParent(parent, worldSpace && position == null);
            if (position != null) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
            if (clone.activeInHierarchy) FrameLoop.HierarchyActivationChanged(clone, true);
            return go != null ? clone : (Object)map[comp];
        }

        static GameObject CreateTree(GameObject source, Dictionary<object, object> map)
        {
            var types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            var clone = new GameObject(source.name, types);
            clone.SetActiveSilently(source.activeSelf);
            clone.tag = source.tag; clone.layer = source.layer;
            clone.transform.CopyFrom(source.transform);
            map[source] = clone; map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = clone;
                var b = c as Behaviour;
                if (b != null) ((Behaviour)copy).SetEnabledSilently(b.enabled);
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CreateTree(child.gameObject, map);
                childClone.transform._parent = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        // Values Unity's serializer would carry over; anything else keeps the new object's own default.
        static bool Copyable(object v)
        {
            if (v == null || v is Object || v is string) return true;
            Type t = v.GetType();
            return t.IsValueType || t.IsArray || IsList(t) || IsSerializableClass(t) || t.Assembly == engine && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static object Copy(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string) || depth > 7) return value;
            if (t.IsArray)
            {
                var src = (Array)value;
                Array arr = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(Copy(src.GetValue(i), map, depth + 1), i);
                return arr;
            }
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)value) list.Add(Copy(o, map, depth + 1));
                return list;
            }
            if (IsSerializableClass(t) || t.Assembly == engine && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Create(t);
                foreach (FieldInfo f in SerializedFields(t))
                    if (Copyable(f.GetValue(value))) f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }

}
