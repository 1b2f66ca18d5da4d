/*
 * Turns a badly wounded humanoid into a new unit that fights for the opposing team, in the same
 * spot. Start finds the Unit and fires the effect once, and Ping fires it again. A copy of the
 * blueprint gets the unitbase body and a random size, spawns for the other team, takes on the old
 * ragdoll's pose, and the old unit is killed and destroyed.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using TFBGames;
using UnityEngine;
using Landfall.TABS;
using System.Reflection.Emit;
using static Landfall.TABS.UnitEvents;
using static DomainExpansion;



namespace domainClash

{
    public class IdleTransfiguration : UnitEffectBase
    {
        /// <summary>
        /// Only units built on the loader's Humanoid base qualify. The list is read when the
        /// component is created.
        /// </summary>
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
            
            // Only fires for non-building units whose base is in targetBases and whose health is
            // under 30% of max, e.g. below 150 of 500.
            if (unit && unit.unitType != Unit.UnitType.AIBuilding && targetBases.Contains(unit.unitBlueprint.UnitBase) && unit.data.health < unit.data.maxHealth * 0.3f)
            {
                float scale = UnityEngine.Random.Range(0.8f, 1.3f);
                ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect("Effects/Fear", 1.1f, unit.data.mainRig.position, default(SoundEffectVariations.MaterialType), null, 1.2f);

                // A copy is edited so the blueprint shared with other units stays unchanged.
                UnitBlueprint unitBlueprint = UnityEngine.Object.Instantiate<UnitBlueprint>(unit.unitBlueprint);

                unitBlueprint.Mount = null;
                scale = UnityEngine.Random.Range(0.8f, 1.3f);
                unitBlueprint.UnitBase = unitbase;
                // For example, a sizeMultiplier of 1 and a scale of 1.2 gives 1.2.
                unitBlueprint.sizeMultiplier = unitBlueprint.sizeMultiplier * scale;


                // Spawn returns an array, and its first object is taken as the new unit.
                GameObject newUnitObject = unitBlueprint.Spawn(unit.data.mainRig.position, unit.data.mainRig.rotation, OppositeTeam(unit.Team), 1f)[0];
                Unit newUnit = newUnitObject.GetComponentInChildren<Unit>();
                Rigidbody[] oldRigs = unit.data.allRigs.AllRigs;
                Rigidbody[] newRigs = newUnit.data.allRigs.AllRigs;
                newUnitObject.transform.localScale = unit.transform.localScale;
                // Rigs are paired by index, so both bodies must list their parts in the same
                // order, and the old array must be at least as long as the new one.
                for (int i = 0; i < newRigs.Length; i++)
                {
                    newRigs[i].transform.position = oldRigs[i].transform.position;
                    newRigs[i].transform.rotation = oldRigs[i].transform.rotation;
                    newRigs[i].velocity = oldRigs[i].velocity;
                    newRigs[i].transform.localScale = oldRigs[i].transform.localScale;

                }
                // The death is credited to the new unit before the old object is removed.
                unit.data.healthHandler.Die(newUnit);
                UnityEngine.Object.Destroy(unit.gameObject);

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
