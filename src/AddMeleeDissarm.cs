/*
 * On start, adds a MeleeWeaponDissarm component to the game object of each melee weapon found
 * under the root unit.
 */
using Landfall.TABS;
using UnityEngine;

public class AddMeleeDissarm : MonoBehaviour
{
    Unit unit;
    MeleeWeapon[] meleeWeapons;
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();

        meleeWeapons = unit.GetComponentsInChildren<MeleeWeapon>();
        foreach (MeleeWeapon meleeWeapon in meleeWeapons)
        {
            meleeWeapon.gameObject.AddComponent<MeleeWeaponDissarm>();
        }
    }
}
