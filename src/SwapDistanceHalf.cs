/*
 * Holds two weapons but fights with one at a time, chosen by health. It uses the right-hand weapon
 * while health is above half of max health and the left-hand one at or below half. Start, and
 * Update for weapons that appear later, record the held objects, release and shrink the left one
 * to zero scale and point the left hand at the right weapon. Each frame, Update compares health
 * with the threshold and calls WeaponSwap only when the swapped flag shows the side has changed.
 */
using UnityEngine;
using Landfall.TABS;

public class SwapDistanceHalf : MonoBehaviour
{
    private HoldingHandler holdingHandler;
    private Unit unit;
    /// <summary>
    /// True while the left weapon is active. It stops repeat swaps while health stays on the same
    /// side of the threshold.
    /// </summary>
    private bool swapped = false;
    private GameObject leftObject;
    private Holdable leftObjectHoldable;
    private GameObject rightObject;
    private Holdable rightObjectHoldable;
    private WeaponHandler WeaponHandler;

    public void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();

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
                    // The left weapon is released and hidden at zero scale but kept, so a later
                    // swap can bring it back.
                    holdingHandler.LetGoOfWeapon(leftObject);

                    if (holdingHandler.rightObject)
                    {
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
        // Example: with maxHealth 400 the threshold is 200. Dropping to 150 health swaps to the
        // left weapon once, and healing to 250 swaps back.
        float num = unit.data.maxHealth * 0.5f;

        if (unit)
        {
            // Objects not held at Start are recorded on the first frame they appear, and a late
            // left weapon is released and hidden like in Start.
            if (!rightObject && holdingHandler.rightObject)
            {
                rightObject = holdingHandler.rightObject.gameObject;
                rightObjectHoldable = holdingHandler.rightObject;
            }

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

        // Swaps happen only while the unit has a target and is alive. Without a target, the weapon
        // stays as it is even if health crosses the threshold.
        if (unit.data.targetData && !unit.data.Dead)
        {
            if (unit.data.health <= num && !swapped)
            {
                WeaponSwap(SwapToLeft: true);
                swapped = true;
            }
            else if (unit.data.health > num && swapped)
            {
                WeaponSwap(SwapToLeft: false);
                swapped = false;
            }
        }
    }

    public void WeaponSwap(bool SwapToLeft)
    {
        // The sound plays on every call, even when a weapon is missing and nothing is swapped.
        ServiceLocator.GetService<SoundPlayer>().PlaySoundEffect("UI/EquipWeapon", 1f, unit.data.mainRig.position, SoundEffectVariations.MaterialType.Cardboard, null, 0f);

        // Both weapons must have been recorded, or the swap is skipped.
        if (leftObject != null && rightObject != null)
        {
            if (SwapToLeft)
            {
                holdingHandler.LetGoOfWeapon(rightObject);
                // The right weapon is dropped and the stored left holdable is grabbed. If the left
                // slot is filled afterwards, the right slot points at the same holdable, so both
                // hands hold one weapon.
                holdingHandler.GrabObject(leftObjectHoldable, true, true, () => { });
                if (holdingHandler.leftObject)
                    holdingHandler.rightObject = holdingHandler.leftObject;
                // Scale alone hides the inactive weapon and shows the active one. The active
                // weapon is set to scale one, not to its earlier size.
                Scaler(rightObject, Vector3.zero);
                Scaler(leftObject, Vector3.one);
                holdingHandler.leftHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                holdingHandler.rightHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                WeaponHandler.SetWeapon(leftObject.GetComponentInChildren<Weapon>());
            }
            else if (!SwapToLeft)
            {
                holdingHandler.LetGoOfWeapon(leftObject);
                // This is the reverse of the branch above. It releases the left weapon, grabs the
                // right one and, if the left slot is filled, points it at the right holdable.
                holdingHandler.GrabObject(rightObjectHoldable, true, true, () => { });
                if (holdingHandler.leftObject)
                    holdingHandler.leftObject = holdingHandler.rightObject;
                Scaler(rightObject, Vector3.one);
                Scaler(leftObject, Vector3.zero);
                holdingHandler.leftHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                holdingHandler.rightHandActivity = HoldingHandler.HandActivity.PrimaryUse;
                // The handler is switched to the shown weapon so attacks come from it.
                WeaponHandler.SetWeapon(rightObject.GetComponentInChildren<Weapon>());
            }
        }
    }

    /// <summary>
    /// Overwrites local scale directly, and the earlier scale is not kept.
    /// </summary>
    public void Scaler(GameObject basedGameObject, Vector3 scale)
    {
        basedGameObject.transform.localScale = scale;
    }
}
