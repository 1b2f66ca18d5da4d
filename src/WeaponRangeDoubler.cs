/*
 * At start, doubles the max range of every weapon on the unit and sets the preferred distance to
 * the sum of the doubled ranges. Each frame after that, the unit attacks its target whenever the
 * target is within that distance.
 */
using UnityEngine;
using Landfall.TABS;

public class WeaponRangeDoubler : MonoBehaviour
{
    Unit unit;
    Weapon[] weapons;
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();
        weapons = unit.gameObject.GetComponentsInChildren<Weapon>();

        // Example: ranges of 10 and 3 become 20 and 6, so the preferred distance is 26.
        float dist = 0f;
        foreach (Weapon weapon in weapons)
        {
            weapon.maxRange *= 2f;
            dist += weapon.maxRange;
            unit.api.UpdateECSValues();
        }

        unit.m_PreferedDistance = dist;
    }

    void Update()
    {
        if (unit.data.targetData && unit.data.distanceToTarget <= unit.m_PreferedDistance)
        {
            Unit target = unit.data.targetData.unit;
            unit.Attack(target.data.mainRig.position, target.data.mainRig, Vector3.zero);
        }
    }
}
