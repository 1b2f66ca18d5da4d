// Stand-in for the Unity engine's Object: names, hide flags, Unity's null rules, Instantiate
// (Unity-like cloning) and Destroy (deferred to the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [Flags]
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public HideFlags hideFlags;

        public string name { get => GetName(); set => SetName(value); }
        protected virtual string GetName() => objectName;
        protected virtual void SetName(string value) => objectName = value;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = !a, bGone = !b;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equals to null here;
        /// Unity's Equals follows the same destroyed-object rule as ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject go)
                return (T)(Object)Cloner.CloneHierarchy(go, parent);
            if (original is Component c)
            {
                GameObject copy = Cloner.CloneHierarchy(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return (T)(Object)copy.components[index];
            }
            Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
            Cloner.CopyFields(original, clone, new Dictionary<Object, Object> { [original] = clone }, typeof(Object));
            clone.name = original.name + "(Clone)";
            clone.hideFlags = original.hideFlags;
            return (T)clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = Cloner.CloneHierarchy(original, parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.pendingDestroys.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal virtual void DestroyNow() => destroyed = true;
    }

    /// <summary>Copies objects the way Instantiate does: serialized fields, deep for arrays, lists
    /// and plain classes, with references into the cloned hierarchy pointed at the copies.</summary>
    internal static class Cloner
    {
        internal static GameObject CloneHierarchy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject clone = Shell(original, parent, map, pairs);
            foreach (var (source, copy) in pairs)
                CopyFields(source, copy, map, typeof(Component));
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject Shell(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { hideFlags = source.hideFlags, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component added = copy.Attach(c.GetType());
                map[c] = added;
                pairs.Add((c, added));
            }
            foreach (Transform child in source.transform.children.ToArray())
                Shell(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        /// <summary>Copies the serialized fields declared below stopAt.</summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, Type stopAt)
        {
            for (Type t = source.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f))
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        internal static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                // Delegates are shared with the clone here, whereas Unity does not serialize plain
                // delegate fields, so its clone keeps its own initial value.
                case Delegate _: return value;
                case Array array:
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Generic types other than lists, such as dictionaries, are shared by reference here;
            // Unity does not serialize them, so its clone keeps what its own initializers give.
            if (type.IsGenericType) return value;
            // Any other class is copied field by field without the [Serializable] check Unity
            // makes; Unity leaves fields of classes lacking it uncopied.
            object plain = Activator.CreateInstance(type, true);
            CopyFields(value, plain, map, typeof(object));
            return plain;
        }
    }
}
