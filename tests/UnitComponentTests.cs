/*
 * Each test builds humanoid units, hands them a carried prop holding the component under test, and
 * steps the world with Engine.Frame or Frames. It then checks what the component changed: weapons,
 * rigs, materials, health or sounds played. Fused is the shared setup for the FusionMechanic
 * tests. Distances in the swap and range tests run along z, so moving a unit with MoveTo sets its
 * distance to the other unit directly.
 */
using System.Linq;
using domainClash;
using Landfall.TABS;
using UnityEngine;
using Xunit;

/// <summary>The components that change a unit in a fight, carried on a prop of a spawned unit.</summary>
public class UnitComponentTests : ModTest
{
    /// <summary>
    /// The staff goes in the right hand and the boxer in the left, so each component sees two
    /// different melee weapons.
    /// </summary>
    static GameObject Staff => Game("weapons", "MonkStaff");
    static GameObject Boxer => Game("weapons", "Leg_Boxer");

    /// <summary>
    /// Only z is set and x and y are zeroed, so a unit moved to z=4 is 4 units from one left at the
    /// origin.
    /// </summary>
    static void MoveTo(Unit unit, float z) => unit.transform.position = new Vector3(0f, 0f, z);

    [Fact]
    public void AddMeleeBlinksGivesEveryMeleeWeaponABlink()
    {
        Unit unit = Humanoid(right: Staff, left: Boxer, carried: Carrying(typeof(AddMeleeBlinks)));
        Engine.Frame(0f);
        // Both weapons must end with exactly one attack effect, and it must be a BlinkDagger,
        // after a single zero-length frame.
        Assert.All(unit.GetComponentsInChildren<MeleeWeapon>(), w => Assert.IsType<BlinkDagger>(Assert.Single(w.attackEffects)));
    }

    [Fact]
    public void AddMeleeDashAddsOrOverwritesTheForceAnimation()
    {
        Unit unit = Humanoid(right: Staff, left: Boxer, carried: Carrying(typeof(AddMeleeDash)));
        Engine.Frame(0f);
        MeleeWeapon staff = unit.WeaponHandler.rightWeapon as MeleeWeapon;
        MeleeWeapon boxer = unit.GetComponentsInChildren<MeleeWeapon>().Single(w => w != staff);
        // The staff had no force animation, so one is added to its attack effects with force 900
        // and duration 0.4.
        var added = Assert.IsType<WeaponForceAnimation>(Assert.Single(staff.attackEffects));
        Assert.Equal((900f, 0.4f), (added.force, added.duration));
        // The boxer already carries a WeaponForceAnimation component, so its force is set to 900
        // in place: no second component appears and its attack effects stay empty.
        Assert.Empty(boxer.attackEffects);
        Assert.Equal(900f, Assert.Single(boxer.GetComponents<WeaponForceAnimation>()).force);
    }

    [Fact]
    public void AddMeleeDissarmGivesEveryMeleeWeaponADisarm()
    {
        Unit unit = Humanoid(right: Staff, left: Boxer, carried: Carrying(typeof(AddMeleeDissarm)));
        Engine.Frame(0f);
        Assert.All(unit.GetComponentsInChildren<MeleeWeapon>(), w =>
        {
            // The disarm is attached as a component on the weapon, not added to its attack
            // effects.
            Assert.NotNull(w.GetComponent<MeleeWeaponDissarm>());
            Assert.Empty(w.attackEffects);
        });
    }

    /// <summary>
    /// The prop carries the fusion component and a spawner for the rider's base, and the spawner
    /// being gone after two frames shows the spawn has run. The unit is then moved to z=3 and one
    /// frame runs, so matching positions prove the rider follows the unit and do not both just sit
    /// at the origin. Single fails on zero or several riders.
    /// </summary>
    static (Unit unit, Unit rider) Fused(string riderBase)
    {
        GameObject prop = Carrying(typeof(FusionMechanic), typeof(UnitSpawner));
        prop.GetComponent<UnitSpawner>().unitBlueprint = new UnitBlueprint { UnitBase = Game("bases", riderBase) };
        Unit unit = Humanoid(Team.Red, carried: prop);
        Frames(2);
        Assert.Null(unit.GetComponentInChildren<UnitSpawner>());
        MoveTo(unit, 3f);
        Engine.Frame(0.1f);
        return (unit, Assert.Single(Object.FindObjectsOfType<Unit>(), u => u != unit));
    }

