/*
 * Loads an embedded Unity asset bundle, fills the SLMA pool with weapons, moves, projectiles,
 * clothes, effects and unit bases, and then tunes those objects' components once they are handed
 * back to this class. Init has to run first, because it loads the bundle into the static field
 * that every Utility loader reads and calls MyPool.AddObject for each entry, using source prefabs
 * from the bundle or from SLMALoader.SDic and icons made from embedded PNG resources. The Set*
 * methods compare the object they receive against MyPool.GetObject for a fixed set of names
 * (SetBase compares names instead of references). On a match they scale multipliers, swap spawned
 * prefabs, hide renderers or pass components to SLMA.s.DeepCopyOf together with a stock prefab's
 * matching component. SetEffects attaches components to the effect entries that Init creates, and
 * some move, weapon and projectile handlers read those entries, so the result depends on which of
 * them has already run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Landfall.TABS;
using SLMA;
using DM;
using domainClash;

namespace TechnicalItems
{
    #region ItemManager
    /// <summary>
    /// A static holder with no instance state. Its only shared data are the bundle field, which
    /// every bundle loader below depends on, and the comment string that Init overwrites section by
    /// section.
    /// </summary>
    public static class UManager
    {
        /// <summary>
        /// Init writes section labels here. Each assignment overwrites the one before it, so after
        /// Init finishes the field holds the last dashed line written in the Base section.
        /// </summary>
        public static string comment;

        /// <summary>
        /// Set only by LoadBundle. Every Utility.LoadBundle* call dereferences it, so none of them
        /// can be used until LoadBundle has run. Init calls LoadBundle as its very first step.
        /// </summary>
        public static AssetBundle bundle;

        /// <summary>
        /// Image2Sprite is static and reads no instance state, so it is called through the class
        /// name and never needs a component on a GameObject.
        /// </summary>
        public class CustomSprite : MonoBehaviour
        {
            // Load sprites from image
            public static UnityEngine.Sprite Image2Sprite(string name)
            {
                // The name must match a manifest resource embedded in this assembly exactly, for
                // example the "icon_jjk.png" strings that Init passes in. The using block disposes
                // the stream once the sprite has been built.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
                {
                    // The 4x4 size is only a placeholder. LoadImage resizes the texture to the
                    // dimensions of the decoded image, so the Rect below takes its width and
                    // height from the loaded picture.
                    Texture2D texture2D = new Texture2D(4, 4);
                    // The buffer is sized to the full stream length because the whole encoded file
                    // is passed to LoadImage in one call.
                    byte[] array = new byte[stream.Length];
                    stream.Read(array, 0, (int)stream.Length);
                    // Point filtering stops bilinear blurring when small icon pixels are magnified
                    // in the UI.
                    texture2D.filterMode = FilterMode.Point;
                    ImageConversion.LoadImage(texture2D, array);
                    // The Rect covers the whole texture and the pivot (0.5, 0.5) is its centre.
                    // Each call builds a new texture and a new sprite, so the repeated icon names
                    // in Init each produce their own copy.
                    return Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
                }
            }
        }

        /// <summary>
        /// Groups typed wrappers around UManager.bundle.LoadAsset. Each wrapper uses a direct cast,
        /// so asking for an asset of the wrong type throws InvalidCastException instead of
        /// returning null.
        /// </summary>
        public class Utility : MonoBehaviour
        {
            public static Sprite LoadBundleTextureToSprite(string name)
            {
                // The asset is cast and then changed in place. The point filter is therefore set
                // on the texture the bundle returns, so later loads of the same name see it as
                // well.
                Texture2D texture = (Texture2D)UManager.bundle.LoadAsset(name);
                texture.filterMode = FilterMode.Point;
                // The rectangle spans the full texture with a centred pivot, the same layout
                // Image2Sprite uses for embedded icons.
                return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }

            /// <summary>
            /// Returns the prefab asset stored in the bundle, not a scene instance. Anything the
            /// Set* methods change on it through objectToSpawn affects every later spawn of that
            /// prefab.
            /// </summary>
            public static GameObject LoadBundleGameObject(string name) => (GameObject)UManager.bundle.LoadAsset(name);


            public static AudioClip LoadBundleAudioClip(string name) => (AudioClip)UManager.bundle.LoadAsset(name);

            /// <summary>
            /// SetBase calls this once per TeamColor component and per team colour, so each call
            /// goes back to the bundle for the same material name.
            /// </summary>
            public static Material LoadBundleMaterial(string name) => (Material)UManager.bundle.LoadAsset(name);

            public static RuntimeAnimatorController LoadBundleController(string name) => (RuntimeAnimatorController)UManager.bundle.LoadAsset(name);


            /// <summary>
            /// Keeps one shared Mesh per PrimitiveType, so a collider-free primitive can be built
            /// many times without making a temporary full primitive each time.
            /// </summary>
            public static class PrimitiveHelper
            {
                /// <summary>
                /// This is the cache that GetPrimitiveMesh reads and CreatePrimitiveMesh fills.
                /// Entries are never removed, so at most one entry exists per PrimitiveType value.
                /// </summary>
                private static Dictionary<PrimitiveType, Mesh> primitiveMeshes = new Dictionary<PrimitiveType, Mesh>();

                //
                // Summary:
                //     Creates a primitive object in the scene. Same as GameObject.CreatePrimitive,
                //     but allows to avoid adding collider component.
                //
                // Parameters:
                //   type:
                //     Type of shape for the new object.
                //
                //   withCollider:
                //     If true, collider will be added to the object, otherwise it won't.
                //
                // Returns:
                //     The GameObject where the primitive shape is attached as a component.
                public static GameObject CreatePrimitive(PrimitiveType type, bool withCollider)
                {
                    // With a collider requested, Unity's own CreatePrimitive already gives the
                    // full set of components, so the cache is not used on this path.
                    if (withCollider)
                    {
                        return GameObject.CreatePrimitive(type);
                    }

                    // The object is named after the enum value, so a Cube request gives an object
                    // named "Cube", the same name Unity's CreatePrimitive would use.
                    GameObject gameObject = new GameObject(type.ToString());
                    // Asking for a Sphere the first time misses the cache and builds the mesh.
                    // Every later Sphere request reuses that same shared Mesh.
                    gameObject.AddComponent<MeshFilter>().sharedMesh = GetPrimitiveMesh(type);
                    // Only a MeshFilter and a MeshRenderer are added and no material is set here,
                    // which is the difference from GameObject.CreatePrimitive.
                    gameObject.AddComponent<MeshRenderer>();
                    return gameObject;
                }

                public static Mesh GetPrimitiveMesh(PrimitiveType type)
                {
                    // Checks the key first, so the indexer on the return line never throws
                    // KeyNotFoundException; CreatePrimitiveMesh stores the entry before it
                    // returns.
                    if (!primitiveMeshes.ContainsKey(type))
                    {
                        CreatePrimitiveMesh(type);
                    }

                    return primitiveMeshes[type];
                }

                private static Mesh CreatePrimitiveMesh(PrimitiveType type)
                {
                    // A throwaway primitive is created only to reach Unity's built-in mesh for
                    // this shape.
                    GameObject gameObject = GameObject.CreatePrimitive(type);
                    Mesh sharedMesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
                    // Destroy runs at the end of the frame and removes only the temporary
                    // GameObject. The built-in shared mesh asset it pointed to stays valid, so the
                    // cached reference can still be used.
                    UnityEngine.Object.Destroy(gameObject);
                    primitiveMeshes[type] = sharedMesh;
                    return sharedMesh;
                }
            }
        }

        // Set things in moves
        public static void SetMovesItems(GameObject move, LandfallContentDatabase db)
        {

            // Each block below is a separate if, not an else-if, and compares object references
            // with the pool entry for one name. A move that matches none of the names passes
            // through unchanged. Each multiplication scales the current value, so calling this
            // twice on the same object would apply the factors twice, for example 3 × 3 = 9 on
            // animationSpeed.
            if (move == SLMA.UPool.MyPool.GetObject("Domain Expansion: Infinite Void (OLD)"))
            {
                // Replaces what the move spawns with the bundle prefab "E_Infinty". The following
                // lines then edit that prefab asset itself, so the black materials are on every
                // copy it spawns later.
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_Infinty");

                // Black inside
                GameObject spawned = move.GetComponentInChildren<SpawnObject>().objectToSpawn;
                // Every MeshRenderer under the spawned prefab gets its own new Material built from
                // the "AddativeParticleBox" material in SDic, so no two renderers share a material
                // instance.
                MeshRenderer[] mesh = spawned.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < mesh.Length; i++)
                {
                    Material blackMaterial = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]);
                    // Unity's Color times a float scales all four channels, so (0, 0, 0, 1)
                    // becomes (0, 0, 0, 0.7): black at 70 percent alpha.
                    blackMaterial.color = Color.black * 0.7f;
                    mesh[i].material = blackMaterial;
                    mesh[i].sharedMaterial = blackMaterial;
                }

                // Skinned meshes are collected separately because
                // GetComponentsInChildren<MeshRenderer> does not return SkinnedMeshRenderer
                // components.
                SkinnedMeshRenderer[] mesh2 = spawned.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < mesh2.Length; i++)
                {
                    Material blackMaterial = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]);
                    blackMaterial.color = Color.black * 0.7f;
                    mesh2[i].material = blackMaterial;
                    mesh2[i].sharedMaterial = blackMaterial;
                }

                // DodgeMove
                move.GetComponentInChildren<PropItem>().enabled = false;
                // Both lookups take the first PropItem found. The first one is disabled and its
                // transform is scaled to zero, so anything under that transform shrinks to nothing
                // as well.
                move.GetComponentInChildren<PropItem>().transform.localScale = Vector3.zero;
                // GetComponentInChildren checks the GameObject itself before its children, so the
                // lookups that follow resolve to this newly added root DodgeMove.
                move.AddComponent<DodgeMove>();
                // Passes the new DodgeMove and the DodgeMove from the stock "Fencer_Dodge" move to
                // DeepCopyOf. The two multipliers after it act on whatever values the component
                // holds once that call returns.
                SLMA.s.DeepCopyOf<DodgeMove>(move.GetComponentInChildren<DodgeMove>(), ((GameObject)SLMALoader.SDic["moves"]["Fencer_Dodge"]).GetComponentInChildren<DodgeMove>());
                move.GetComponentInChildren<DodgeMove>().animationSpeed *= 3f;
                // With a copied forceMultiplier of 1, this step gives 2.5, and animationSpeed goes
                // up threefold on the line before.
                move.GetComponentInChildren<DodgeMove>().forceMultiplier *= 2.5f;
                foreach (ParticleSystemRenderer child in move.GetComponentsInChildren<ParticleSystemRenderer>()) child.enabled = false;
                // The mesh variable is reused here for the move's own renderers, not the spawned
                // prefab's. Turning off these renderers and the particle and skinned renderers
                // hides the move's stock visuals.
                mesh = move.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < mesh.Length; i++) mesh[i].enabled = false;
                foreach (SkinnedMeshRenderer child in move.GetComponentsInChildren<SkinnedMeshRenderer>()) child.enabled = false;
            }

            // Shares its stock source prefab with the old Infinite Void entry (see Init) and
            // follows the same steps. It differs in the bundle prefab, the stock DodgeMove source
            // ("MinotaurCharge"), a force factor of 2 and the extra UnitDontWalkFor changes.
            if (move == SLMA.UPool.MyPool.GetObject("Domain Expansion: Malevolent Shrine"))
            {
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_Shrine");

                // Black inside
                GameObject spawned = move.GetComponentInChildren<SpawnObject>().objectToSpawn;
                MeshRenderer[] mesh = spawned.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < mesh.Length; i++)
                {
                    Material blackMaterial = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]);
                    blackMaterial.color = Color.black * 0.7f;
                    mesh[i].material = blackMaterial;
                    mesh[i].sharedMaterial = blackMaterial;
                }

                SkinnedMeshRenderer[] mesh2 = spawned.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < mesh2.Length; i++)
                {
                    Material blackMaterial = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]);
                    blackMaterial.color = Color.black * 0.7f;
                    mesh2[i].material = blackMaterial;
                    mesh2[i].sharedMaterial = blackMaterial;
                }

                // DodgeMove
                move.GetComponentInChildren<PropItem>().enabled = false;
                move.GetComponentInChildren<PropItem>().transform.localScale = Vector3.zero;
                move.AddComponent<DodgeMove>();
                // This copy comes from the "MinotaurCharge" move, not "Fencer_Dodge", so the x3
                // and x2 factors below scale a different starting set of values.
                SLMA.s.DeepCopyOf<DodgeMove>(move.GetComponentInChildren<DodgeMove>(), ((GameObject)SLMALoader.SDic["moves"]["MinotaurCharge"]).GetComponentInChildren<DodgeMove>());
                move.GetComponentInChildren<DodgeMove>().animationSpeed *= 3f;
                move.GetComponentInChildren<DodgeMove>().forceMultiplier *= 2f;
                // The first UnitDontWalkFor found is disabled and its time is set to zero.
                move.GetComponentInChildren<UnitDontWalkFor>().enabled = false;
                move.GetComponentInChildren<UnitDontWalkFor>().time = 0f;
                foreach (ParticleSystemRenderer child in move.GetComponentsInChildren<ParticleSystemRenderer>()) child.enabled = false;
                mesh = move.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < mesh.Length; i++) mesh[i].enabled = false;
                foreach (SkinnedMeshRenderer child in move.GetComponentsInChildren<SkinnedMeshRenderer>()) child.enabled = false;
            }

            // Scales every DodgeMove and CollisionWeapon in the hierarchy, not just the first one.
            // A CollisionWeapon with damage 100 and cooldown 1 ends with damage 30 and cooldown
            // 1.5.
            if (move == SLMA.UPool.MyPool.GetObject("Toji Kick"))
            {
                DodgeMove[] dodges = move.GetComponentsInChildren<DodgeMove>();
                for (int i = 0; i < dodges.Length; i++)
                {
                    dodges[i].animationSpeed *= 2f;
                    dodges[i].forceMultiplier *= 6f;
                }
                CollisionWeapon[] collisionWeapons = move.GetComponentsInChildren<CollisionWeapon>();
                for (int i = 0; i < collisionWeapons.Length; i++)
                {
                    collisionWeapons[i].damage *= 0.3f;
                    collisionWeapons[i].cooldown *= 1.5f;
                    // ignoreTeamMates is set to true on every CollisionWeapon, the same as in the
                    // other kick blocks below.
                    collisionWeapons[i].ignoreTeamMates = true;
                }
            }

            if (move == SLMA.UPool.MyPool.GetObject("Toji Quick Dash"))
            {
                // Only the first Explosion component in the hierarchy is disabled. The factors 7
                // and 6 then apply to every DodgeMove found.
                move.GetComponentInChildren<Explosion>().enabled = false;
                DodgeMove[] dodges = move.GetComponentsInChildren<DodgeMove>();
                for (int i = 0; i < dodges.Length; i++)
                {
                    dodges[i].animationSpeed *= 7f;
                    dodges[i].forceMultiplier *= 6f;
                }
            }

            // A WeaponPool component is added to the root, with nothing else changed on this move.
            if (move == SLMA.UPool.MyPool.GetObject("Toji Weapon Pool")) move.AddComponent<WeaponPool>();

            if (move == SLMA.UPool.MyPool.GetObject("Maki's Block"))
            {
                // parryPower is set to the absolute value 70, whatever the stock value was, while
                // force is scaled from its current value (force 10 becomes 80).
                move.GetComponentInChildren<Parry>().parryPower = 70f;
                move.GetComponentInChildren<Parry>().force *= 8f;
                move.GetComponentInChildren<DodgeMove>().animationSpeed *= 2f;
                move.GetComponentInChildren<DodgeMove>().forceMultiplier *= 3f;
            }

            // Follows the same pattern as the Toji Kick block, with larger factors. A damage of
            // 100 becomes 20 and a cooldown of 1 becomes 0.4.
            if (move == SLMA.UPool.MyPool.GetObject("Minato Kick"))
            {
                DodgeMove[] dodges = move.GetComponentsInChildren<DodgeMove>();
                for (int i = 0; i < dodges.Length; i++)
                {
                    dodges[i].animationSpeed *= 3f;
                    dodges[i].forceMultiplier *= 8f;
                }
                CollisionWeapon[] collisionWeapons = move.GetComponentsInChildren<CollisionWeapon>();
                for (int i = 0; i < collisionWeapons.Length; i++)
                {
                    collisionWeapons[i].damage *= 0.2f;
                    collisionWeapons[i].cooldown *= 0.4f;
                    collisionWeapons[i].ignoreTeamMates = true;
                }
            }

            // Uses the UnitEffectBase on the pool's "Eff_Mind" object at the moment this runs.
            // GetComponentInChildren returns null if that object has none, which makes the
            // EffectPrefab null. SetEffects is what adds MindTransfer to Eff_Mind.
            if (move == SLMA.UPool.MyPool.GetObject("Ino Mind Switch")) move.GetComponentInChildren<AddObjectEffect>().EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_Mind").GetComponentInChildren<UnitEffectBase>();

            if (move == SLMA.UPool.MyPool.GetObject("Ino Kick"))
            {
                DodgeMove[] dodges = move.GetComponentsInChildren<DodgeMove>();
                for (int i = 0; i < dodges.Length; i++)
                {
                    dodges[i].animationSpeed *= 2f;
                    dodges[i].forceMultiplier *= 5f;
                }
                CollisionWeapon[] collisionWeapons = move.GetComponentsInChildren<CollisionWeapon>();
                for (int i = 0; i < collisionWeapons.Length; i++)
                {
                    collisionWeapons[i].damage *= 0.2f;
                    collisionWeapons[i].cooldown *= 0.6f;
                    collisionWeapons[i].onImpactForce *= 1.5f;
                    collisionWeapons[i].ignoreTeamMates = true;
                }
            }

            // animationSpeed x0.8 is the only factor below 1 among the kicks. With a base of 1 the
            // move animates at 0.8, while damage of 100 drops to 10 and cooldown of 1 grows to
            // 1.7.
            if (move == SLMA.UPool.MyPool.GetObject("Todo Kick"))
            {
                DodgeMove[] dodges = move.GetComponentsInChildren<DodgeMove>();
                for (int i = 0; i < dodges.Length; i++)
                {
                    dodges[i].animationSpeed *= 0.8f;
                    dodges[i].forceMultiplier *= 3f;
                }
                CollisionWeapon[] collisionWeapons = move.GetComponentsInChildren<CollisionWeapon>();
                for (int i = 0; i < collisionWeapons.Length; i++)
                {
                    collisionWeapons[i].damage *= 0.1f;
                    collisionWeapons[i].cooldown *= 1.7f;
                    collisionWeapons[i].onImpactForce *= 2f;
                    collisionWeapons[i].ignoreTeamMates = true;
                }
            }

            // Turns a stock move into a continuous movement ability. Most DodgeMove fields are set
            // to absolute values rather than scaled, so the stock values do not affect the result.
            if (move == SLMA.UPool.MyPool.GetObject("Flight"))
            {
                // Destroy runs at the end of the frame, so the SpawnObject is still present for
                // any lookup made in the rest of this call.
                UnityEngine.Object.Destroy(move.GetComponentInChildren<SpawnObject>());
                move.GetComponentInChildren<DodgeMove>().animationSpeed = 1f;
                move.GetComponentInChildren<DodgeMove>().animationSpeedWhenPositiveCurve = 1f;
                move.GetComponentInChildren<DodgeMove>().forceMultiplier = 1f;
                // Each of these lines calls GetComponentInChildren again and gets the same first
                // DodgeMove, so every setting lands on one component.
                move.GetComponentInChildren<DodgeMove>().usedAsMovement = true;
                move.GetComponentInChildren<DodgeMove>().cancelSelf = false;
                move.GetComponentInChildren<DodgeMove>().randomForceMultiplier = false;
                move.GetComponentInChildren<DodgeMove>().divideForceByMass = false;
                move.GetComponentInChildren<DodgeMove>().minRange = 0f;
                move.GetComponentInChildren<DodgeMove>().maxRange = 0f;
                // Rebuilds the moves array with two entries: the existing first entry, kept by
                // reference, and a new default CombatMoveDataInstance. This throws if the stock
                // moves array is empty.
                move.GetComponentInChildren<DodgeMove>().moves = new CombatMoveDataInstance[]
                {
                    move.GetComponentInChildren<DodgeMove>().moves[0],
                    new CombatMoveDataInstance()
                };
                // Entry 0 is the original data, now with force 10. Its enum fields are set from
                // raw integer casts, so their meaning depends on the order of the game's enum
                // members.
                move.GetComponentInChildren<DodgeMove>().moves[0].force = 10f;
                move.GetComponentInChildren<DodgeMove>().moves[0].forceDirection = (CombatMoveDataInstance.ForceDirection)12;
                // AnimationCurve.Constant(0, 6, 1) is a flat value of 1 from time 0 to time 6, so
                // this force curve neither ramps up nor fades over that span.
                move.GetComponentInChildren<DodgeMove>().moves[0].forceCurve = AnimationCurve.Constant(0f, 6f, 1f);
                move.GetComponentInChildren<DodgeMove>().moves[0].ignoreY = true;
                move.GetComponentInChildren<DodgeMove>().moves[0].rigidbodyToMove = (CombatMoveDataInstance.RigidBodyToMove)5;
                move.GetComponentInChildren<DodgeMove>().moves[0].predictionAmount = 0f;
                move.GetComponentInChildren<DodgeMove>().moves[0].randomMultiplier = 1f;
                move.GetComponentInChildren<DodgeMove>().moves[0].randomizeDirection = false;
                move.GetComponentInChildren<DodgeMove>().moves[0].setDirectionContiniouiouss = true;
                // Constant(0, 1, 1) holds the random curve at 1 over the unit interval;
                // randomMultiplier is also 1 and randomizeDirection is false.
                move.GetComponentInChildren<DodgeMove>().moves[0].randomCurve = AnimationCurve.Constant(0f, 1f, 1f);
                move.GetComponentInChildren<DodgeMove>().moves[0].normalize = true;
                move.GetComponentInChildren<DodgeMove>().moves[0].useAlternateForceProjectMarsClient = false;
                move.GetComponentInChildren<DodgeMove>().moves[0].alternateClientForce = 0f;
                // Entry 1 is the new instance, with force 20 (twice entry 0), ignoreY false and
                // both enum fields cast from 0.
                move.GetComponentInChildren<DodgeMove>().moves[1].force = 20f;
                move.GetComponentInChildren<DodgeMove>().moves[1].forceDirection = (CombatMoveDataInstance.ForceDirection)0;
                move.GetComponentInChildren<DodgeMove>().moves[1].forceCurve = AnimationCurve.Constant(0f, 6f, 1f);
                move.GetComponentInChildren<DodgeMove>().moves[1].ignoreY = false;
                move.GetComponentInChildren<DodgeMove>().moves[1].rigidbodyToMove = (CombatMoveDataInstance.RigidBodyToMove)0;
                move.GetComponentInChildren<DodgeMove>().moves[1].predictionAmount = 0f;
                move.GetComponentInChildren<DodgeMove>().moves[1].randomMultiplier = 1f;
                move.GetComponentInChildren<DodgeMove>().moves[1].randomizeDirection = false;
                move.GetComponentInChildren<DodgeMove>().moves[1].setDirectionContiniouiouss = true;
                move.GetComponentInChildren<DodgeMove>().moves[1].randomCurve = AnimationCurve.Constant(0f, 1f, 1f);
                move.GetComponentInChildren<DodgeMove>().moves[1].normalize = true;
                move.GetComponentInChildren<DodgeMove>().moves[1].useAlternateForceProjectMarsClient = false;
                move.GetComponentInChildren<DodgeMove>().moves[1].alternateClientForce = 0f;

                // Both the ParticleSystem and ParticleSystemRenderer components are destroyed, so
                // the stock move's particle effects are gone for good, not only hidden.
                foreach (ParticleSystem child in move.GetComponentsInChildren<ParticleSystem>()) UnityEngine.Object.Destroy(child);
                foreach (ParticleSystemRenderer child in move.GetComponentsInChildren<ParticleSystemRenderer>()) UnityEngine.Object.Destroy(child);

                // These settings go to the first ConditionalEvent only. events[0] must already
                // exist, since the stock events array is not rebuilt here.
                move.GetComponentInChildren<ConditionalEvent>().ignorePossession = false;
                move.GetComponentInChildren<ConditionalEvent>().controllableByPlayer = true;
                move.GetComponentInChildren<ConditionalEvent>().isStunnable = false;
                move.GetComponentInChildren<ConditionalEvent>().failChancePer100Hp = 0f;
                move.GetComponentInChildren<ConditionalEvent>().events[0].checkAutomatically = true;
                move.GetComponentInChildren<ConditionalEvent>().events[0].stopWeaponAttacksFor = 0f;
                move.GetComponentInChildren<ConditionalEvent>().events[0].delay = 0f;
                // The stock conditions are replaced with a single new EventCondition. Its type and
                // valueType come from raw integer casts, with the compared value set to 12.
                move.GetComponentInChildren<ConditionalEvent>().events[0].conditions = new EventCondition[]
                {
                    new EventCondition()
                };
                move.GetComponentInChildren<ConditionalEvent>().events[0].conditions[0].conditionType = (EventCondition.ConditionType)0;
                move.GetComponentInChildren<ConditionalEvent>().events[0].conditions[0].value = 12f;
                move.GetComponentInChildren<ConditionalEvent>().events[0].conditions[0].valueType = (EventCondition.ValueType)1;

                // Every DelayEvent in the hierarchy has both its fixed and random delay set to
                // zero, so the events they drive run without waiting.
                foreach (DelayEvent child in move.GetComponentsInChildren<DelayEvent>())
                {
                    child.delay = 0f;
                    child.randomDelay = 0f;
                }
                // The offset (0, -3, 0) is three units straight down. Every GoToBodyPart found
                // gets it, together with the target part cast from 2.
                foreach (GoToBodyPart child in move.GetComponentsInChildren<GoToBodyPart>()) { child.targetPart = (GoToBodyPart.TargetPart)2; child.customUnitOffset = new Vector3(0f, -3f, 0f); }

                // Only the first UnitDontFallForSeconds found is changed; its duration becomes 8
                // seconds.
                move.GetComponentInChildren<UnitDontFallForSeconds>().seconds = 8f;
            }

            if (move == SLMA.UPool.MyPool.GetObject("Domain Expansion: Self Embodiment Of Perfection"))
            {
                // Points the spawn at the pool entry "Eff_SEOP", which Init loads from the bundle
                // prefab "E_Perfection" and SetEffects wires to "Eff_TFig".
                move.GetComponentInChildren<SpawnObject>().objectToSpawn = SLMA.UPool.MyPool.GetObject("Eff_SEOP");
            }
        }

        // Set things in weapons
        public static void SetWeapon(GameObject weapon, HoldingHandler.HandType hand, Team team, Unit unit, MeleeWeapon melee, global::RangeWeapon range, LandfallContentDatabase db)
        {

            // As in SetMovesItems, each block is a separate reference check against one pool
            // entry. The melee and range arguments are read only by the blocks that use them.
            if (weapon == SLMA.UPool.MyPool.GetObject("Black Flash"))
            {
                // Puts a new pool entry named "BFExplosion" into the pool, built from the stock
                // crescent explosion, and edits the object that AddObject returns.
                GameObject explosion = SLMA.UPool.MyPool.AddObject("BFExplosion", (GameObject)SLMALoader.SDic["explosions"]["E_CrescentExplosion"], true, HideFlags.DontSave, null, 0, false);
                foreach (ParticleSystem child in explosion.GetComponentsInChildren<ParticleSystem>())
                {
                    // These particle settings are repeated later for the weapon's own particle
                    // systems, so the explosion and the weapon share the same look.
                    child.useAutoRandomSeed = true;
                    child.simulationSpace = ParticleSystemSimulationSpace.World;
                    child.startColor = Color.red;
                    // playbackSpeed 2.4 runs the effect 2.4 times faster; maxParticles x4 lets a
                    // cap of 500 rise to 2000, so the 1.1x larger particles are not cut off.
                    child.playbackSpeed = 2.4f;
                    child.startSize = child.startSize * 1.1f;
                    child.maxParticles = child.maxParticles * 4;
                    child.transform.localPosition = Vector3.zero;
                }
                foreach (ParticleSystemRenderer child in explosion.GetComponentsInChildren<ParticleSystemRenderer>())
                {
                    // Each particle renderer gets its own new red material built from
                    // "AddativeParticleBox", and its stretched-particle length doubles.
                    Material particleMaterial = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]);
                    particleMaterial.color = Color.red;
                    child.material = particleMaterial;
                    child.sharedMaterial = particleMaterial;
                    child.lengthScale = child.lengthScale * 2f;
                    child.useLightProbes = false;
                }
                // The MeleeWeaponSpawn is added to the weapon's root and told to spawn the
                // recoloured explosion entry.
                weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = explosion;

                melee.possessionAimingMode = (Weapon.PossessionAimingMode)1;
                // The melee reach is cut to 30 percent, so a maxRange of 2 becomes 0.6. The swing
                // vector becomes (0, 0, 7).
                melee.maxRange *= 0.3f;
                melee.swingDirection = Vector3.forward * 7f;

                // Passes this weapon's WeaponForceAnimation and the one from the stock "Leg_Boxer"
                // weapon to DeepCopyOf. Both lookups take the first match, and there is no null
                // check if either is missing.
                SLMA.s.DeepCopyOf<WeaponForceAnimation>(weapon.GetComponentInChildren<WeaponForceAnimation>(), ((GameObject)SLMALoader.SDic["weapons"]["Leg_Boxer"]).GetComponentInChildren<WeaponForceAnimation>());
                weapon.GetComponentInChildren<Holdable>().ignoreDissarm = true;

                // This scales the transform that carries the first BoxCollider, and everything
                // below it. Together with the root's 0.4 scale below, the collider ends at 3.7 ×
                // 0.4 = 1.48 times its earlier size, whether it sits on the root or on a child.
                weapon.GetComponentInChildren<BoxCollider>().transform.localScale *= 3.7f;
                weapon.GetComponentInChildren<BoxCollider>().transform.localPosition = Vector3.zero;
                weapon.transform.localScale *= 0.4f;
                // The weapon's meshes are hidden, so only the red particles show.
                foreach (MeshRenderer child in weapon.GetComponentsInChildren<MeshRenderer>()) child.enabled = false;
                foreach (ParticleSystem child in weapon.GetComponentsInChildren<ParticleSystem>())
                {
                    child.useAutoRandomSeed = true;
                    child.simulationSpace = ParticleSystemSimulationSpace.World;
                    child.startColor = Color.red;
                    child.playbackSpeed = 2.4f;
                    child.startSize = child.startSize * 1.1f;
                    child.maxParticles = child.maxParticles * 4;
                    child.transform.localPosition = Vector3.zero;
                }

                // Matches the renderer loop used for the explosion above, so the weapon's own
                // particle renderers get the same red material and the same doubled length scale.
                foreach (ParticleSystemRenderer child in weapon.GetComponentsInChildren<ParticleSystemRenderer>())
                {
                    Material particleMaterial = new Material((Material)SLMALoader.SDic["materials"]["AddativeParticleBox"]);
                    particleMaterial.color = Color.red;
                    child.material = particleMaterial;
                    child.sharedMaterial = particleMaterial;
                    child.lengthScale = child.lengthScale * 2f;
                    child.useLightProbes = false;
                }


            }

            // Shares its stock source with Lapse Blue (see Init). Both hide the projectile preview
            // and add a ForcePoint, which is passed together with the stock "Neon_ArmCannon"
            // ForcePoint to DeepCopyOf.
            if (weapon == SLMA.UPool.MyPool.GetObject("Reversal Red"))
            {
                weapon.GetComponentInChildren<ShowProjectile>().enabled = false;
                weapon.AddComponent<ForcePoint>();
                SLMA.s.DeepCopyOf<ForcePoint>(weapon.GetComponentInChildren<ForcePoint>(), ((GameObject)SLMALoader.SDic["weapons"]["Neon_ArmCannon"]).GetComponentInChildren<ForcePoint>());
            }
            if (weapon == SLMA.UPool.MyPool.GetObject("Lapse Blue"))
            {
                weapon.GetComponentInChildren<ShowProjectile>().enabled = false;
                weapon.AddComponent<ForcePoint>();
                // Only Lapse Blue changes the ranged stats. An internalCooldown of 2 becomes 8 and
                // a maxRange of 20 becomes 30.
                range.internalCooldown *= 4f;
                range.maxRange *= 1.5f;
                SLMA.s.DeepCopyOf<ForcePoint>(weapon.GetComponentInChildren<ForcePoint>(), ((GameObject)SLMALoader.SDic["weapons"]["Neon_ArmCannon"]).GetComponentInChildren<ForcePoint>());
            }

            // The Holdable is passed to DeepCopyOf together with the stock "HalflingGrab"
            // Holdable. The DodgeMove and collider are then scaled, and every MeshRenderer is
            // hidden.
            if (weapon == SLMA.UPool.MyPool.GetObject("Toji's punch"))
            {
                SLMA.s.DeepCopyOf<Holdable>(weapon.GetComponentInChildren<Holdable>(), ((GameObject)SLMALoader.SDic["weapons"]["HalflingGrab"]).GetComponentInChildren<Holdable>());
                weapon.GetComponentInChildren<DodgeMove>().animationSpeed *= 3f;
                weapon.GetComponentInChildren<DodgeMove>().forceMultiplier *= 2f;
                // Scales the transform that carries the first BoxCollider by 1.2, growing the hit
                // area and anything else under that transform.
                weapon.GetComponentInChildren<BoxCollider>().transform.localScale *= 1.2f;
                foreach (MeshRenderer child in weapon.GetComponentsInChildren<MeshRenderer>())
                {
                    child.enabled = false;
                }
            }

            if (weapon == SLMA.UPool.MyPool.GetObject("Maki's Polearm"))
            {
                // curveForce doubles, and the swing vector becomes a unit forward vector (0, 0, 1)
                // instead of the stock direction.
                melee.curveForce *= 2f;
                melee.swingDirection = Vector3.forward;
            }

            // Same steps as "Toji's punch", but with forceMultiplier x4 and collider scale x1.3 in
            // place of x2 and x1.2.
            if (weapon == SLMA.UPool.MyPool.GetObject("Rock Lee's punch"))
            {
                SLMA.s.DeepCopyOf<Holdable>(weapon.GetComponentInChildren<Holdable>(), ((GameObject)SLMALoader.SDic["weapons"]["HalflingGrab"]).GetComponentInChildren<Holdable>());
                weapon.GetComponentInChildren<DodgeMove>().animationSpeed *= 3f;
                weapon.GetComponentInChildren<DodgeMove>().forceMultiplier *= 4f;
                weapon.GetComponentInChildren<BoxCollider>().transform.localScale *= 1.3f;
                foreach (MeshRenderer child in weapon.GetComponentsInChildren<MeshRenderer>())
                {
                    child.enabled = false;
                }
            }

            // Spawns the stock explosion prefab straight from SDic, not a pool copy as Black Flash
            // uses, so nothing on that prefab is edited here.
            if (weapon == SLMA.UPool.MyPool.GetObject("Fan")) weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = ((GameObject)SLMALoader.SDic["explosions"]["E_FanSpearBlow"]);

            // These three one-line handlers each add a MeleeWeaponSpawn that spawns a bundle
            // prefab. Nothing else on the weapon changes.
            if (weapon == SLMA.UPool.MyPool.GetObject("Hikari's punch")) weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_Hikari");
            if (weapon == SLMA.UPool.MyPool.GetObject("OFA Punch")) weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_OFA");
            if (weapon == SLMA.UPool.MyPool.GetObject("Explosive Punch")) weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_BakugoExplo");

            if (weapon == SLMA.UPool.MyPool.GetObject("Mahito Punch"))
            {
                weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_Mahito");
                // The effect is whatever UnitEffectBase sits on the root of the pool's "Eff_TFig"
                // object, which SetEffects fills by adding IdleTransfiguration.
                weapon.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_TFig").GetComponentInChildren<UnitEffectBase>();

                // GetComponent on the root finds the MeleeWeaponAddEffect added just above,
                // because AddComponent places it on the root.
                weapon.GetComponent<MeleeWeaponAddEffect>().ignoreTeamMates = true;
            }

            if (weapon == SLMA.UPool.MyPool.GetObject("Inverted Spear"))
            {
                weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_Toji");
                // Same pattern as Mahito Punch, with the bundle prefab "E_Toji" and the pool
                // effect "Eff_Toji", to which SetEffects adds TojiKnife.
                weapon.AddComponent<MeleeWeaponAddEffect>().EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_Toji").GetComponentInChildren<UnitEffectBase>();
                weapon.GetComponent<MeleeWeaponAddEffect>().ignoreTeamMates = true;
            }

            if (weapon == SLMA.UPool.MyPool.GetObject("Divergent Fist")) weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = UManager.Utility.LoadBundleGameObject("E_YujiAttack");

            if (weapon == SLMA.UPool.MyPool.GetObject("Nobara Throw"))
            {
                weapon.GetComponentInChildren<ShowProjectile>().enabled = false;
                // spread and numberOfObjects are absolute, so each throw releases 5 objects across
                // a spread of 15. The cooldown is scaled, for example 1 becomes 1.3.
                range.spread = 15f;
                range.numberOfObjects = 5;
                range.internalCooldown *= 1.3f;
            }
            // Shares its stock source with Nobara Throw, but throws a single object with spread
            // 10, and its cooldown is scaled by 1.5 instead.
            if (weapon == SLMA.UPool.MyPool.GetObject("Piccolo Throw"))
            {
                weapon.GetComponentInChildren<ShowProjectile>().enabled = false;
                range.spread = 10f;
                range.numberOfObjects = 1;
                range.internalCooldown *= 1.5f;
            }
        }

        // Set things in clothing
        public static void SetClothItems(GameObject cloth, CharacterItem item, PropItemData data, LandfallContentDatabase db)
        {
            // Rebuilds the snake clothing as a static mesh. The skinned renderer is destroyed, and
            // a MeshFilter and MeshRenderer are added to the child "CP_Ancient_Arrowtube001",
            // using the mesh from its child "Snake_Without_Armature".
            if (cloth == SLMA.UPool.MyPool.GetObject("Toji's Snake"))
            {
                // Destroy takes effect at the end of the frame, so this SkinnedMeshRenderer is
                // still returned by the Renderer loop below in the same call.
                UnityEngine.Object.Destroy(cloth.GetComponentInChildren<SkinnedMeshRenderer>());

                // FindChild returns null when the child name is missing, which would throw here.
                // The mesh is read through the mesh property, which Unity gives back as an
                // instance of the mesh.
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.AddComponent<MeshFilter>().mesh = cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.FindChild("Snake_Without_Armature").GetComponentInChildren<MeshFilter>().mesh;
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.AddComponent<MeshRenderer>();
                // Every Renderer under the clothing is visited, including the MeshRenderer just
                // added.
                foreach (Renderer renderer in cloth.GetComponentsInChildren<Renderer>())
                {
                    List<Material> materials = new List<Material>();
                    // Each existing material slot adds two entries, so a renderer with 1 material
                    // ends with 2 and one with 3 ends with 6. A renderer whose materials array is
                    // empty gets an empty array back.
                    foreach (Material material in renderer.materials)
                    {
                        materials.Add((Material)SLMALoader.SDic["materials"]["M_SnakeHat_Tongue"]);
                        materials.Add((Material)SLMALoader.SDic["materials"]["Wilnyl_sandals_brown"]);
                    }
                    renderer.materials = materials.ToArray();
                }
            }

            // Moves the arrowtube child to match its own child "Snake_Without_Armature", then sets
            // the local height to 0.2.
            if (cloth == SLMA.UPool.MyPool.GetObject("Toji's Snake"))
            {
                // Each line looks the child up again after the parent has changed. Moving or
                // rotating a parent carries the child with it, so the world values read later can
                // differ from those read earlier.
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.localScale = cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.FindChild("Snake_Without_Armature").gameObject.transform.localScale;
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.rotation = cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.FindChild("Snake_Without_Armature").gameObject.transform.rotation;
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.position = cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.FindChild("Snake_Without_Armature").gameObject.transform.position;
                // This local assignment replaces the world position set just before. With a snake
                // local position of (0.1, 0.5, -0.2), the arrowtube first goes to that, and the
                // next line makes it (0.1, 0.2, -0.2).
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.localPosition = cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.FindChild("Snake_Without_Armature").gameObject.transform.localPosition;
                cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.localPosition = new Vector3(cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.localPosition.x, 0.2f, cloth.transform.FindChild("CP_Ancient_Arrowtube001").gameObject.transform.localPosition.z);
            }
        }

        // Set things in projectiles
        public static void SetProjectile(GameObject proj, ProjectileHit projhit, LandfallContentDatabase db)
        {
            // Sets the ProjectileHit fields as absolute values, then adds a looping blue particle
            // trail to the projectile root.
            if (proj == SLMA.UPool.MyPool.GetObject("ROCK TEST"))
            {
                projhit.force = 80f;
                projhit.damage = 150f;
                projhit.canHitOrgUnit = false;
                projhit.destroyOnRefect = false;
                projhit.blockPoweredNeeded = 20f;
                projhit.ignoreTeamMates = true;

                // A new material is built from the stock "Default-ParticleSystem" material and
                // tinted blue, so the shared stock material stays unchanged.
                Material particleMaterial = new Material((Material)SLMALoader.SDic["materials"]["Default-ParticleSystem"]);
                particleMaterial.color = Color.blue;
                // The renderer is added to the root, so the GetComponentInChildren calls that
                // follow find it before any renderer in a child.
                proj.AddComponent<ParticleSystemRenderer>().material = particleMaterial;
                proj.GetComponentInChildren<ParticleSystemRenderer>().enabled = true;
                proj.GetComponentInChildren<ParticleSystemRenderer>().maxParticleSize = 6f;

                proj.AddComponent<ParticleSystem>().loop = true;
                proj.GetComponentInChildren<ParticleSystem>().useAutoRandomSeed = true;
                proj.GetComponentInChildren<ParticleSystem>().simulationSpace = ParticleSystemSimulationSpace.Local;
                // At 6 particles per second with a lifetime of 5 seconds, the steady count is 6 ×
                // 5 = 30, which is exactly the maxParticles cap.
                proj.GetComponentInChildren<ParticleSystem>().emissionRate = 6f;
                proj.GetComponentInChildren<ParticleSystem>().enableEmission = true;
                proj.GetComponentInChildren<ParticleSystem>().maxParticles = 30;
                proj.GetComponentInChildren<ParticleSystem>().startLifetime = 5f;
            }
            // Adds a ProjectileHitSpawn that spawns a pool copy of the stock mini-missile
            // explosion, with its damage scaled to 60 percent and its force to 50 percent.
            if (proj == SLMA.UPool.MyPool.GetObject("Red"))
            {
                proj.AddComponent<ProjectileHitSpawn>();
                // A pool entry named "Red_ex" is made from the stock explosion. The Explosion
                // changes below are made on the object AddObject returns, not on the SDic prefab.
                GameObject explosion = SLMA.UPool.MyPool.AddObject("Red_ex", (GameObject)SLMALoader.SDic["explosions"]["E_MiniMissileExplosion"], true, HideFlags.DontSave, null, 0, false);
                // ProjectileHitSpawn takes an ObjectToSpawn wrapper, not a bare GameObject, so the
                // explosion is wrapped before it is assigned.
                ObjectToSpawn spawn = new ObjectToSpawn();
                spawn.objectToSpawn = explosion;
                // The scaling comes after the wrapper is filled, which works because the wrapper
                // holds a reference to the same explosion object.
                explosion.GetComponentInChildren<Explosion>().damage *= 0.6f;
                explosion.GetComponentInChildren<Explosion>().force *= 0.5f;
                proj.GetComponent<ProjectileHitSpawn>().objectToSpawn = spawn;

            }
            // The Nail gets two hit behaviours: an effect read from the bundle prefab
            // "E_NobaraDelay", and a spawn of the bundle prefab "E_Nobara" wrapped in an
            // ObjectToSpawn.
            if (proj == SLMA.UPool.MyPool.GetObject("Nail"))
            {
                proj.AddComponent<ProjectileHitAddEffect>();
                // GetComponentInChildren returns null if "E_NobaraDelay" has no UnitEffectBase,
                // which would leave the EffectPrefab null.
                proj.GetComponent<ProjectileHitAddEffect>().EffectPrefab = UManager.Utility.LoadBundleGameObject("E_NobaraDelay").GetComponentInChildren<UnitEffectBase>();
                proj.AddComponent<ProjectileHitSpawn>();
                GameObject nobaraSpawn = UManager.Utility.LoadBundleGameObject("E_Nobara");
                ObjectToSpawn spawn = new ObjectToSpawn();
                spawn.objectToSpawn = nobaraSpawn;
                proj.GetComponent<ProjectileHitSpawn>().objectToSpawn = spawn;
            }
        }

        /// <summary>
        /// Init calls this with "domainbundle", the name of a manifest resource embedded in this
        /// assembly.
        /// </summary>
        public static void LoadBundle(string assetBundleName)
        {
            using (Stream bundleStream = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(assetBundleName))
            {
                // Replaces the shared bundle reference. Every LoadBundle* helper then reads assets
                // from this bundle.
                bundle = AssetBundle.LoadFromStream(bundleStream);
            }
        }

        /// <summary>
        /// The incoming argument is overwritten at once. The method always works on the four named
        /// pool entries and ignores whatever object was passed in.
        /// </summary>
        public static void SetEffects(GameObject effect)
        {
            effect = SLMA.UPool.MyPool.GetObject("Eff_Mind");
            // A null pool entry fails Unity's bool test, and the TryGetComponent check stops a
            // second MindTransfer being added if this method runs again.
            if (effect && !effect.TryGetComponent<MindTransfer>(out _))
            {
                effect.AddComponent<MindTransfer>();
            }
            effect = SLMA.UPool.MyPool.GetObject("Eff_TFig");
            if (effect && !effect.TryGetComponent<IdleTransfiguration>(out _))
            {
                effect.AddComponent<IdleTransfiguration>();
                // IdleTransfiguration is only added when it is missing, so unitbase is set only on
                // that first add, to the pool's "Mahito2_Base_Transform" base.
                effect.GetComponent<IdleTransfiguration>().unitbase = SLMA.UPool.MyPool.GetObject("Mahito2_Base_Transform");
            }
            effect = SLMA.UPool.MyPool.GetObject("Eff_Toji");
            if (effect && !effect.TryGetComponent<TojiKnife>(out _))
            {
                effect.AddComponent<TojiKnife>();
            }
            // This is an assignment, not a comparison: effect takes the "Eff_SEOP" entry, and
            // Unity's implicit bool then checks it is not null or destroyed. The wiring is
            // reassigned on every call.
            if (effect = SLMA.UPool.MyPool.GetObject("Eff_SEOP"))
            {
                // GetComponent reads only the root of "Eff_TFig", so the effect is found only
                // after the IdleTransfiguration block above has added it there.
                effect.GetComponentInChildren<AddObjectEffect>().EffectPrefab = SLMA.UPool.MyPool.GetObject("Eff_TFig").GetComponent<UnitEffectBase>();
            }
        }

        // Set things in Bases
        public static void SetBase(Unit unit, LandfallContentDatabase db)
        {
            // Bases are matched by comparing unit.gameObject.name with the pool entry's name, not
            // by reference as in the other Set* methods.
            if (unit.gameObject.name == SLMA.UPool.MyPool.GetObject("Mahito_Base").name)
            {

                // Every TeamColor in the unit gets the bundle's Mahito materials, each one loaded
                // from the bundle again on every call.
                TeamColor[] teamColor = unit.GetComponentsInChildren<TeamColor>();
                for (int i = 0; i < teamColor.Length; i++)
                {
                    teamColor[i].redMaterial = UManager.Utility.LoadBundleMaterial("Mahito_Red");
                    teamColor[i].blueMaterial = UManager.Utility.LoadBundleMaterial("Mahito_Blue");
                }

                // The PoseHandler is passed to DeepCopyOf with the stock "Minotaur" base's
                // PoseHandler, and the StepHandler with "Blackbeard"'s. The same pair of calls is
                // repeated for Mahoraga, Piccolo and Jogo.
                SLMA.s.DeepCopyOf<PoseHandler>(unit.GetComponentInChildren<PoseHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Minotaur"]).GetComponentInChildren<PoseHandler>());
                SLMA.s.DeepCopyOf<StepHandler>(unit.GetComponentInChildren<StepHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Blackbeard"]).GetComponentInChildren<StepHandler>());
            }
            if (unit.gameObject.name == SLMA.UPool.MyPool.GetObject("Mahito2_Base_Transform").name)
            {

                TeamColor[] teamColor = unit.GetComponentsInChildren<TeamColor>();
                for (int i = 0; i < teamColor.Length; i++)
                {
                    // The red and blue slots get the opposite materials from Mahito_Base, so a
                    // red-team transformed unit shows the "Mahito_Blue" material.
                    teamColor[i].redMaterial = UManager.Utility.LoadBundleMaterial("Mahito_Blue");
                    teamColor[i].blueMaterial = UManager.Utility.LoadBundleMaterial("Mahito_Red");
                }

                // Balance force doubles, muscle control drops to 80 percent and ragdoll control to
                // 30 percent. A ragdollControl of 1 becomes 0.3.
                unit.GetComponentInChildren<Balance>().forceMultiplier *= 2f;
                unit.GetComponentInChildren<DataHandler>().muscleControl *= 0.8f;
                unit.GetComponentInChildren<DataHandler>().ragdollControl *= 0.3f;
            }

            // Mahoraga, Piccolo and Jogo repeat the Mahito_Base steps, each with its own pair of
            // bundle materials.
            if (unit.gameObject.name == SLMA.UPool.MyPool.GetObject("Mahoraga").name)
            {

                TeamColor[] teamColor = unit.GetComponentsInChildren<TeamColor>();
                for (int i = 0; i < teamColor.Length; i++)
                {
                    teamColor[i].redMaterial = UManager.Utility.LoadBundleMaterial("MahoragaRed");
                    teamColor[i].blueMaterial = UManager.Utility.LoadBundleMaterial("MahoragaBlue");
                }

                SLMA.s.DeepCopyOf<PoseHandler>(unit.GetComponentInChildren<PoseHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Minotaur"]).GetComponentInChildren<PoseHandler>());
                SLMA.s.DeepCopyOf<StepHandler>(unit.GetComponentInChildren<StepHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Blackbeard"]).GetComponentInChildren<StepHandler>());
            }

            if (unit.gameObject.name == SLMA.UPool.MyPool.GetObject("Piccolo_Base").name)
            {

                TeamColor[] teamColor = unit.GetComponentsInChildren<TeamColor>();
                for (int i = 0; i < teamColor.Length; i++)
                {
                    teamColor[i].redMaterial = UManager.Utility.LoadBundleMaterial("Piccolo_Red");
                    teamColor[i].blueMaterial = UManager.Utility.LoadBundleMaterial("Piccolo_Blue");
                }

                SLMA.s.DeepCopyOf<PoseHandler>(unit.GetComponentInChildren<PoseHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Minotaur"]).GetComponentInChildren<PoseHandler>());
                SLMA.s.DeepCopyOf<StepHandler>(unit.GetComponentInChildren<StepHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Blackbeard"]).GetComponentInChildren<StepHandler>());
            }
            if (unit.gameObject.name == SLMA.UPool.MyPool.GetObject("Jogo_Base").name)
            {

                TeamColor[] teamColor = unit.GetComponentsInChildren<TeamColor>();
                for (int i = 0; i < teamColor.Length; i++)
                {
                    teamColor[i].redMaterial = UManager.Utility.LoadBundleMaterial("JogoRed");
                    teamColor[i].blueMaterial = UManager.Utility.LoadBundleMaterial("JogoBlue");
                }

                SLMA.s.DeepCopyOf<PoseHandler>(unit.GetComponentInChildren<PoseHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Minotaur"]).GetComponentInChildren<PoseHandler>());
                SLMA.s.DeepCopyOf<StepHandler>(unit.GetComponentInChildren<StepHandler>(), ((GameObject)SLMALoader.SDic["bases"]["Blackbeard"]).GetComponentInChildren<StepHandler>());
            }
            // Mina only gets new team materials; its pose and step handlers keep their stock
            // values.
            if (unit.gameObject.name == SLMA.UPool.MyPool.GetObject("Mina_Base").name)
            {

                TeamColor[] teamColor = unit.GetComponentsInChildren<TeamColor>();
                for (int i = 0; i < teamColor.Length; i++)
                {
                    teamColor[i].redMaterial = UManager.Utility.LoadBundleMaterial("Mina_Red");
                    teamColor[i].blueMaterial = UManager.Utility.LoadBundleMaterial("Mina_Blue");
                }

            }
        }

        /// <summary>
        /// Must run before any other method here. It loads the bundle that the LoadBundle* helpers
        /// read and creates every pool entry that the Set* methods and SetEffects look up by name.
        /// </summary>
        public static void Init(LandfallContentDatabase db)
        {
            // Must come before the first LoadBundleGameObject call below; until this runs, the
            // bundle field is unassigned.
            UManager.LoadBundle("domainbundle");

            // These assignments only overwrite the static comment string and change nothing else.
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";
            UManager.comment = "Weapons";
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Example Stuff
            SLMA.UPool.MyPool.AddObject("BIG CLUB TEST", UManager.Utility.LoadBundleGameObject("CrusaderSword"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 12101010, true);

            // Toji's Stuff
            SLMA.UPool.MyPool.AddObject("Black Flash", (GameObject)SLMALoader.SDic["weapons"]["ThorsHammer"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101015, true);
            // Several entries share one stock source, such as two entries on "Throw_Thunderbolt"
            // and six on the "Humanoid" base. The Set* methods tell them apart by the pool entry
            // they get back for each name, not by the source.
            SLMA.UPool.MyPool.AddObject("Reversal Red", (GameObject)SLMALoader.SDic["weapons"]["Throw_Thunderbolt"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101016, true);
            SLMA.UPool.MyPool.AddObject("Toji's punch", (GameObject)SLMALoader.SDic["weapons"]["Leg_Boxer"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101017, true);
            SLMA.UPool.MyPool.AddObject("Maki's Polearm", (GameObject)SLMALoader.SDic["weapons"]["MonkStaff"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101018, true);
            SLMA.UPool.MyPool.AddObject("Fan", UManager.Utility.LoadBundleGameObject("Fan"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 12101035, true);

            // Naruto Stuff
            SLMA.UPool.MyPool.AddObject("Rock Lee's punch", (GameObject)SLMALoader.SDic["weapons"]["Leg_Boxer"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 12101019, true);

            // Yuji's Stuff
            SLMA.UPool.MyPool.AddObject("Hikari's punch", UManager.Utility.LoadBundleGameObject("HikariPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101121, true);

            // Gojo Stuff
            SLMA.UPool.MyPool.AddObject("Lapse Blue", (GameObject)SLMALoader.SDic["weapons"]["Throw_Thunderbolt"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101041, true);

            // Deku's Stuff
            SLMA.UPool.MyPool.AddObject("OFA Punch", UManager.Utility.LoadBundleGameObject("OFAPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_mha.png"), 12101042, true);
            SLMA.UPool.MyPool.AddObject("Explosive Punch", UManager.Utility.LoadBundleGameObject("BakugoPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_mha.png"), 12101043, true);

            // Mahito's Stuff
            SLMA.UPool.MyPool.AddObject("Mahito Punch", UManager.Utility.LoadBundleGameObject("MahitoPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101044, true);

            // Toji's Stuff2
            SLMA.UPool.MyPool.AddObject("Inverted Spear", UManager.Utility.LoadBundleGameObject("InvertedSpear"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101045, true);

            // Yuji's Stuff2
            SLMA.UPool.MyPool.AddObject("Divergent Fist", UManager.Utility.LoadBundleGameObject("YujiPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101046, true);

            // Nobara's Stuff
            SLMA.UPool.MyPool.AddObject("Nobara Throw", (GameObject)SLMALoader.SDic["weapons"]["Throw_Knife"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101047, true);

            SLMA.UPool.MyPool.AddObject("Piccolo Throw", (GameObject)SLMALoader.SDic["weapons"]["Throw_Knife"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 12101049, true);

            // Toji's Stuff2
            SLMA.UPool.MyPool.AddObject("Playful Cloud", UManager.Utility.LoadBundleGameObject("TEST"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101050, true);

            // Strong Resistance to Change
            SLMA.UPool.MyPool.AddObject("Mahito Mallet Left", UManager.Utility.LoadBundleGameObject("MahitoHammerleft"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101051, true);
            SLMA.UPool.MyPool.AddObject("Mahito Mallet Right", UManager.Utility.LoadBundleGameObject("MahitoHammeright"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101052, true);
            SLMA.UPool.MyPool.AddObject("The Well's Unknown Abyss", UManager.Utility.LoadBundleGameObject("Toads"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101053, true);

            // Nanami's Stuff
            SLMA.UPool.MyPool.AddObject("Nanami's Sword", UManager.Utility.LoadBundleGameObject("NanamiBlade"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101054, true);
            
            // Jogo's Stuff
            SLMA.UPool.MyPool.AddObject("Jogo Punch", UManager.Utility.LoadBundleGameObject("JogoPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101055, true);

            // Kefla's Stuff
            SLMA.UPool.MyPool.AddObject("Kefla Punch", UManager.Utility.LoadBundleGameObject("KeflaPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 12101056, true);

            
            // After this marker, the entries use the "moves" section of SDic or bundle move
            // prefabs. Names listed here with no block in SetMovesItems are used exactly as
            // loaded.
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";
            UManager.comment = "Abilities";
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Gojo Abilities
            SLMA.UPool.MyPool.AddObject("Domain Expansion: Infinite Void (OLD)", (GameObject)SLMALoader.SDic["moves"]["Move_AntiGravityField_Neon"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 52860498, true);
            // This bundle move and the "(OLD)" entry before it have different names, so
            // SetMovesItems changes only the "(OLD)" one.
            SLMA.UPool.MyPool.AddObject("Domain Expansion: Infinite Void", UManager.Utility.LoadBundleGameObject("Move_UnlimitedVoid"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 52303020, true);

            // Sukuna Abilities
            SLMA.UPool.MyPool.AddObject("Domain Expansion: Malevolent Shrine", (GameObject)SLMALoader.SDic["moves"]["Move_AntiGravityField_Neon"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303521, true);

            // Mahito Abilities
            SLMA.UPool.MyPool.AddObject("Domain Expansion: Idle Death Gamble", UManager.Utility.LoadBundleGameObject("Move_Gamble"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303585, true);

            // Jogo Abilities
            SLMA.UPool.MyPool.AddObject("Domain Expansion: Self Embodiment Of Perfection", UManager.Utility.LoadBundleGameObject("Move_SEOP"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22403586, true);
            
            // Toji's Abilities
            SLMA.UPool.MyPool.AddObject("Toji Kick", (GameObject)SLMALoader.SDic["moves"]["JumpKick_RedJade_L"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303021, true);
            SLMA.UPool.MyPool.AddObject("Toji Quick Dash", (GameObject)SLMALoader.SDic["moves"]["KnightCharge"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303022, true);
            // Unlike the other abilities, this entry passes false as the last AddObject argument,
            // matching the pattern used for clothes, effects and bases.
            SLMA.UPool.MyPool.AddObject("Toji Weapon Pool", (GameObject)SLMALoader.SDic["moves"]["Head_up"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303023, false);

            // Maki' Abilities
            SLMA.UPool.MyPool.AddObject("Maki's Block", (GameObject)SLMALoader.SDic["moves"]["SwordArtParry"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303024, true);

            // Gaara's Abilities
            SLMA.UPool.MyPool.AddObject("Sand Strike", UManager.Utility.LoadBundleGameObject("Move_Sand_Strike"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 22303025, true);

            // Naruto's Abilities
            SLMA.UPool.MyPool.AddObject("Shadow Clone Dodge", UManager.Utility.LoadBundleGameObject("Move_ShadowClone"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 22303026, true);
            // The entry name must match the literal in SetMovesItems exactly, since that method
            // finds its block by this string.
            SLMA.UPool.MyPool.AddObject("Minato Kick", (GameObject)SLMALoader.SDic["moves"]["JumpKick_RedJade_L"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 22303098, true);
            SLMA.UPool.MyPool.AddObject("Ino Mind Switch", UManager.Utility.LoadBundleGameObject("Move_Mind_Switch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 22303099, true);
            SLMA.UPool.MyPool.AddObject("Ino Kick", (GameObject)SLMALoader.SDic["moves"]["Jester_Kick"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 22303191, true);

            // Yuji's Abilities
            SLMA.UPool.MyPool.AddObject("Shutter Doors", UManager.Utility.LoadBundleGameObject("Move_HikariWall"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303193, true);

            // Bakugo's Abilities
            SLMA.UPool.MyPool.AddObject("Explosive Dash", UManager.Utility.LoadBundleGameObject("M_BakugoCharge"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_mha.png"), 22303194, true);

            // Gojo's Abilities
            SLMA.UPool.MyPool.AddObject("Hollow Purple", UManager.Utility.LoadBundleGameObject("Move_HollowPurple"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303195, true);
            SLMA.UPool.MyPool.AddObject("Adaption", UManager.Utility.LoadBundleGameObject("Move_wheels"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303196, true);

            // Sukuna's Abilies
            SLMA.UPool.MyPool.AddObject("Dismantle", UManager.Utility.LoadBundleGameObject("Move_Dismantle"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303197, true);
            SLMA.UPool.MyPool.AddObject("Boogie Woogie", UManager.Utility.LoadBundleGameObject("Move_Clap"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303198, true);

            // Todo's Abilities
            SLMA.UPool.MyPool.AddObject("Todo Kick", (GameObject)SLMALoader.SDic["moves"]["Jester_Kick"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303199, true);
            
            // Goku's Abilities
            SLMA.UPool.MyPool.AddObject("Super Sayian", UManager.Utility.LoadBundleGameObject("Move_Powerup"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303201, true);
            // SetMovesItems rebuilds this stock ice-arena move into Flight by replacing its
            // DodgeMove settings, condition and particles.
            SLMA.UPool.MyPool.AddObject("Flight", (GameObject)SLMALoader.SDic["moves"]["Move_Jarl_IceArena"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303202, true);
            SLMA.UPool.MyPool.AddObject("Ki Blast", UManager.Utility.LoadBundleGameObject("Move_Kiblast"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303203, true);
            SLMA.UPool.MyPool.AddObject("Ki Punch", UManager.Utility.LoadBundleGameObject("M_GokuPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303204, true);

            // Broly's Abilities            
            SLMA.UPool.MyPool.AddObject("Legendary Super Sayian", UManager.Utility.LoadBundleGameObject("Move_Legend"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303205, true);
            SLMA.UPool.MyPool.AddObject("Eraser Cannon", UManager.Utility.LoadBundleGameObject("Move_EraserCannon"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303206, true);
            SLMA.UPool.MyPool.AddObject("Ki Punch (Broly)", UManager.Utility.LoadBundleGameObject("M_BrolyPunch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303207, true);

            // Cooler's Abilities
            SLMA.UPool.MyPool.AddObject("Hellzone Grenade", UManager.Utility.LoadBundleGameObject("Move_Hellzone"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303208, true);

            // Kano's Abilities
            SLMA.UPool.MyPool.AddObject("MAX OUTPUT RED", UManager.Utility.LoadBundleGameObject("Move_MAXRED"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303209, true);

            // Nanami's Abilities
            SLMA.UPool.MyPool.AddObject("Rabbit Escape", UManager.Utility.LoadBundleGameObject("M_RabbitEscape"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303210, true);
            SLMA.UPool.MyPool.AddObject("Max Elephant", UManager.Utility.LoadBundleGameObject("Move_MaxElephant"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303211, true);
            SLMA.UPool.MyPool.AddObject("Overtime", UManager.Utility.LoadBundleGameObject("M_Overtime"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303212, true);

            // Nobara's Abilities            
            SLMA.UPool.MyPool.AddObject("Fire Barrage", UManager.Utility.LoadBundleGameObject("Move_Emberinsects"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303213, true);

            // Jogo's Abilities
            SLMA.UPool.MyPool.AddObject("Jogo Head", UManager.Utility.LoadBundleGameObject("Move_Volcano"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303214, true);

            // Kefla's Abilities            
            SLMA.UPool.MyPool.AddObject("Legendary Super Sayian (Kefla)", UManager.Utility.LoadBundleGameObject("Move_KeflaHair"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303215, true);
            SLMA.UPool.MyPool.AddObject("Legendary Ki Charge", UManager.Utility.LoadBundleGameObject("Move_KeflaCharge"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 22303216, true);

            // Kon's Abilities
            SLMA.UPool.MyPool.AddObject("Ground Pitch", UManager.Utility.LoadBundleGameObject("Move_GroundPitch"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303217, true);
            SLMA.UPool.MyPool.AddObject("Dismantle Block", UManager.Utility.LoadBundleGameObject("BlockSukuna"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303218, true);

            // Yuji's Abilities
            SLMA.UPool.MyPool.AddObject("Yuji Parry", UManager.Utility.LoadBundleGameObject("Move_YujiParry"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 22303219, true);

            // Projectile entries start here. Only "ROCK TEST", "Red" and "Nail" have blocks in
            // SetProjectile.
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";
            UManager.comment = "Projectiles";
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Example Stuff
            SLMA.UPool.MyPool.AddObject("ROCK TEST", (GameObject)SLMALoader.SDic["projectiles"]["B_Boulder"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 72101010, true);

            // Gojo Abilities
            SLMA.UPool.MyPool.AddObject("Red", UManager.Utility.LoadBundleGameObject("P_GojoRed"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 72101011, true);
            // Reuses the same numeric-ID pattern as the other projectiles, with one value per
            // entry passed as the sixth argument to AddObject.
            SLMA.UPool.MyPool.AddObject("Sand", UManager.Utility.LoadBundleGameObject("P_Sand"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 72101012, true);

            // Gojo Abilities
            SLMA.UPool.MyPool.AddObject("Blue", UManager.Utility.LoadBundleGameObject("P_GojoPurp"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 72101013, true);

            // Toji Abilities
            SLMA.UPool.MyPool.AddObject("Nail", UManager.Utility.LoadBundleGameObject("P_Nail"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 72101014, true);

            // Cooler Abilities
            SLMA.UPool.MyPool.AddObject("Hellzone Shot", UManager.Utility.LoadBundleGameObject("P_SmallHellzoneShot"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 72101015, true);

            // Mahito Abilities
            SLMA.UPool.MyPool.AddObject("Tounge WIP", UManager.Utility.LoadBundleGameObject("P_ToadTounge"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 72101016, true);

            // Issac Abilities
            SLMA.UPool.MyPool.AddObject("Acid", UManager.Utility.LoadBundleGameObject("P_Acid"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_mha.png"), 72101017, true);


            // Clothing entries start here, and each one passes false as the last AddObject
            // argument. Only "Toji's Snake" has a block in SetClothItems.
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";
            UManager.comment = "Clothes";
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";

            //Clothes
            SLMA.UPool.MyPool.AddObject("Toji's Snake", (GameObject)SLMALoader.SDic["clothes"]["Ancient_Quiver_Snake"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 62101011, false);
            SLMA.UPool.MyPool.AddObject("Inventory Curse", UManager.Utility.LoadBundleGameObject("CP_TojiWorm"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 62101049, false);
            SLMA.UPool.MyPool.AddObject("Sand Gourd", UManager.Utility.LoadBundleGameObject("CP_Sand_Gourd"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 62101012, false);
            SLMA.UPool.MyPool.AddObject("Mahoraga Parts", UManager.Utility.LoadBundleGameObject("CP_MahoragaHead"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 62101013, false);
            SLMA.UPool.MyPool.AddObject("Jogo Eye", UManager.Utility.LoadBundleGameObject("CP_JogoEye"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 62101014, false);

            // The effect entries below are the objects SetEffects looks up by name, so they must
            // exist before SetEffects runs for it to attach anything.
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";
            UManager.comment = "Effects";
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";

            // Three of the effect entries start from a new, empty GameObject with no components,
            // and SetEffects adds their only behaviour later. This one passes 0 as its numeric
            // argument.
            SLMA.UPool.MyPool.AddObject("Eff_Mind", new GameObject(), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_naruto.png"), 0, false);
            SLMA.UPool.MyPool.AddObject("Eff_TFig", new GameObject(), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 3542323, false);
            SLMA.UPool.MyPool.AddObject("Eff_Toji", new GameObject(), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 3542324, false);
            // Unlike the three empty effect entries, this one comes from a bundle prefab.
            // SetEffects expects it to have an AddObjectEffect somewhere in its hierarchy.
            SLMA.UPool.MyPool.AddObject("Eff_SEOP", UManager.Utility.LoadBundleGameObject("E_Perfection"), true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 3542325, false);

            // Base entries start here. SetBase compares unit names against the names of these
            // entries.
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";
            UManager.comment = "Base";
            UManager.comment = "----------------------------------------------------------------------------------------------------------------------------";

            //Bases
            SLMA.UPool.MyPool.AddObject("Mahito_Base", (GameObject)SLMALoader.SDic["bases"]["Humanoid"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 85101001, false);
            // All six base entries start from the stock "Humanoid" base, so SetBase uses the entry
            // name to decide which materials and handler changes a unit gets.
            SLMA.UPool.MyPool.AddObject("Mahito2_Base_Transform", (GameObject)SLMALoader.SDic["bases"]["Humanoid"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 85101002, false);
            SLMA.UPool.MyPool.AddObject("Mahoraga", (GameObject)SLMALoader.SDic["bases"]["Humanoid"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 85101003, false);
            SLMA.UPool.MyPool.AddObject("Piccolo_Base", (GameObject)SLMALoader.SDic["bases"]["Humanoid"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_dbz.png"), 85101004, false);
            SLMA.UPool.MyPool.AddObject("Jogo_Base", (GameObject)SLMALoader.SDic["bases"]["Humanoid"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_jjk.png"), 85101005, false);
            // This is the last pool entry created. Its base has only a material swap in SetBase.
            SLMA.UPool.MyPool.AddObject("Mina_Base", (GameObject)SLMALoader.SDic["bases"]["Humanoid"], true, HideFlags.DontSave, UManager.CustomSprite.Image2Sprite("icon_mha.png"), 85101006, false);
        }
    }
    #endregion

}
