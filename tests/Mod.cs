/*
 * Base class for every test. Its constructor loads the mod's plugins once per process, then
 * settles a frame and clears recorded sounds. Dispose removes all units, so each test starts on an
 * empty field. Helpers fetch pooled or game objects by name and spawn units from blueprints.
 */
using System;
using System.Linq;
using BepInEx;
using Landfall.TABS;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The mod as the loader loads it, once per run (the engine's state is static), and a
/// clean field for each test.</summary>
public abstract class ModTest : IDisposable
{
    /// <summary>
    /// This is static because the engine's state outlives test instances and the plugins must load
    /// only once.
    /// </summary>
    static bool loaded;
    protected static LandfallContentDatabase Db => ContentDatabase.Instance().LandfallContentDatabase;
    protected static SoundPlayer Sounds => ServiceLocator.GetService<SoundPlayer>();

    protected ModTest()
    {
        if (!loaded) Chainloader.LoadPlugins(typeof(DomainExpansion).Assembly);
        loaded = true;
        // A zero frame carries out any pending work before the test begins, and clearing the
        // sounds leaves only this test's sounds.
        Engine.Frame(0f);
        Sounds.played.Clear();
    }

    public void Dispose()
    {
        foreach (Unit unit in Object.FindObjectsOfType<Unit>())
        {
            // Deactivating hides the unit from FindObjectsOfType at once, since Destroy only
            // queues it; the zero frame after the loop carries the destroys out.
            unit.gameObject.SetActive(false);
            Object.Destroy(unit.gameObject);
        }
        Engine.Frame(0f);
    }

    protected static GameObject Pooled(string name) => SLMA.UPool.MyPool.GetObject(name);
    protected static GameObject Game(string category, string name) => (GameObject)SLMALoader.SDic[category][name];

    protected static Unit Spawn(GameObject unitBase, Team team, Vector3 at, GameObject right = null, GameObject left = null, params GameObject[] carried) =>
        new UnitBlueprint { UnitBase = unitBase, RightWeapon = right, LeftWeapon = left, objects = carried }
            .Spawn(at, Quaternion.identity, team)[0].GetComponent<Unit>();

    protected static Unit Humanoid(Team team = Team.Blue, float z = 0f, GameObject right = null, GameObject left = null, params GameObject[] carried) =>
        Spawn(Game("bases", "Humanoid"), team, new Vector3(0f, 0f, z), right, left, carried);

    /// <summary>
    /// This is an inactive parent, made on first use or again after a destroy, so every prop below
    /// it stays inactive in the hierarchy.
    /// </summary>
    static GameObject shelf;

    /// <summary>A prop carrying the given components, kept out of play like the game's prefabs.</summary>
    protected static GameObject Carrying(params Type[] components)
    {
        if (!shelf)
        {
            shelf = new GameObject("Shelf");
            shelf.SetActive(false);
        }
        var prop = new GameObject("Prop");
        prop.transform.SetParent(shelf.transform);
        foreach (Type type in components) prop.AddComponent(type);
        return prop;
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }
}
