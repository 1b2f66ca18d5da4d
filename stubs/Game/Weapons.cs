// Stand-in for the game's weapons and what they carry: melee and ranged weapons, attack effects,
// hit spawns and effects, projectiles and explosions. Fields the mod sets or reads.
using System;
using Landfall.TABS;
using UnityEngine;

/// <summary>A ranged weapon (a global type in the game).</summary>
public class RangeWeapon : Weapon
{
    public float internalCooldown = 1f;
    public float spread;
    public int numberOfObjects = 1;
}

namespace Landfall.TABS
{
    /// <summary>
    /// Weapons here only hold fields. None swings, fires or collides on its own, and only
    /// Unit.Attack reads their collision damage, hit effects and spawns. In the game, weapons
    /// attack by themselves and ranged ones launch projectiles.
    /// </summary>
    public abstract class Weapon : MonoBehaviour
    {
        public enum WeaponAlignment { Alignment1, Alignment2 }
        public enum PossessionAimingMode { Default, Forward }

        public float maxRange = 1f;
        public WeaponAlignment weaponAlignment;
        public PossessionAimingMode possessionAimingMode;
        public AttackEffect[] attackEffects = new AttackEffect[0];
    }

    public class MeleeWeapon : Weapon
    {
        public Vector3 swingDirection;
        public float curveForce = 1f;
    }

    public abstract class AttackEffect : MonoBehaviour { }
    public class BlinkDagger : AttackEffect { }

    public class WeaponForceAnimation : AttackEffect
    {
        public float force = 1f;
        public float duration = 1f;
    }

    public class MeleeWeaponDissarm : MonoBehaviour { }

    public class CollisionWeapon : MonoBehaviour
    {
        public float damage;
        public float cooldown;
        public float onImpactForce;
        public bool ignoreTeamMates;
    }

    public class MeleeWeaponSpawn : MonoBehaviour
    {
        public GameObject objectToSpawn;
    }

    public class MeleeWeaponAddEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
        public bool ignoreTeamMates;
    }

    public class ShowProjectile : MonoBehaviour { }

    public class ForcePoint : MonoBehaviour
    {
        public float force;
        public float radius;
    }

    public class ProjectileHit : MonoBehaviour
    {
        public float force;
        public float damage;
        public bool canHitOrgUnit = true;
        public bool destroyOnRefect = true;
        public float blockPoweredNeeded;
        public bool ignoreTeamMates;
    }

    [Serializable]
    public class ObjectToSpawn
    {
        public GameObject objectToSpawn;
    }

    public class ProjectileHitSpawn : MonoBehaviour
    {
        public ObjectToSpawn objectToSpawn;
    }

    public class ProjectileHitAddEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
    }

    public class Explosion : MonoBehaviour
    {
        public float damage;
        public float force;
    }
}
