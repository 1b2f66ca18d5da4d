// The hosts' part: boots the game stand-in, loads the mod through the loader stand-in, then either
// lists what the mod registered or plays a short fight with the named items.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using Landfall.TABS;
using UnityEngine;

LandfallContentDatabase db = ContentDatabase.Instance().LandfallContentDatabase;
Chainloader.LoadPlugins(Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "DomainClash.dll")));
Engine.Frame(0f);

// With no arguments the program only reports each pooled item and stops. Any arguments are item
// names to equip on the blue unit.
if (args.Length == 0)
{
    foreach (GameObject item in SLMA.UPool.MyPool.Objects)
    {
        // Each entry of db.Items pairs an id with an item object. When no pair holds this item,
        // FirstOrDefault gives the default pair, whose null value makes entered false and prints
        // the second message.
        var (id, entered) = db.Items.FirstOrDefault(entry => entry.Value == item);
        Console.WriteLine(entered
            ? $"{item.name}\tid {id}\ticon {db.Icons[id].texture.width}x{db.Icons[id].texture.height}"
            : $"{item.name}\tnot in the database");
    }
    return;
}

// The cast throws if the stored base is not a GameObject.
var humanoid = (GameObject)SLMALoader.SDic["bases"]["Humanoid"];
var blueprint = new UnitBlueprint { UnitBase = humanoid };
// Weapon items fill the right hand first, then the left. Given weapon items A, B and C in that
// order, A goes right, B goes left, and C joins the carried objects like any other item.
foreach (string name in args)
{
    GameObject item = SLMA.UPool.MyPool.GetObject(name);
    // The Unity null test on item skips any name for which GetObject yields nothing.
    if (!item) Console.WriteLine($"{name}: not registered by the mod, skipped");
    else if (item.GetComponentInChildren<Weapon>() && !blueprint.RightWeapon) blueprint.RightWeapon = item;
    else if (item.GetComponentInChildren<Weapon>() && !blueprint.LeftWeapon) blueprint.LeftWeapon = item;
    else blueprint.objects = blueprint.objects.Append(item).ToArray();
}

Unit blue = blueprint.Spawn(Vector3.zero, Quaternion.identity, Team.Blue)[0].GetComponent<Unit>();
Unit red = new UnitBlueprint { UnitBase = humanoid }.Spawn(new Vector3(0f, 0f, 4f), Quaternion.identity, Team.Red)[0].GetComponent<Unit>();
// Each side targets the other. DataHandler.Update then keeps distanceToTarget current, and the
// loop below has a target to hit.
blue.data.targetData = red.data;
red.data.targetData = blue.data;
// 100 frames of 0.1 each make ten seconds. Blue attacks on every tenth frame, so at most ten
// times, and only while it is alive and has a live target.
for (int frame = 1; frame <= 100; frame++)
{
    Engine.Frame(0.1f);
    // blue is tested first because a destroyed unit compares equal to null.
    DataHandler target = blue ? blue.data.targetData : null;
    if (frame % 10 == 0 && target && !blue.data.Dead)
        blue.Attack(target.mainRig.position, target.mainRig, Vector3.zero);
}

Console.WriteLine("sounds: " + string.Join(", ", ServiceLocator.GetService<SoundPlayer>().played));
foreach (var (label, unit) in new[] { ("blue", blue), ("red", red) })
    Console.WriteLine(unit
        ? $"{label}: {unit.name}, team {unit.Team}, health {unit.data.health}/{unit.data.maxHealth}, {(unit.data.Dead ? "dead" : "alive")}"
        : $"{label}: destroyed");
// Lists units made during the fight, such as ones inside objects that a hit spawns.
foreach (Unit unit in UnityEngine.Object.FindObjectsOfType<Unit>().Where(u => u != blue && u != red))
    Console.WriteLine($"also on the field: {unit.name}, team {unit.Team}, health {unit.data.health}/{unit.data.maxHealth}");
