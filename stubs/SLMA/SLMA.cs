// Stand-in for the SLMA modding library: the game's content by category (SLMALoader.SDic), field
// copies between components (SLMA.s.DeepCopyOf) and the object pool that registers mod content.
using System;
using System.Collections.Generic;
using System.Reflection;
using Landfall.TABS;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SLMALoader
{
    static Dictionary<string, Dictionary<string, Object>> sdic;
    /// <summary>The game's content by category and name, filled from its content database when first read.</summary>
    public static Dictionary<string, Dictionary<string, Object>> SDic =>
        sdic ?? (sdic = ContentDatabase.Instance().LandfallContentDatabase.Content);
}

namespace SLMA
{
    public static class s
    {
        /// <summary>Copies the fields that T and its game-side bases declare from source onto target.</summary>
        public static T DeepCopyOf<T>(T target, T source)
        {
            for (Type t = typeof(T); t != null && t.Namespace != "UnityEngine" && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Cloner.CopyValue(f.GetValue(source), new Dictionary<Object, Object>()));
            return target;
        }
    }

    public class UPool
    {
        public static UPool MyPool = new UPool();
        readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        GameObject holder;

        /// <summary>The pooled objects, in the order they were added.</summary>
        public IEnumerable<GameObject> Objects => objects.Values;

        /// <summary>Keeps an inactive, named clone of source (replacing one of that name); with
        /// addToDatabase it also enters the game's database under id with icon. keep: the clone
        /// lives across scene loads, which this one-scene stand-in always does.</summary>
        public GameObject AddObject(string name, GameObject source, bool keep, HideFlags hideFlags, Sprite icon, int id, bool addToDatabase)
        {
            if (!holder)
            {
                holder = new GameObject("UPool");
                holder.SetActive(false);
            }
            if (objects.TryGetValue(name, out GameObject old)) Object.Destroy(old);
            GameObject clone = Object.Instantiate(source, holder.transform);
            clone.name = name;
            clone.hideFlags = hideFlags;
            objects[name] = clone;
            if (addToDatabase) ContentDatabase.Instance().LandfallContentDatabase.AddItem(id, clone, icon);
            return clone;
        }

        public GameObject GetObject(string name) => objects.TryGetValue(name, out GameObject found) ? found : null;
    }
}

namespace SLMAcore
{
    public class SLMACore { }
}
