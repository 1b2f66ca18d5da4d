/*
 * Checks, item by item, the values the mod's tuning leaves on pooled weapons, moves, projectiles
 * and effects. These are component numbers, the object each spawner points at, and the renderers
 * and components turned off. Flight and Black Flash are checked as rebuilt items. Assert.Same
 * checks that references point at the registered objects themselves rather than at copies.
 */
using System.Linq;
using domainClash;
using Landfall.TABS;
using TechnicalItems;
using UnityEngine;
using Xunit;

/// <summary>What SetMovesItems, SetWeapon, SetClothItems and SetProjectile give the pooled items
/// while the mod loads, computed from the game content's own values.</summary>
public class TuningTests : ModTest
{
    /// <summary>
    /// Gives the first T on the pooled object or any child, or null when there is none, which the
    /// Flight test relies on.
    /// </summary>
    static T Of<T>(string pooled) => Pooled(pooled).GetComponentInChildren<T>();
    /// <summary>
    /// Same-instance checks against this rely on the bundle loader handing back one object per
    /// name.
    /// </summary>
    static GameObject Bundle(string name) => UManager.Utility.LoadBundleGameObject(name);

    [Fact]
    public void KicksAndDashesAreScaled()
    {
        Assert.Equal((2.2f, 12f), (Of<DodgeMove>("Toji Kick").animationSpeed, Of<DodgeMove>("Toji Kick").forceMultiplier));
        CollisionWeapon kick = Of<CollisionWeapon>("Toji Kick");
        // Damage is compared to four places because it is computed from the game content's own
        // values rather than written as a literal.
        Assert.Equal(30f, kick.damage, 4);
        Assert.Equal((1.5f, true), (kick.cooldown, kick.ignoreTeamMates));
        Assert.Equal((180f, 240f), (Of<CollisionWeapon>("Ino Kick").onImpactForce, Of<CollisionWeapon>("Todo Kick").onImpactForce));
        // The quick dash keeps its Explosion component, but switched off.
        Assert.False(Of<Explosion>("Toji Quick Dash").enabled);
        Assert.Equal(18f, Of<DodgeMove>("Toji Quick Dash").forceMultiplier);
    }

