// Stand-in for the game's units: the unit and its data, health, hands, weapons, blueprints and
// spawning, team colours, effects on units, and the handlers the mod copies between bases.
using System;
using System.Linq;
using Landfall.TABS;
using UnityEngine;

/// <summary>The unit's state (a global type in the game).</summary>
public class DataHandler : MonoBehaviour
{
    public Unit unit;
    public HealthHandler healthHandler;
    public float maxHealth = 100f;
    public float health;
    public bool Dead;
    public float muscleControl = 1f;
    public float ragdollControl = 1f;
    public DataHandler targetData;
    public float distanceToTarget;
    public Rigidbody mainRig;
    public Rigidbody torso;
    public Transform rightHand;
    public Transform leftHand;
    public RigidbodyHolder allRigs;

    void Update()
    {
        if (targetData)
            distanceToTarget = Vector3.Distance(mainRig.position, targetData.mainRig.position);
    }
}

namespace Landfall.TABS
{
    public enum Team { Red, Blue }

    [Serializable]
    public class RigidbodyHolder
    {
        public Rigidbody[] AllRigs = new Rigidbody[0];
    }

    public class UnitAPI
    {
        internal Unit unit;
        /// <summary>Takes the unit's attack distance from the longest range of its weapons.</summary>
        public void UpdateECSValues() => unit.m_AttackDistance = unit.GetComponentsInChildren<Weapon>().Select(w => w.maxRange).DefaultIfEmpty(0f).Max();
    }

    public class Unit : MonoBehaviour
    {
        public enum UnitType { Warrior, Cold, AIBuilding }

        public DataHandler data;
        public UnitBlueprint unitBlueprint;
        public Team Team;
        public UnitType unitType;
        public WeaponHandler WeaponHandler;
        public HoldingHandler holdingHandler;
        public UnitAPI api;
        public float m_PreferedDistance;
        public float m_AttackDistance;
        public float fleesWithinThisManyMeters;
        public float turnSpeed = 1f;

        /// <summary>The current weapon hits the unit that owns targetRig: its collision damage, its
        /// added effects (not on teammates where they say so) and the objects it spawns.</summary>
        public void Attack(Vector3 point, Rigidbody targetRig, Vector3 force)
        {
            Weapon weapon = WeaponHandler.rightWeapon;
            Unit target = targetRig.GetComponentInParent<Unit>();
            if (!weapon || !target) return;
            foreach (CollisionWeapon hit in weapon.GetComponentsInChildren<CollisionWeapon>())
                target.data.healthHandler.TakeDamage(hit.damage, force, this);
            foreach (MeleeWeaponAddEffect add in weapon.GetComponentsInChildren<MeleeWeaponAddEffect>())
                if (add.EffectPrefab && !(add.ignoreTeamMates && target.Team == Team))
                    UnitEffectBase.PutOn(target, add.EffectPrefab);
            foreach (MeleeWeaponSpawn spawn in weapon.GetComponentsInChildren<MeleeWeaponSpawn>())
                if (spawn.objectToSpawn) Instantiate(spawn.objectToSpawn, point, Quaternion.identity, null);
        }
    }

    public class HealthHandler : MonoBehaviour
    {
        public void TakeDamage(float damage, Vector3 direction, Unit damager)
        {
            DataHandler data = GetComponent<DataHandler>();
            if (data.Dead) return;
            data.health -= damage;
            if (data.health <= 0f) Die(damager);
        }

        /// <summary>
        /// Dying here only clamps health and sets Dead, and the killer is ignored. In the game a
        /// killed unit also goes limp and falls.
        /// </summary>
        public void Die(Unit killer)
        {
            DataHandler data = GetComponent<DataHandler>();
            data.health = Math.Min(data.health, 0f);
            data.Dead = true;
        }
    }

    public class Holdable : MonoBehaviour
    {
        public bool ignoreDissarm;
        public float holdForce = 1f;
    }

    public class HoldingHandler : MonoBehaviour
    {
        public enum HandType { Right, Left }
        public enum HandActivity { Idle, PrimaryUse }

        public Holdable rightObject;
        public Holdable leftObject;
        public HandActivity rightHandActivity;
        public HandActivity leftHandActivity;

        public void GrabObject(Holdable holdable, bool rightHand, bool leftHand, Action then)
        {
            if (rightHand) rightObject = holdable;
            if (leftHand) leftObject = holdable;
            then?.Invoke();
        }

        public void LetGoOfWeapon(GameObject weapon)
        {
            if (rightObject && rightObject.gameObject == weapon) rightObject = null;
            if (leftObject && leftObject.gameObject == weapon) leftObject = null;
        }
    }

