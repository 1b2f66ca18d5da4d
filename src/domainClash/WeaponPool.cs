/*
 * Every six seconds while the unit is alive, destroys the weapon in its right hand and gives it a
 * gun chosen at random from five prefabs in SLMALoader.SDic, never the same gun twice in a row.
 * The gun is created at a spawn point in front of the torso and parented to the unit. SetGun then
 * makes it the unit's weapon, grabs it as the right-hand object and sets the unit's attack
 * distance to its max range.
 */
using UnityEngine;
using Landfall.TABS;

namespace domainClash
{
    public class WeaponPool : MonoBehaviour
    {
        Unit unit;
        /// <summary>
        /// Seconds since the last change. It is reset to zero once it reaches 6.
        /// </summary>
        private float counter = 0;
        Transform rightHandTransform;
        Transform leftHandTransform;
        /// <summary>
        /// The index of the current gun. It starts at 0, so the first pick is never index 0.
        /// </summary>
        int random;
        public Vector3 spawnPos;
        public void Update()
        {
            if (!unit.data.Dead)
            {
                counter += Time.deltaTime;
                if (counter >= 6f)
                {
                    counter = 0f;

                    DeleteGuns();

                    SoundPlayer soundPlayer = ServiceLocator.GetService<SoundPlayer>();
                    soundPlayer.PlaySoundEffect("UI/EquipWeapon", 1f, unit.data.mainRig.position, SoundEffectVariations.MaterialType.Cardboard, null, 0f);
                    // Random.Range with integers excludes the upper bound, giving 0 to 4. Rolling
                    // again while the result equals the last index keeps two consecutive guns
                    // different.
                    int randomizer = Random.Range(0, 5);
                    while (random == randomizer)
                    { randomizer = Random.Range(0, 5); }
                    random = randomizer;
                    if (random == 0)
                        SetGun(Object.Instantiate((GameObject)SLMALoader.SDic["weapons"]["Ppsh"], spawnPos, unit.data.rightHand.rotation, unit.gameObject.transform));
                    if (random == 1)
                        SetGun(Object.Instantiate((GameObject)SLMALoader.SDic["weapons"]["Mg-42"], spawnPos, unit.data.rightHand.rotation, unit.gameObject.transform));
                    if (random == 2)
                        SetGun(Object.Instantiate((GameObject)SLMALoader.SDic["weapons"]["AWP"], spawnPos, unit.data.rightHand.rotation, unit.gameObject.transform));
                    if (random == 3)
                        SetGun(Object.Instantiate((GameObject)SLMALoader.SDic["weapons"]["M2-Browning"], spawnPos, unit.data.rightHand.rotation, unit.gameObject.transform));
                    if (random >= 4)
                        SetGun(Object.Instantiate((GameObject)SLMALoader.SDic["weapons"]["Barrett"], spawnPos, unit.data.rightHand.rotation, unit.gameObject.transform));


                }
            }
        }

        public void Start()
        {
            unit = transform.root.gameObject.GetComponentInChildren<Unit>();
            rightHandTransform = unit.GetComponentInChildren<HandRight>().transform;
            leftHandTransform = unit.GetComponentInChildren<HandLeft>().transform;
            // The spawn point is computed once, one unit along world forward from the torso, and
            // does not follow the unit afterwards.
            spawnPos = unit.data.torso.position + Vector3.forward;
        }

        public void DeleteGuns()
        {
            // Only the right-hand weapon is destroyed.
            if (unit.WeaponHandler.rightWeapon != null)
                Object.Destroy(unit.WeaponHandler.rightWeapon.gameObject);
        }

        public void SetGun(GameObject weapon)
        {
            // The prefab needs a RangeWeapon. That component is the one aligned, handed to the
            // weapon handler and used for the range.
            Weapon weap = weapon.GetComponentInChildren<RangeWeapon>();
            weap.weaponAlignment = Weapon.WeaponAlignment.Alignment2;
            Holdable holdable = weapon.GetComponentInChildren<Holdable>();
            unit.WeaponHandler.SetWeapon(weap);
            unit.holdingHandler.GrabObject(holdable, false, true, null);
            unit.holdingHandler.rightObject = holdable;
            unit.holdingHandler.rightHandActivity = HoldingHandler.HandActivity.PrimaryUse;
            // The unit's attack distance is set to the new gun's max range, so it changes with
            // each pick.
            unit.m_AttackDistance = weap.maxRange;
        }
    }
}
