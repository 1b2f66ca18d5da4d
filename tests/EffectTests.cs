/*
 * Checks that mod effects reach units the way play delivers them. Either a blue humanoid carrying
 * a pooled weapon strikes a red one and a 0.1-second frame runs, or an effect prefab is put
 * straight on a unit. The tests then look at which units remain, their names and teams, the sounds
 * played and the stats changed. Random is seeded before each chance roll so the outcome repeats on
 * every run.
 */
using System.Linq;
using Landfall.TABS;
using UnityEngine;
using Xunit;

/// <summary>The effects as the game puts them on units: by a weapon's hit, or pinged when they come again.</summary>
public class EffectTests : ModTest
{
    /// <summary>
    /// The attacker stands at z -1, one step from a default target at 0, and the frame after the
    /// attack lets the hit take effect.
    /// </summary>
    static Unit Hit(string weapon, Unit target)
    {
        Unit attacker = Humanoid(Team.Blue, -1f, Pooled(weapon));
        attacker.Attack(target.data.mainRig.position, target.data.mainRig, Vector3.zero);
        Engine.Frame(0.1f);
        return attacker;
    }

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so this lists the live units other than those
    /// passed in.
    /// </summary>
    static Unit[] Others(params Unit[] known) => Object.FindObjectsOfType<Unit>().Where(u => !known.Contains(u)).ToArray();

    [Fact]
    public void MahitoPunchTransfiguresAWoundedHumanoidForTheOtherTeam()
    {
        Random.InitState(0);
        Unit target = Humanoid(Team.Red);
        target.data.health = 140f;
        Unit attacker = Hit("Mahito Punch", target);
        // A destroyed unit converts to false under the engine's null rule, so this asserts the
        // target was removed.
        Assert.False(target);
        Unit copy = Assert.Single(Others(attacker));
        Assert.Equal(("Mahito2_Base_Transform", Team.Blue), (copy.name, copy.Team));
        Assert.InRange(copy.unitBlueprint.sizeMultiplier, 0.8f, 1.3f);
        Assert.Equal(0.3f, copy.data.ragdollControl);
        Assert.Equal(new[] { "Effects/Fear" }, Sounds.played);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "E_Mahito(Clone)");
    }

    [Fact]
    public void MahitoPunchLeavesHealthyUnitsAndBuildingsAlone()
    {
        Unit healthy = Humanoid(Team.Red);
        // The building sits at z 1, clear of the first target, and has low health, so only its
        // unit type can be why it stays.
        Unit building = Humanoid(Team.Red, 1f);
        building.unitType = Unit.UnitType.AIBuilding;
        building.data.health = 10f;
        Unit attacker = Hit("Mahito Punch", healthy);
        attacker.Attack(building.data.mainRig.position, building.data.mainRig, Vector3.zero);
        Engine.Frame(0.1f);
        Assert.True(healthy && building);
        Assert.Empty(Others(attacker, healthy, building));
        Assert.Empty(Sounds.played);
    }

    [Fact]
    public void InoMindSwitchPutsACopyOnTheOtherTeamNineTimesInTen()
    {
        UnitEffectBase mind = Pooled("Ino Mind Switch").GetComponent<AddObjectEffect>().EffectPrefab;
        // Seed 14 gives the one roll in ten that keeps the unit, and seed 0 below gives a switch.
        Random.InitState(14);
        Unit kept = Humanoid(Team.Red);
        UnitEffectBase.PutOn(kept, mind);
        Engine.Frame(0.1f);
        Assert.True(kept && !kept.data.Dead);

        Random.InitState(0);
        Unit target = Humanoid(Team.Red, 2f);
        UnitEffectBase.PutOn(target, mind);
        Engine.Frame(0.1f);
        Assert.False(target);
        Unit copy = Assert.Single(Others(kept));
        Assert.Equal(("Humanoid", Team.Blue), (copy.name, copy.Team));
        Assert.Equal(new[] { "Neon Attacks/Stasis" }, Sounds.played);
    }

    [Fact]
    public void InvertedSpearWeakensItsUnitAndStacksWhenPinged()
    {
        Random.InitState(0);
        Unit target = Humanoid(Team.Red);
        Unit attacker = Hit("Inverted Spear", target);
        Assert.Equal((0.2f, 0.5f, 1f, 0.5f), (target.data.muscleControl, target.data.ragdollControl, target.fleesWithinThisManyMeters, target.turnSpeed));
        attacker.Attack(target.data.mainRig.position, target.data.mainRig, Vector3.zero);
        // The second hit runs without a frame, so stacking applies at once: muscle control 0.2
        // times 0.2 gives 0.04, ragdoll and turn speed halve, and flee range doubles.
        Assert.Equal(0.04f, target.data.muscleControl, 5);
        Assert.Equal((0.25f, 2f, 0.25f), (target.data.ragdollControl, target.fleesWithinThisManyMeters, target.turnSpeed));
    }
}
