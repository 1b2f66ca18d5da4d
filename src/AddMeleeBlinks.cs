/*
 * On start, gets the unit at the root of this object's hierarchy and appends a newly added
 * BlinkDagger component to the attack effects of every melee weapon under that unit.
 */
using System.Collections.Generic;
using Landfall.TABS;
using UnityEngine;

public class AddMeleeBlinks : MonoBehaviour
{
    Unit unit;
    MeleeWeapon[] meleeWeapons;
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();

        meleeWeapons = unit.GetComponentsInChildren<MeleeWeapon>();
        foreach (MeleeWeapon meleeWeapon in meleeWeapons)
        {
            // A list is needed because arrays have fixed length, and the blink effect goes after
            // the existing effects.
            List<AttackEffect> attackEffects2 = new List<AttackEffect>(meleeWeapon.attackEffects);
            attackEffects2.Add(meleeWeapon.gameObject.AddComponent<BlinkDagger>());
            meleeWeapon.attackEffects = attackEffects2.ToArray();
        }
    }
}