    [Fact]
    public void DomainsSpawnTheirBundleObjectInBlackWithACopiedDodge()
    {
        // Each case names the move, the bundle object it must spawn, and its expected dodge
        // animation speed, force multiplier and max range.
        foreach (var (move, dome, dodge) in new[] { ("Domain Expansion: Infinite Void (OLD)", "E_Infinty", (4.5f, 10f, 4f)), ("Domain Expansion: Malevolent Shrine", "E_Shrine", (2.4f, 20f, 12f)) })
        {
            Assert.Same(Bundle(dome), Of<SpawnObject>(move).objectToSpawn);
            Assert.All(Bundle(dome).GetComponentsInChildren<Renderer>(), r => Assert.Equal(new Color(0f, 0f, 0f, 0.7f), r.sharedMaterial.color));
            // This uses GetComponent on the root rather than a child, because the copied dodge
            // sits on the move's top object.
            DodgeMove copied = Pooled(move).GetComponent<DodgeMove>();
            Assert.Equal(dodge, (copied.animationSpeed, copied.forceMultiplier, copied.maxRange));
            // The prop is hidden three ways: its component is disabled, it is scaled to zero and
            // every renderer is off.
            Assert.False(Of<PropItem>(move).enabled);
            Assert.Equal(Vector3.zero, Of<PropItem>(move).transform.localScale);
            Assert.All(Pooled(move).GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
        }
        // Only the shrine's walk lock is switched off, with zero time; the old Infinite Void keeps
        // its lock on.
        Assert.Equal((false, 0f), (Of<UnitDontWalkFor>("Domain Expansion: Malevolent Shrine").enabled, Of<UnitDontWalkFor>("Domain Expansion: Malevolent Shrine").time));
        Assert.True(Of<UnitDontWalkFor>("Domain Expansion: Infinite Void (OLD)").enabled);
    }

    [Fact]
    public void MakisBlockParriesHarder()
    {
        Assert.Equal((70f, 1200f), (Of<Parry>("Maki's Block").parryPower, Of<Parry>("Maki's Block").force));
        Assert.Equal((2f, 6f), (Of<DodgeMove>("Maki's Block").animationSpeed, Of<DodgeMove>("Maki's Block").forceMultiplier));
    }

    [Fact]
    public void MovesCarryTheModsEffects()
    {
        // The mind switch carries the MindTransfer component of the pooled Eff_Mind, and the Self
        // Embodiment domain spawns the pooled Eff_SEOP itself.
        Assert.Same(Of<MindTransfer>("Eff_Mind"), Of<AddObjectEffect>("Ino Mind Switch").EffectPrefab);
        Assert.Same(Pooled("Eff_SEOP"), Of<SpawnObject>("Domain Expansion: Self Embodiment Of Perfection").objectToSpawn);
    }

    [Fact]
    public void FlightIsRebuiltAsASustainedMovement()
    {
        // The spawner and its particles are gone, and the item moves the unit itself through a
        // DodgeMove used as movement.
        Assert.Null(Of<SpawnObject>("Flight"));
        Assert.Empty(Pooled("Flight").GetComponentsInChildren<ParticleSystem>());
        DodgeMove dodge = Of<DodgeMove>("Flight");
        // Both multipliers are plain 1, with no self-cancel, no random or mass-divided force and a
        // zero range.
        Assert.Equal((1f, 1f, true, false, false, false, 0f, 0f), (dodge.animationSpeed, dodge.forceMultiplier, dodge.usedAsMovement, dodge.cancelSelf, dodge.randomForceMultiplier, dodge.divideForceByMass, dodge.minRange, dodge.maxRange));
        Assert.Equal(new[] { 10f, 20f }, dodge.moves.Select(m => m.force));
        Assert.Equal((12, 5, 1f), ((int)dodge.moves[0].forceDirection, (int)dodge.moves[0].rigidbodyToMove, dodge.moves[0].randomMultiplier));
        // This is a flat curve at 1 from time 0 to 6, the same two keys that
        // AnimationCurve.Constant(0, 6, 1) builds.
        Assert.Equal(new[] { (0f, 1f), (6f, 1f) }, dodge.moves[1].forceCurve.keys.Select(k => (k.time, k.value)));
        ConditionalEvent conditional = Of<ConditionalEvent>("Flight");
        Assert.Equal((true, false, 0f), (conditional.controllableByPlayer, conditional.isStunnable, conditional.failChancePer100Hp));
        Assert.Equal((true, 0f), (conditional.events[0].checkAutomatically, conditional.events[0].delay));
        EventCondition condition = Assert.Single(conditional.events[0].conditions);
        // Enum fields are compared as ints: condition type 0 and value type 1, tested against the
        // value 12.
        Assert.Equal((0, 12f, 1), ((int)condition.conditionType, condition.value, (int)condition.valueType));
        Assert.Equal((0f, 0f), (Of<DelayEvent>("Flight").delay, Of<DelayEvent>("Flight").randomDelay));
        // The target body part is 2 as an int, and the unit is placed 3 below it.
        Assert.Equal((2, new Vector3(0f, -3f, 0f)), ((int)Of<GoToBodyPart>("Flight").targetPart, Of<GoToBodyPart>("Flight").customUnitOffset));
        Assert.Equal(8f, Of<UnitDontFallForSeconds>("Flight").seconds);
    }

    [Fact]
    public void BlackFlashSpawnsARedExplosionThroughAnEnlargedHiddenCollider()
    {
        // BFExplosion is pooled although LoadingTests does not list it, and the weapon must spawn
        // that exact pooled object.
        GameObject explosion = Pooled("BFExplosion");
        Assert.Same(explosion, Of<MeleeWeaponSpawn>("Black Flash").objectToSpawn);
        ParticleSystem particles = explosion.GetComponentInChildren<ParticleSystem>();
        // The explosion's particles are red, faster and larger, simulated in world space and
        // capped at 200.
        Assert.Equal((Color.red, 2.4f, 2.2f, 200, ParticleSystemSimulationSpace.World), (particles.startColor, particles.playbackSpeed, particles.startSize, particles.maxParticles, particles.simulationSpace));
        Assert.Equal(Vector3.zero, particles.transform.localPosition);
        Assert.Equal((Color.red, 3f), (explosion.GetComponentInChildren<ParticleSystemRenderer>().sharedMaterial.color, explosion.GetComponentInChildren<ParticleSystemRenderer>().lengthScale));

        MeleeWeapon melee = Of<MeleeWeapon>("Black Flash");
        Assert.Equal(0.9f, melee.maxRange, 5);
        Assert.Equal((new Vector3(0f, 0f, 7f), 1), (melee.swingDirection, (int)melee.possessionAimingMode));
        Assert.Equal((500f, 0.2f), (Of<WeaponForceAnimation>("Black Flash").force, Of<WeaponForceAnimation>("Black Flash").duration));
        Assert.True(Of<Holdable>("Black Flash").ignoreDissarm);
        Transform collider = Of<BoxCollider>("Black Flash").transform;
        // The collider's 3.7 scale is local, so it is measured against the weapon's 0.4 root
        // scale; with every mesh renderer off it leaves an enlarged, hidden hit area.
        Assert.Equal((Vector3.one * 3.7f, Vector3.zero, Vector3.one * 0.4f), (collider.localScale, collider.localPosition, Pooled("Black Flash").transform.localScale));
        Assert.All(Pooled("Black Flash").GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
        // This is the weapon's own particle system, separate from the explosion's: red again, but
        // capped at 800.
        Assert.Equal((Color.red, 800), (Of<ParticleSystem>("Black Flash").startColor, Of<ParticleSystem>("Black Flash").maxParticles));
    }

    [Fact]
    public void ThrowsAndBlastsAreRetuned()
    {
        RangeWeapon blue = Of<RangeWeapon>("Lapse Blue");
        // Lapse Blue fires every 4 seconds out to 15, and Reversal Red fires every second out to
        // 10.
        Assert.Equal((4f, 15f), (blue.internalCooldown, blue.maxRange));
        Assert.Equal((1f, 10f), (Of<RangeWeapon>("Reversal Red").internalCooldown, Of<RangeWeapon>("Reversal Red").maxRange));
        foreach (string blast in new[] { "Lapse Blue", "Reversal Red" })
        {
            Assert.False(Of<ShowProjectile>(blast).enabled);
            Assert.Equal((400f, 2f), (Of<ForcePoint>(blast).force, Of<ForcePoint>(blast).radius));
        }
        RangeWeapon nobara = Of<RangeWeapon>("Nobara Throw"), piccolo = Of<RangeWeapon>("Piccolo Throw");
        // Nobara spreads five objects over 15, while Piccolo throws one over 10.
        Assert.Equal((15f, 5, 2.6f), (nobara.spread, nobara.numberOfObjects, nobara.internalCooldown));
        Assert.Equal((10f, 1, 3f), (piccolo.spread, piccolo.numberOfObjects, piccolo.internalCooldown));
        Assert.False(Of<ShowProjectile>("Nobara Throw").enabled);
    }

    [Fact]
    public void PunchesAndStavesAreRetuned()
    {
        Holdable punch = Of<Holdable>("Toji's punch");
        Assert.Equal((true, 6f), (punch.ignoreDissarm, punch.holdForce));
        Assert.Equal(3.6f, Of<DodgeMove>("Toji's punch").animationSpeed, 5);
        Assert.Equal(3f, Of<DodgeMove>("Toji's punch").forceMultiplier);
        Assert.Equal((Vector3.one * 0.6f, Vector3.one * 0.65f), (Of<BoxCollider>("Toji's punch").transform.localScale, Of<BoxCollider>("Rock Lee's punch").transform.localScale));
        Assert.Equal(6f, Of<DodgeMove>("Rock Lee's punch").forceMultiplier);
        Assert.Equal((3f, Vector3.forward), (Of<MeleeWeapon>("Maki's Polearm").curveForce, Of<MeleeWeapon>("Maki's Polearm").swingDirection));
        // The Fan spawns the game's own explosion from the explosions category, not a bundle
        // object.
        Assert.Same(Game("explosions", "E_FanSpearBlow"), Of<MeleeWeaponSpawn>("Fan").objectToSpawn);
        foreach (var (weapon, spawned) in new[] { ("Hikari's punch", "E_Hikari"), ("OFA Punch", "E_OFA"), ("Explosive Punch", "E_BakugoExplo"), ("Mahito Punch", "E_Mahito"), ("Inverted Spear", "E_Toji") })
            Assert.Same(Bundle(spawned), Of<MeleeWeaponSpawn>(weapon).objectToSpawn);
        // The melee add-effect prefabs are the components on the pooled effect objects, the same
        // ones LoadingTests shows wired once.
        Assert.Same(Of<TojiKnife>("Eff_Toji"), Of<MeleeWeaponAddEffect>("Inverted Spear").EffectPrefab);
        Assert.Same(Of<IdleTransfiguration>("Eff_TFig"), Of<MeleeWeaponAddEffect>("Mahito Punch").EffectPrefab);
    }

    [Fact]
    public void TojisSnakeShowsAStaticSnakeOnItsTube()
    {
        // A zero-length frame runs first, so the checks see the snake after one frame's updates.
        Engine.Frame(0f);
        GameObject snake = Pooled("Toji's Snake");
        Assert.Null(snake.GetComponentInChildren<SkinnedMeshRenderer>());
        Transform tube = snake.transform.Find("CP_Ancient_Arrowtube001");
        // The mesh name ends in (Clone), so it is an instantiated copy, while the tube's own
        // renderer carries no materials.
        Assert.Equal("Snake_Mesh(Clone)", tube.GetComponent<MeshFilter>().sharedMesh.name);
        Assert.Empty(tube.GetComponent<MeshRenderer>().sharedMaterials);
        Assert.Equal(new[] { "M_SnakeHat_Tongue", "Wilnyl_sandals_brown" }, tube.Find("Snake_Without_Armature").GetComponent<MeshRenderer>().sharedMaterials.Select(m => m.name));
        // Find with a single name gives a direct child, so the tube's offset is relative to the
        // snake root, while its child's local y of 0.5 is measured in the tube's 0.8-scaled space.
        Assert.Equal((new Vector3(0.1f, 0.2f, -0.3f), Vector3.one * 0.8f), (tube.localPosition, tube.localScale));
        Assert.Equal(new Vector3(0.1f, 0.5f, -0.3f), tube.Find("Snake_Without_Armature").localPosition);
    }

    [Fact]
    public void ProjectilesHitAsTuned()
    {
        ProjectileHit rock = Of<ProjectileHit>("ROCK TEST");
        // The rock hits with force 80 and damage 150, has canHitOrgUnit and destroyOnRefect off,
        // needs block power 20 and ignores team mates.
        Assert.Equal((80f, 150f, false, false, 20f, true), (rock.force, rock.damage, rock.canHitOrgUnit, rock.destroyOnRefect, rock.blockPoweredNeeded, rock.ignoreTeamMates));
        Assert.Equal((Color.blue, 6f), (Of<ParticleSystemRenderer>("ROCK TEST").sharedMaterial.color, Of<ParticleSystemRenderer>("ROCK TEST").maxParticleSize));
        ParticleSystem trail = Of<ParticleSystem>("ROCK TEST");
        // The trail is simulated in local space, so it moves with the rock.
        Assert.Equal((6f, 30, 5f, ParticleSystemSimulationSpace.Local), (trail.emissionRate, trail.maxParticles, trail.startLifetime, trail.simulationSpace));

        // There are two levels here: Red's spawner points at a spawn object whose own target is
        // the pooled Red_ex explosion.
        Assert.Same(Pooled("Red_ex"), Pooled("Red").GetComponent<ProjectileHitSpawn>().objectToSpawn.objectToSpawn);
        Assert.Equal(60f, Of<Explosion>("Red_ex").damage, 4);
        Assert.Equal(200f, Of<Explosion>("Red_ex").force);

        // Nail's hit effect is cleared to null, and its spawn is redirected to the E_Nobara bundle
        // object.
        Assert.Null(Of<ProjectileHitAddEffect>("Nail").EffectPrefab);
        Assert.Same(Bundle("E_Nobara"), Of<ProjectileHitSpawn>("Nail").objectToSpawn.objectToSpawn);
    }

    [Fact]
    public void PrimitivesWithoutAColliderShareOneMesh()
    {
        // The flag decides the collider: true keeps the cube's BoxCollider, while false gives a
        // sphere with a renderer but no collider.
        GameObject solid = UManager.Utility.PrimitiveHelper.CreatePrimitive(PrimitiveType.Cube, true);
        GameObject first = UManager.Utility.PrimitiveHelper.CreatePrimitive(PrimitiveType.Sphere, false);
        GameObject second = UManager.Utility.PrimitiveHelper.CreatePrimitive(PrimitiveType.Sphere, false);
        Assert.NotNull(solid.GetComponent<BoxCollider>());
        Assert.Equal(("Sphere", null), (first.name, first.GetComponent<Collider>()));
        Assert.NotNull(first.GetComponent<MeshRenderer>());
        // Collider-less primitives reuse one mesh, and it is the very mesh that Unity's own
        // CreatePrimitive sphere uses.
        Assert.Same(first.GetComponent<MeshFilter>().sharedMesh, second.GetComponent<MeshFilter>().sharedMesh);
        Assert.Same(GameObject.CreatePrimitive(PrimitiveType.Sphere).GetComponent<MeshFilter>().sharedMesh, first.GetComponent<MeshFilter>().sharedMesh);
        // Dispose clears only units, so these loose objects are destroyed here.
        new[] { solid, first, second }.ToList().ForEach(Object.Destroy);
    }
}
