/*
 * Hides the skinned meshes on this object and uses the first material of its first skinned
 * renderer as a template. Each frame, skinned renderers across the unit get fresh copies of that
 * template. The copies made here are tracked in a set, so those from the previous frame can be
 * destroyed before new ones are assigned.
 */
using System.Collections.Generic;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using UnityEngine;

public class SkinnedChanges : MonoBehaviour
{
    Unit unit;
    Material curMat;
    HashSet<Material> copies = new HashSet<Material>();
    void Start()
    {
        unit = transform.root.gameObject.GetComponentInChildren<Unit>();
        SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer renderer in renderers)
        {
            // Clearing the mesh leaves the renderers and their materials in place, so Update can
            // still read the template material even though nothing of this object is drawn.
            renderer.sharedMesh = null;
        }

    }

    void Update()
    {
        // The template is read again every frame, so a change to it shows on the unit on the next
        // frame.
        curMat = gameObject.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials[0];
        if (curMat)
        {
            SkinnedMeshRenderer[] renderers = unit.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (SkinnedMeshRenderer renderer in renderers)
            {
                // Items, weapons and abilities keep their own materials. Each remaining material
                // slot gets a new copy, so the slot count stays the same, and the copy it held
                // from the last frame is destroyed.
                if (!renderer.gameObject.GetComponentInParent<PropItem>() && !renderer.gameObject.GetComponentInParent<WeaponItem>() && !renderer.gameObject.GetComponentInParent<CharacterItem>() && !renderer.gameObject.GetComponentInParent<SpecialAbility>())
                {
                    List<Material> cMatList = new List<Material>();
                    foreach (Material mat in renderer.sharedMaterials)
                    {
                        // Only materials in the set, which are copies made by this component, are
                        // destroyed. Materials it did not create, such as a renderer's originals
                        // on the first pass, are left alone.
                        if (copies.Remove(mat)) Destroy(mat);
                        cMatList.Add(new Material(curMat));
                    }

                    // These copies are recorded so the next frame can find and destroy them.
                    copies.UnionWith(cMatList);
                    renderer.materials = cMatList.ToArray();
                }
            }
        }

    }
}
