/*
 * Randomly weakens humanoid units when the effect starts or is pinged. On each call there is about
 * a 40% chance that muscle control drops to a fifth, ragdoll control and turn speed are halved,
 * and the flee distance grows by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Landfall.TABS;
using TFBGames;
using static Landfall.TABS.TABSCursorData;
using static Landfall.TABS.UnitEvents;
using System.Reflection.Emit;
using Landfall.TABS.AnimationSystem;
using static DomainExpansion;
using UnityEngine.Playables;

namespace domainClash
{
    public class TojiKnife : UnitEffectBase
    {
        private List<GameObject> targetBases = new List<GameObject> { (GameObject)SLMALoader.SDic["bases"]["Humanoid"] };
        private Unit unit;
        public GameObject unitbase;


        void Start()
        {
            // The Unit is looked up from the root, so this effect can sit anywhere in the unit's
            // hierarchy.
            unit = base.transform.root.gameObject.GetComponentInChildren<Unit>();
            DoEffect();
        }

        public override void DoEffect()
        {

            if (unit && unit.unitType != Unit.UnitType.AIBuilding && targetBases.Contains(unit.unitBlueprint.UnitBase) && UnityEngine.Random.value > 0.6f)
            {
                // The changes stack, so two successful calls leave muscle control at 0.04 of its
                // starting value.
                unit.data.muscleControl *= 0.2f;
                unit.data.ragdollControl *= 0.5f;
                unit.fleesWithinThisManyMeters += 1;
                unit.turnSpeed *= 0.5f;


            }
        }
        public override void Ping()
        {
            DoEffect();
        }
        public Team OppositeTeam(Team originalTeam)
        {
            // Any team other than Blue or Red falls back to Red.
            Team team = Team.Red;
            if(originalTeam == Team.Blue)
            {
                team = Team.Red;
            }
            else if(originalTeam == Team.Red)
            {
                team = Team.Blue;
            }
            return team;
        }
    }
}
