// Stand-in for the game's moves (abilities), their events and conditions, and the item kinds.
// Fields the mod sets or reads.
using System;
using UnityEngine;

namespace Landfall.TABS
{
    /// <summary>
    /// Like every class in this file, this stub only holds fields and never acts on them. A move
    /// set up here therefore does nothing while the example runs, unlike in the game.
    /// </summary>
    public class SpawnObject : MonoBehaviour
    {
        public GameObject objectToSpawn;
    }

    public class AddObjectEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
    }

    public class Parry : MonoBehaviour
    {
        public float parryPower;
        public float force;
    }

    public class DodgeMove : MonoBehaviour
    {
        public float animationSpeed = 1f;
        public float animationSpeedWhenPositiveCurve = 1f;
        public float forceMultiplier = 1f;
        public bool usedAsMovement;
        public bool cancelSelf = true;
        public bool randomForceMultiplier;
        public bool divideForceByMass = true;
        public float minRange;
        public float maxRange;
        public CombatMoveDataInstance[] moves = new CombatMoveDataInstance[0];
    }

    [Serializable]
    public class CombatMoveDataInstance
    {
        public enum ForceDirection { Forward, Up }
        public enum RigidBodyToMove { MainRig, AllRigs }

        public float force;
        public ForceDirection forceDirection;
        public AnimationCurve forceCurve;
        public bool ignoreY;
        public RigidBodyToMove rigidbodyToMove;
        public float predictionAmount;
        public float randomMultiplier;
        public bool randomizeDirection;
        public bool setDirectionContiniouiouss;
        public AnimationCurve randomCurve;
        public bool normalize;
        public bool useAlternateForceProjectMarsClient;
        public float alternateClientForce;
    }

    public class ConditionalEvent : MonoBehaviour
    {
        public bool ignorePossession;
        public bool controllableByPlayer;
        public bool isStunnable = true;
        public float failChancePer100Hp;
        public ConditionalEventInstance[] events = new ConditionalEventInstance[0];
    }

    [Serializable]
    public class ConditionalEventInstance
    {
        public bool checkAutomatically;
        public float stopWeaponAttacksFor;
        public float delay;
        public EventCondition[] conditions = new EventCondition[0];
    }

    [Serializable]
    public class EventCondition
    {
        public enum ConditionType { Distance, Health }
        public enum ValueType { Under, Over }

        public ConditionType conditionType;
        public float value;
        public ValueType valueType;
    }

    public class DelayEvent : MonoBehaviour
    {
        public float delay;
        public float randomDelay;
    }

    public class GoToBodyPart : MonoBehaviour
    {
        public enum TargetPart { Head, Torso, Hip }

        public TargetPart targetPart;
        public Vector3 customUnitOffset;
    }

    public class PropItem : MonoBehaviour { }
    public class WeaponItem : MonoBehaviour { }
    public class CharacterItem : MonoBehaviour { }
    public class SpecialAbility : MonoBehaviour { }

    [Serializable]
    public class PropItemData { }
}
