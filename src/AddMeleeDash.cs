/*
 * Gives every melee weapon under the unit a WeaponForceAnimation whose settings come from the one
 * on the shogunSword weapon prefab in SLMALoader.SDic. If a weapon has none, a new component is
 * added and appended to its attack effects. If it already has one, that component's values are
 * overwritten in place, so no second one is added.
 */
using System.Collections.Generic;
using Landfall.TABS;
using UnityEngine;

public class AddMeleeDash : MonoBehaviour
{
    Unit unit;
    MeleeWeapon[] meleeWeapons;
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();

        meleeWeapons = unit.GetComponentsInChildren<MeleeWeapon>();
        foreach (MeleeWeapon meleeWeapon in meleeWeapons)
        {
            WeaponForceAnimation wfA = meleeWeapon.gameObject.GetComponentInChildren<WeaponForceAnimation>();

            // The lookup searches the weapon's children too, so a force animation on a child
            // object also counts as present.
            if (!wfA)
            {
                List<AttackEffect> lAE = new List<AttackEffect>(meleeWeapon.attackEffects);
                WeaponForceAnimation wfAssigner = meleeWeapon.gameObject.AddComponent<WeaponForceAnimation>();
                WeaponForceAnimation wfAssigner2 = ((GameObject)SLMALoader.SDic["weapons"]["shogunSword"]).GetComponentInChildren<WeaponForceAnimation>();
                // The object returned by DeepCopyOf replaces wfAssigner, and that object is what
                // goes into the attack effects.
                wfAssigner = SLMA.s.DeepCopyOf(wfAssigner, wfAssigner2);
                lAE.Add(wfAssigner);
                meleeWeapon.attackEffects = lAE.ToArray();

            }
            else
            {
                SLMA.s.DeepCopyOf(wfA, ((GameObject)SLMALoader.SDic["weapons"]["shogunSword"]).GetComponentInChildren<WeaponForceAnimation>());
            }
        }
    }
}
