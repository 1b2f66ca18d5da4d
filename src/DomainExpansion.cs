using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using Landfall.TABS;
using TechnicalItems;
using UnityEngine;

/// <summary>
/// The mod's plugin. The loader wakes it once: it registers the mod's content, gives the effects
/// their behaviour, tunes every pooled object and has each spawned unit's base dressed.
/// </summary>
[BepInPlugin("domain.expansion", "DomainExpansion", "1.0.0")]
public class DomainExpansion : BaseUnityPlugin
{
    void Awake()
    {
        LandfallContentDatabase db = ContentDatabase.Instance().LandfallContentDatabase;
        UManager.Init(db);
        // The moves and weapons below read the effects SetEffects builds, so it runs first.
        UManager.SetEffects(null);
        // A snapshot: Black Flash and Red add to the pool while they are tuned.
        foreach (GameObject item in new List<GameObject>(SLMA.UPool.MyPool.Objects))
        {
            UManager.SetMovesItems(item, db);
            UManager.SetWeapon(item, HoldingHandler.HandType.Right, Team.Red, null, item.GetComponentInChildren<MeleeWeapon>(), item.GetComponentInChildren<RangeWeapon>(), db);
            UManager.SetClothItems(item, item.GetComponentInChildren<CharacterItem>(), null, db);
            UManager.SetProjectile(item, item.GetComponentInChildren<ProjectileHit>(), db);
        }
        new Harmony("domain.expansion").PatchAll(typeof(DomainExpansion).Assembly);
    }
}

namespace DM
{
    /// <summary>Runs UManager.SetBase on every unit the game spawns.</summary>
    [HarmonyPatch(typeof(UnitBlueprint), nameof(UnitBlueprint.Spawn))]
    public static class SpawnPatch
    {
        static void Postfix(GameObject[] __result)
        {
            foreach (GameObject spawned in __result)
                UManager.SetBase(spawned.GetComponentInChildren<Unit>(), ContentDatabase.Instance().LandfallContentDatabase);
        }
    }
}
