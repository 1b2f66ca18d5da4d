/*
 * At start, spawns a second unit from the UnitSpawner under this object and then removes the
 * spawner. Each frame after that, the spawned unit's rigidbodies are placed onto the host unit's,
 * so the two bodies overlap.
 */
using UnityEngine;
using Landfall.TABS;

public class FusionMechanic : MonoBehaviour
{
    UnitSpawner unitSpawner;
    Unit unit;
    Unit rider;
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();
        unitSpawner = gameObject.GetComponentInChildren<UnitSpawner>();
        rider = unitSpawner.Spawn();
        Object.Destroy(unitSpawner);
    }

    void Update()
    {
        // Mirroring stops once either unit is gone.
        if (unit & rider)
            MirrorRigs(rider, unit);
    }

    void MirrorRigs(Unit unit, Unit target)
    {
        Rigidbody[] rigs = unit.data.allRigs.AllRigs;
        Rigidbody[] targetRigs = target.data.allRigs.AllRigs;
        // If the rig counts match, each rig copies the rig at the same index. If they differ, only
        // the main rig is matched, and this is done once per rig.
        for (int i = 0; i < rigs.Length; i++)
            if (rigs.Length == targetRigs.Length)
            {
                rigs[i].transform.position = targetRigs[i].transform.position;
                rigs[i].transform.rotation = targetRigs[i].transform.rotation;
            }
            else
            {
                unit.data.mainRig.position = target.data.mainRig.position;
                unit.data.mainRig.rotation = target.data.mainRig.rotation;
            }
    }
}
