// Stand-in for the game's services (service locator, sound player) and its content database,
// which reads the game's own prefabs and materials from content.json and takes the items mods add.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Landfall.TABS
{
    public static class ServiceLocator
    {
        static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        public static T GetService<T>() where T : new() =>
            (T)(services.TryGetValue(typeof(T), out object service) ? service : services[typeof(T)] = new T());
    }

    public class SoundEffectVariations
    {
        public enum MaterialType { Default, Cardboard }
    }

    public class SoundPlayer
    {
        /// <summary>The sounds played so far, by name.</summary>
        public readonly List<string> played = new List<string>();

        public void PlaySoundEffect(string sound, float volume, Vector3 position, SoundEffectVariations.MaterialType material, Transform follow, float pitch) =>
            played.Add(sound);
    }

    public class ContentDatabase
    {
        static ContentDatabase instance;
        public LandfallContentDatabase LandfallContentDatabase { get; } = new LandfallContentDatabase();
        public static ContentDatabase Instance() => instance ?? (instance = new ContentDatabase());
    }

    public class LandfallContentDatabase
    {
        /// <summary>The game's own content: category, then name, then prefab or material.</summary>
        public readonly Dictionary<string, Dictionary<string, UnityEngine.Object>> Content;
        /// <summary>The items mods added, by id, with their icons.</summary>
        public readonly Dictionary<int, GameObject> Items = new Dictionary<int, GameObject>();
        public readonly Dictionary<int, Sprite> Icons = new Dictionary<int, Sprite>();

        internal LandfallContentDatabase()
        {
            using (JsonDocument content = JsonDocument.Parse(Assembly.GetExecutingAssembly().GetManifestResourceStream("content.json")))
                Content = content.RootElement.EnumerateObject().ToDictionary(c => c.Name, c => AssetReader.ReadAll(c.Value));
        }

        public void AddItem(int id, GameObject item, Sprite icon)
        {
            Items[id] = item;
            Icons[id] = icon;
        }
    }

    public static class UnitEvents { }
    public static class TABSCursorData { }
}

namespace Landfall.TABS.AnimationSystem
{
    public class AnimationHandler { }
}

namespace Landfall.TABS.UnitEditor
{
    public class UnitEditorManager { }
}

namespace TFBGames
{
    public class TFBGamesInfo { }
}