    [Fact]
    public void FusionMechanicSpawnsOneRiderThatTakesTheUnitsRigPlaces()
    {
        (Unit unit, Unit rider) = Fused("Humanoid");
        Assert.Equal(Team.Red, rider.Team);
        // Each rig is compared by index, which works only because both units use the Humanoid base
        // and so have rigs at the same indices.
        for (int i = 0; i < unit.data.allRigs.AllRigs.Length; i++)
            Assert.Equal(unit.data.allRigs.AllRigs[i].position, rider.data.allRigs.AllRigs[i].position);
    }

    [Fact]
    public void FusionMechanicWithUnequalRigCountsMovesOnlyTheMainRig()
    {
        (Unit unit, Unit rider) = Fused("Halfling");
        // The Halfling base gives the rider a different rig set, so only the main rig is aligned
        // and the torsos stay apart.
        Assert.Equal(unit.data.mainRig.position, rider.data.mainRig.position);
        Assert.NotEqual(unit.data.torso.position, rider.data.torso.position);
    }

    [Fact]
    public void SkinnedChangesDressesTheUnitInItsFirstMaterial()
    {
        // The material is copied from a loaded asset, then renamed and tinted red, so it can be
        // told apart from the blue hat copy.
        var gold = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]) { name = "Gold", color = Color.red };
        GameObject skin = Carrying(typeof(SkinnedChanges), typeof(SkinnedMeshRenderer));
        skin.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { gold };
        // A real mesh is assigned, so the null asserted later shows the component cleared it.
        skin.GetComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
        GameObject hat = Carrying(typeof(PropItem), typeof(SkinnedMeshRenderer));
        hat.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(gold) { name = "Hat", color = Color.blue } };
        Unit unit = Humanoid(carried: new[] { skin, hat });
        Frames(2);
        SkinnedMeshRenderer[] renderers = unit.GetComponentsInChildren<SkinnedMeshRenderer>();
        Assert.Null(renderers.Single(r => r.GetComponent<SkinnedChanges>()).sharedMesh);
        // The first renderer found is taken as the body, and both of its material slots must now
        // be the red Gold material.
        SkinnedMeshRenderer body = renderers.First();
        Assert.Equal(2, body.sharedMaterials.Length);
        Assert.All(body.sharedMaterials, m => Assert.Equal(("Gold", Color.red), (m.name, m.color)));
        // A renderer on a PropItem keeps its own material.
        Assert.Equal("Hat", renderers.Single(r => r.GetComponent<PropItem>()).sharedMaterial.name);
        Material[] lastFrames = body.sharedMaterials;
        Engine.Frame(0.1f);
        // Unity objects compare false once destroyed, so the materials set on the earlier frame
        // are destroyed after one more frame.
        Assert.All(lastFrames, m => Assert.False(m));
    }

    [Fact]
    public void StandStillKeepsTheUnitFromWalking()
    {
        Unit unit = Humanoid(carried: Carrying(typeof(StandStill)));
        Frames(3, 1f);
        UnitDontWalkFor stop = unit.GetComponent<UnitDontWalkFor>();
        // After three one-second frames both values are still infinite, so the stop never runs
        // out.
        Assert.Equal(float.PositiveInfinity, stop.time);
        Assert.Equal(float.PositiveInfinity, stop.timeLeft);
    }

    [Fact]
    public void SwapDistanceBaseSwapsOncePerCrossingOfFiveUnits()
    {
        Unit unit = Humanoid(right: Staff, left: Boxer, carried: Carrying(typeof(SwapDistanceBase)));
        Unit target = Humanoid(Team.Red, 10f);
        unit.data.targetData = target.data;
        Holdable staff = unit.holdingHandler.rightObject, boxer = unit.holdingHandler.leftObject;
        Engine.Frame(0.1f);
        // With the target 10 away, beyond five, the staff fills both hands and the boxer is shrunk
        // to zero scale. The first choice plays no sound.
        Assert.Equal((staff, staff), (unit.holdingHandler.rightObject, unit.holdingHandler.leftObject));
        Assert.Equal(Vector3.zero, boxer.transform.localScale);
        Assert.Empty(Sounds.played);

        // Distance 4 is under five, so the boxer takes both hands and becomes the right weapon,
        // and one equip sound plays.
        MoveTo(target, 4f);
        Frames(2);
        Assert.Equal((boxer, boxer), (unit.holdingHandler.rightObject, unit.holdingHandler.leftObject));
        Assert.Equal((Vector3.one, Vector3.zero), (boxer.transform.localScale, staff.transform.localScale));
        Assert.Same(boxer.GetComponent<Weapon>(), unit.WeaponHandler.rightWeapon);
        Assert.Equal(new[] { "UI/EquipWeapon" }, Sounds.played);

        // Back at 8 the staff returns. The two frames add only one sound, so each crossing swaps
        // once.
        MoveTo(target, 8f);
        Frames(2);
        Assert.Equal((staff, staff), (unit.holdingHandler.rightObject, unit.holdingHandler.leftObject));
        Assert.Equal((Vector3.one, Vector3.zero), (staff.transform.localScale, boxer.transform.localScale));
        Assert.Same(staff.GetComponent<Weapon>(), unit.WeaponHandler.rightWeapon);
        Assert.Equal(2, Sounds.played.Count);
    }

    [Theory]
    [InlineData(typeof(SwapDistanceBase), true)]
    [InlineData(typeof(SwapDistanceBase), false)]
    [InlineData(typeof(SwapDistanceHalf), true)]
    [InlineData(typeof(SwapDistanceHalf), false)]
    public void SwapWithAWeaponMissingOnlyPlaysTheSound(System.Type swap, bool rightOnly)
    {
        Unit unit = rightOnly ? Humanoid(right: Staff, carried: Carrying(swap)) : Humanoid(left: Boxer, carried: Carrying(swap));
        // The target at 4 and, after the first frame, health 100 each give the component a reason
        // to swap. With one weapon, only the sound plays and the weapon and its scale stay as they
        // were.
        unit.data.targetData = Humanoid(Team.Red, 4f).data;
        Weapon weapon = unit.WeaponHandler.rightWeapon;
        Engine.Frame(0.1f);
        unit.data.health = 100f;
        Frames(2);
        Assert.Equal(new[] { "UI/EquipWeapon" }, Sounds.played);
        Assert.Same(weapon, unit.WeaponHandler.rightWeapon);
        if (rightOnly) Assert.Equal(Vector3.one, weapon.transform.localScale);
    }

    [Fact]
    public void SwapDistanceHalfSwapsAtHalfHealth()
    {
        Unit unit = Humanoid(right: Staff, left: Boxer, carried: Carrying(typeof(SwapDistanceHalf)));
        unit.data.targetData = Humanoid(Team.Red, 20f).data;
        Holdable staff = unit.holdingHandler.rightObject, boxer = unit.holdingHandler.leftObject;
        Engine.Frame(0.1f);
        // The zone test shows a humanoid at 500 health. Here 250 is exactly half and swaps to the
        // boxer, while 251 swaps back, so half itself counts as low.
        unit.data.health = 250f;
        Frames(2);
        Assert.Equal((boxer, Vector3.zero), (unit.holdingHandler.rightObject, staff.transform.localScale));
        unit.data.health = 251f;
        Engine.Frame(0.1f);
        Assert.Equal((staff, Vector3.zero), (unit.holdingHandler.rightObject, boxer.transform.localScale));
        Assert.Equal(2, Sounds.played.Count);
    }

    [Fact]
    public void WeaponRangeDoublerAttacksWithinTheSumOfDoubledRanges()
    {
        Unit unit = Humanoid(right: Staff, left: Boxer, carried: Carrying(typeof(WeaponRangeDoubler)));
        Unit target = Humanoid(Team.Red, 5.9f);
        unit.data.targetData = target.data;
        Engine.Frame(0.1f);
        // The doubled ranges are 4 for the staff and 2 for the boxer, and their sum of 6 becomes
        // the preferred distance.
        Assert.Equal(new[] { 4f, 2f }, unit.GetComponentsInChildren<Weapon>().Select(w => w.maxRange));
        Assert.Equal(6f, unit.m_PreferedDistance);
        Engine.Frame(0.1f);
        // A target at 5.9 is inside 6 and is hit on the next frame. At 6.1 it is outside, so its
        // health stays at 340.
        Assert.Equal(340f, target.data.health);
        MoveTo(target, 6.1f);
        Frames(2);
        Assert.Equal(340f, target.data.health);
    }

    [Fact]
    public void KillOverTimeTakesAPercentOfMaxHealthASecond()
    {
        KillOverTime zone = new GameObject("Zone").AddComponent<KillOverTime>();
        Unit unit = Humanoid();
        Collider hip = unit.data.mainRig.GetComponent<Collider>();
        // The half-second frame sets the time step used by the trigger calls that follow.
        Engine.Frame(0.5f);
        zone.SendMessage("OnTriggerStay", hip);
        Assert.Equal(500f, unit.data.health);
        // At 10 percent a second with a 0.5 s step, the hit is 500 × 0.1 × 0.5 = 25, giving 475.
        zone.damageOverTime = 10f;
        zone.SendMessage("OnTriggerStay", hip);
        Assert.Equal(475f, unit.data.health);
        // A collider on layer 8 is ignored, and so is a dead unit even after its health is set
        // back.
        hip.gameObject.layer = 8;
        zone.SendMessage("OnTriggerStay", hip);
        Assert.Equal(475f, unit.data.health);
        hip.gameObject.layer = 0;
        unit.data.healthHandler.Die(null);
        unit.data.health = 475f;
        zone.SendMessage("OnTriggerStay", hip);
        Assert.Equal(475f, unit.data.health);
        // The zone is destroyed so it cannot reach units in later tests.
        Object.Destroy(zone.gameObject);
    }

    [Fact]
    public void WeaponPoolEquipsAnotherGunEverySixSeconds()
    {
        string[] guns = { "Ppsh", "Mg-42", "AWP", "M2-Browning", "Barrett" };
        // A fixed seed makes the random gun choice repeat from run to run.
        UnityEngine.Random.InitState(7);
        Unit unit = Humanoid(right: Pooled("Toji's punch"), carried: Pooled("Toji Weapon Pool"));
        Weapon punch = unit.WeaponHandler.rightWeapon;
        // Eleven half-second frames add up to 5.5 s, so the punch is still held. The twelfth frame
        // reaches 6 s and destroys it.
        Frames(11, 0.5f);
        Assert.Same(punch, unit.WeaponHandler.rightWeapon);
        Engine.Frame(0.5f);
        Assert.False(punch);
        var first = Assert.IsType<RangeWeapon>(unit.WeaponHandler.rightWeapon);
        Assert.Contains(first.name.Replace("(Clone)", ""), guns);
        // The new gun's range becomes the attack distance, and its holdable becomes the right-hand
        // object.
        Assert.Equal((first.maxRange, first.GetComponent<Holdable>()), (unit.m_AttackDistance, unit.holdingHandler.rightObject));
        Assert.Equal(new[] { "UI/EquipWeapon" }, Sounds.played);
        // Another 6 s equips a gun with a different name and plays a second equip sound.
        Frames(12, 0.5f);
        Assert.False(first);
        Assert.NotEqual(first.name, unit.WeaponHandler.rightWeapon.name);
        Assert.Equal(2, Sounds.played.Count);
    }
}
