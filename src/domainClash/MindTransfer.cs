/*
 * At start, and again on each Ping, turns a unit that is not Cold and whose base is the Humanoid
 * or Halfling base over to the opposite team, with a 90% chance each time. It spawns the unit's
 * blueprint without its mount on the other team and copies scale, pose and velocity onto the new
 * unit rig by rig. It then calls Die on the original with the new unit passed in and destroys the
 * original.
 */
using Landfall.TABS;
using System.Collections.Generic;
using UnityEngine;

namespace domainClash
{
    public class MindTransfer : UnitEffectBase
    {
        Unit unit;
        private void Start()
        {
            unit = base.transform.root.gameObject.GetComponentInChildren<Unit>();
            DoEffect();
        }
        public override void DoEffect()
        {
            // Random.value above 0.1 gives a 90% chance, and each call rolls again.
            if (unit && unit.unitType != Unit.UnitType.Cold && targetBases.Contains(unit.unitBlueprint.UnitBase) && Random.value > 0.1f)
            {
                ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect("Neon Attacks/Stasis", 1.1f, unit.data.mainRig.position, SoundEffectVariations.MaterialType.Cardboard, null, 1.2f);

                // Clearing Mount is done on an instantiated copy of the blueprint, so the unit's
                // own blueprint keeps its mount.
                UnitBlueprint ub = Object.Instantiate(unit.unitBlueprint);
                ub.Mount = null;
                GameObject newUnit = ub.Spawn(unit.data.mainRig.position, unit.data.mainRig.rotation, OppositeTeam(unit.Team))[0];
                Unit nU = newUnit.GetComponentInChildren<Unit>();
                Rigidbody[] oldRigs = unit.data.allRigs.AllRigs;
                Rigidbody[] newRigs = nU.data.allRigs.AllRigs;
                newUnit.transform.localScale = unit.transform.localScale;
                // The loop runs over the new unit's rigs and reads the old rig at the same index,
                // so the old unit needs at least as many rigs.
                for (int i = 0; i < newRigs.Length; i++)
                {
                    newRigs[i].transform.localScale = oldRigs[i].transform.localScale;
                    newRigs[i].transform.position = oldRigs[i].transform.position;
                    newRigs[i].transform.rotation = oldRigs[i].transform.rotation;
                    newRigs[i].velocity = oldRigs[i].velocity;
                }

                unit.data.healthHandler.Die(nU);
                Object.Destroy(unit.gameObject);
            }
        }

        public override void Ping()
        {
            DoEffect();
        }
        public Team OppositeTeam(Team originalTeam)
        {
            // Blue maps to Red and Red maps to Blue. Any other team also gives Red.
            Team oppTeam = Team.Red;
            if (originalTeam == Team.Blue)
                oppTeam = Team.Red;
            else if (originalTeam == Team.Red)
                oppTeam = Team.Blue;
            return oppTeam;
        }
        /// <summary>
        /// These bases are read from SLMALoader.SDic when the component is created, so those
        /// entries must exist by then.
        /// </summary>
        List<GameObject> targetBases = new List<GameObject> { (GameObject)SLMALoader.SDic["bases"]["Humanoid"], (GameObject)SLMALoader.SDic["bases"]["Halfling"] };
    }
}
