/*
 * Adds a UnitDontWalkFor to the unit with an infinite time and calls Go at start and again every
 * frame, so the unit does not walk.
 */
using Landfall.TABS;
using UnityEngine;
public class StandStill : MonoBehaviour
{
    Unit unit;
    UnitDontWalkFor unitDontWalkFor;
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();

        unitDontWalkFor = unit.gameObject.AddComponent<UnitDontWalkFor>();
        unitDontWalkFor.time = float.PositiveInfinity;
        unitDontWalkFor.Go();

    }

    void Update()
    {
        unitDontWalkFor.Go();

    }
}
