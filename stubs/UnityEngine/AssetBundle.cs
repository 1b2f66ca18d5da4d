// Stand-in for the Unity engine's AssetBundle, reading the placeholder format: a JSON object of
// asset name to asset. A string names a plain asset's engine type; an object is a GameObject whose
// keys are component types (with their field values) or child GameObjects in the same form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        Dictionary<string, Object> assets;

        public static AssetBundle LoadFromStream(Stream stream)
        {
            using (JsonDocument document = JsonDocument.Parse(stream))
                return new AssetBundle { assets = AssetReader.ReadAll(document.RootElement) };
        }

        public Object LoadAsset(string name) => assets.TryGetValue(name, out Object asset) ? asset : null;
    }

    /// <summary>Builds assets from the placeholder format. Assets stay outside the scene, as prefabs do.</summary>
    internal static class AssetReader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Dictionary<string, Object> ReadAll(JsonElement assets) =>
            assets.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Name, p.Value));

        static Object Read(string name, JsonElement value)
        {
            return value.ValueKind == JsonValueKind.String ? Plain(FindType(value.GetString()), name) : Build(name, value, null);
        }

        static Object Plain(Type type, string name)
        {
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static GameObject Build(string name, JsonElement value, Transform parent)
        {
            var gameObject = new GameObject(name);
            Engine.scene.Remove(gameObject);
            gameObject.transform.SetParent(parent, false);
            foreach (JsonProperty p in value.EnumerateObject())
            {
                Type type = FindType(p.Name);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                    Build(p.Name, p.Value, gameObject.transform);
                else
                    Fill(type == typeof(Transform) ? gameObject.transform : gameObject.Attach(type), p.Value);
            }
            return gameObject;
        }

        static void Fill(object target, JsonElement values)
        {
            foreach (JsonProperty p in values.EnumerateObject())
            {
                FieldInfo field = target.GetType().GetField(p.Name);
                if (field != null)
                    field.SetValue(target, Convert(p.Value, field.FieldType));
                else
                {
                    // An unknown key throws here, while Unity's loading skips serialized data that
                    // no field matches.
                    PropertyInfo property = target.GetType().GetProperty(p.Name) ?? throw new InvalidDataException($"{target.GetType().Name} has no {p.Name}");
                    property.SetValue(target, Convert(p.Value, property.PropertyType));
                }
            }
        }

        static object Convert(JsonElement value, Type type)
        {
            if (type == typeof(bool)) return value.GetBoolean();
            if (type == typeof(string)) return value.GetString();
            if (type.IsEnum) return Enum.ToObject(type, value.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(value.GetDouble(), type);
            // An asset reference becomes a new, empty object of the field's type carrying only the
            // given name. In Unity, the field points at the referenced asset itself.
            if (typeof(Object).IsAssignableFrom(type)) return Plain(type, value.GetString());
            if (type.IsArray)
            {
                object[] items = value.EnumerateArray().Select(item => Convert(item, type.GetElementType())).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            object result = Activator.CreateInstance(type, true);
            if (!type.IsValueType)
                Fill(result, value);
            else
            {
                // A vector, quaternion or colour: its numbers in field order.
                FieldInfo[] fields = type.GetFields();
                int i = 0;
                foreach (JsonElement number in value.EnumerateArray()) fields[i++].SetValue(result, number.GetSingle());
            }
            return result;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            found = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).OrderBy(a => a != typeof(Object).Assembly)
                .SelectMany(a => a.GetExportedTypes()).FirstOrDefault(t => t.Name == name);
            return found == null ? null : types[name] = found;
        }
    }
}
