// Stand-in for the BepInEx plugin loader: the plugin base class, its attribute, and the loader's
// step that gives each plugin class of an assembly its own GameObject (so its Awake runs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public abstract class BaseUnityPlugin : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; Version = version; }
    }

    public static class Chainloader
    {
        public static List<BaseUnityPlugin> LoadPlugins(Assembly assembly) =>
            assembly.GetTypes().Where(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && t.IsDefined(typeof(BepInPlugin)))
                .Select(t => (BaseUnityPlugin)new GameObject(t.GetCustomAttribute<BepInPlugin>().Name).AddComponent(t)).ToList();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile { }
}
