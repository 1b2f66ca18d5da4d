/*
 * Lets a unit holding two weapons fight with one at a time, chosen by distance to its target.
 * Beyond 5 units it uses the right-hand weapon, and within 5 it uses the left-hand one. Start, and
 * Update for weapons that appear later, record both held objects, release the left one, shrink it
 * to zero scale and point the left hand at the right weapon. Update then measures the distance
 * each frame and calls WeaponSwap only when the swapped flag shows the side has changed, so each
 * crossing of the threshold causes one swap rather than one per frame.
 */
using UnityEngine;
using Landfall.TABS;

public class SwapDistanceBase : MonoBehaviour
{
    private HoldingHandler holdingHandler;
    private Unit unit;
    /// <summary>
    /// True while the left weapon is the active one. It stops a repeat swap while the distance
    /// stays on the same side of the threshold.
    /// </summary>
    private bool swapped = false;
    /// <summary>
    /// The objects and holdables are kept after the hand lets go, so WeaponSwap can grab and
    /// rescale them later.
    /// </summary>
    private GameObject leftObject;
    private Holdable leftObjectHoldable;
    private GameObject rightObject;
    private Holdable rightObjectHoldable;
    private WeaponHandler WeaponHandler;
    public void Start()
    {
        unit = transform.root.GetComponentInChildren<Unit>();
        if (unit)
        {
            WeaponHandler = unit.WeaponHandler;
            holdingHandler = unit.holdingHandler;

            if (holdingHandler)
            {
                if (holdingHandler.rightObject)
                {
                    rightObject = holdingHandler.rightObject.gameObject;
                    rightObjectHoldable = holdingHandler.rightObject;
                }

                if (holdingHandler.leftObject)
                {
                    leftObject = holdingHandler.leftObject.gameObject;
                    leftObjectHoldable = holdingHandler.leftObject;
                    // The left weapon is released and hidden at zero scale but not destroyed, so
                    // it can be brought back by a swap.
                    holdingHandler.LetGoOfWeapon(leftObject);

                    if (holdingHandler.rightObject)
                    {
                        // If a right weapon is held, the left hand's slot is pointed at it and set
                        // to primary use.
                        holdingHandler.leftObject = holdingHandler.rightObject;
                        holdingHandler.leftHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                    }

                    Scaler(leftObject, Vector3.zero);
                }
            }
        }
    }

    public void Update()
    {
        // The threshold is in world units and is compared with the distance between the unit's
        // main rig and its target's main rig.
        float num = 5f;

        if (unit)
        {
            // A right weapon that was not held at Start is recorded on the first frame it appears.
            if (!rightObject && holdingHandler.rightObject)
            {
                rightObject = holdingHandler.rightObject.gameObject;
                rightObjectHoldable = holdingHandler.rightObject;
            }

            // A weapon that was not there at Start is picked up on the first frame the hand holds it.
            // It goes through the same release and hide steps as in Start.
            if (!leftObject && holdingHandler.leftObject)
            {
                leftObject = holdingHandler.leftObject.gameObject;
                leftObjectHoldable = holdingHandler.leftObject;
                holdingHandler.LetGoOfWeapon(leftObject);

                if (holdingHandler.rightObject)
                {
                    holdingHandler.leftObject = holdingHandler.rightObject;
                    holdingHandler.leftHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                }

                Scaler(leftObject, Vector3.zero);
            }
        }

        // While there is no target or the unit is dead, no swap happens and the current weapon
        // stays in hand.
        if (unit.data.targetData && !unit.data.Dead)
        {
            // Example: at distance 4 with swapped false, the left weapon is taken. Nothing changes
            // while the distance stays at or below 5. At 5.5 the right weapon returns and swapped
            // goes back to false.
            if (Vector3.Distance(unit.data.mainRig.position, unit.data.targetData.mainRig.position) <= num && !swapped)
            {
                WeaponSwap(true);
                swapped = true;
            }
            else if (Vector3.Distance(unit.data.mainRig.position, unit.data.targetData.mainRig.position) > num && swapped)
            {
                WeaponSwap(false);
                swapped = false;
            }
        }
    }

    public void WeaponSwap(bool SwapToLeft)
    {
        // The equip sound plays on every call, including when a weapon is missing and no swap
        // takes place.
        ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect("UI/EquipWeapon", 1f, unit.data.mainRig.position, SoundEffectVariations.MaterialType.Cardboard, null, 0f);

        // Both objects must have been recorded. With only one weapon, the call does nothing beyond
        // the sound.
        if (leftObject != null && rightObject != null)
        {
            if (SwapToLeft)
            {
                holdingHandler.LetGoOfWeapon(rightObject);
                // The right weapon is dropped and the stored left holdable is grabbed. If the left
                // slot is filled after that, the right slot is pointed at the same holdable, so
                // both hands work the one weapon.
                holdingHandler.GrabObject(leftObjectHoldable, true, true, () => { });
                if (holdingHandler.leftObject)
                    holdingHandler.rightObject = holdingHandler.leftObject;
                // Showing and hiding is done only through scale. Zero hides the inactive weapon,
                // and one shows the active one, so a weapon whose scale was not one is not put
                // back to its old size.
                Scaler(rightObject, Vector3.zero);
                Scaler(leftObject, Vector3.one);
                holdingHandler.leftHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                holdingHandler.rightHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                // The weapon handler is switched to the visible weapon so attacks come from it.
                WeaponHandler.SetWeapon(leftObject.GetComponentInChildren<Weapon>());
            }
            else if (!SwapToLeft)
            {
                holdingHandler.LetGoOfWeapon(leftObject);
                // This is the reverse of the branch above. It drops the left weapon, grabs the
                // right one and, if the left slot is still filled, points it at the right
                // holdable.
                holdingHandler.GrabObject(rightObjectHoldable, true, true, () => { });
                if (holdingHandler.leftObject)
                    holdingHandler.leftObject = holdingHandler.rightObject;
                Scaler(rightObject, Vector3.one);
                Scaler(leftObject, Vector3.zero);
                holdingHandler.leftHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                holdingHandler.rightHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                WeaponHandler.SetWeapon(rightObject.GetComponentInChildren<Weapon>());
            }
        }
    }

    /// <summary>
    /// Sets local scale directly and keeps no record of the earlier scale.
    /// </summary>
    public void Scaler(GameObject basedGameObject, Vector3 scale)
    {
        basedGameObject.transform.localScale = scale;
    }
}