    public class WeaponHandler : MonoBehaviour
    {
        public Weapon rightWeapon;
        public void SetWeapon(Weapon weapon) => rightWeapon = weapon;
    }

    public class HandRight : MonoBehaviour { }
    public class HandLeft : MonoBehaviour { }

    public class UnitBlueprint : ScriptableObject
    {
        public GameObject UnitBase;
        public UnitBlueprint Mount;
        public float sizeMultiplier = 1f;
        public GameObject RightWeapon;
        public GameObject LeftWeapon;
        /// <summary>The abilities and props the unit carries.</summary>
        public GameObject[] objects = new GameObject[0];

        /// <summary>
        /// Mount is ignored and only one body is returned, unlike the game, where a blueprint with
        /// a mount also spawns the mount.
        /// </summary>
        public GameObject[] Spawn(Vector3 position, Quaternion rotation, Team team, float size = 1f)
        {
            GameObject body = Instantiate(UnitBase, position, rotation, null);
            body.name = UnitBase.name;
            body.SetActive(true);
            body.transform.localScale *= sizeMultiplier * size;

            Unit unit = body.GetComponentInChildren<Unit>();
            DataHandler data = body.GetComponentInChildren<DataHandler>();
            unit.data = data;
            unit.Team = team;
            unit.unitBlueprint = this;
            unit.api = new UnitAPI { unit = unit };
            unit.WeaponHandler = body.GetComponentInChildren<WeaponHandler>();
            unit.holdingHandler = body.GetComponentInChildren<HoldingHandler>();
            data.unit = unit;
            data.healthHandler = body.GetComponentInChildren<HealthHandler>();
            data.health = data.maxHealth;
            data.allRigs = new RigidbodyHolder { AllRigs = body.GetComponentsInChildren<Rigidbody>() };
            data.mainRig = data.allRigs.AllRigs[0];
            data.torso = data.allRigs.AllRigs.FirstOrDefault(r => r.name == "Torso") ?? data.mainRig;
            data.rightHand = body.GetComponentInChildren<HandRight>().transform;
            data.leftHand = body.GetComponentInChildren<HandLeft>().transform;

            if (RightWeapon) Hold(unit, RightWeapon, true);
            if (LeftWeapon) Hold(unit, LeftWeapon, false);
            foreach (GameObject carried in objects)
                Instantiate(carried, body.transform);
            return new[] { body };
        }

        static void Hold(Unit unit, GameObject prefab, bool right)
        {
            GameObject weapon = Instantiate(prefab, right ? unit.data.rightHand : unit.data.leftHand);
            unit.holdingHandler.GrabObject(weapon.GetComponentInChildren<Holdable>(), right, !right, null);
            if (right || !unit.WeaponHandler.rightWeapon)
                unit.WeaponHandler.SetWeapon(weapon.GetComponentInChildren<Weapon>());
        }
    }

    public class UnitSpawner : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;

        public Unit Spawn() => unitBlueprint.Spawn(transform.position, transform.rotation, transform.root.GetComponentInChildren<Unit>().Team)[0].GetComponentInChildren<Unit>();
    }

    public class TeamColor : MonoBehaviour
    {
        public Material redMaterial;
        public Material blueMaterial;

        void Start() => GetComponent<Renderer>().sharedMaterial =
            transform.root.GetComponentInChildren<Unit>().Team == Team.Red ? redMaterial : blueMaterial;
    }

    public class PoseHandler : MonoBehaviour
    {
        public float poseStrength = 1f;
    }

    public class StepHandler : MonoBehaviour
    {
        public float stepLength = 1f;
    }

    public class Balance : MonoBehaviour
    {
        public float forceMultiplier = 1f;
    }

    public class UnitDontWalkFor : MonoBehaviour
    {
        public float time;
        public float timeLeft;
        public void Go() => timeLeft = time;
        void Update() => timeLeft -= Time.deltaTime;
    }

    public class UnitDontFallForSeconds : MonoBehaviour
    {
        public float seconds;
    }

    public abstract class UnitEffectBase : MonoBehaviour
    {
        public abstract void DoEffect();
        public abstract void Ping();

        /// <summary>Puts the effect on the unit, the game's one way: an effect of that type
        /// already there is pinged, else a copy goes under the unit.</summary>
        public static void PutOn(Unit unit, UnitEffectBase effect)
        {
            var present = (UnitEffectBase)unit.gameObject.GetComponentInChildren(effect.GetType());
            if (present) present.Ping();
            else Instantiate(effect.gameObject, unit.transform);
        }
    }
}
