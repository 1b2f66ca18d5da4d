// Stand-in for the Unity engine's renderers, meshes, particles, materials, textures, sprites, image
// loading, plain asset types and physics components, holding the values the mod sets and reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    public class ScriptableObject : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        internal Renderer instanceOf;
        internal Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Mesh : Object
    {
        static readonly Dictionary<PrimitiveType, Mesh> primitives = new Dictionary<PrimitiveType, Mesh>();
        internal static Mesh Primitive(PrimitiveType type) =>
            primitives.TryGetValue(type, out Mesh mesh) ? mesh : primitives[type] = new Mesh { name = type.ToString() };
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool ownMesh;
        /// <summary>The filter's own copy of its mesh, made the first time it is asked for.</summary>
        public Mesh mesh
        {
            get
            {
                if (sharedMesh && !ownMesh) sharedMesh = Instantiate(sharedMesh);
                ownMesh = true;
                return sharedMesh;
            }
            set { sharedMesh = value; ownMesh = true; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial
        {
            get => sharedMaterials.FirstOrDefault();
            set
            {
                if (sharedMaterials.Length == 0) sharedMaterials = new Material[1];
                sharedMaterials[0] = value;
            }
        }

        public Material material { get => materials.FirstOrDefault(); set => sharedMaterial = value; }

        /// <summary>The renderer's own copies of its materials, made on first read, as Unity does.</summary>
        public Material[] materials
        {
            get
            {
                // The copies keep the source's name, whereas Unity gives an instanced material its
                // source's name with " (Instance)" added.
                for (int i = 0; i < sharedMaterials.Length; i++)
                    if (sharedMaterials[i] && sharedMaterials[i].instanceOf != this)
                        sharedMaterials[i] = new Material(sharedMaterials[i]) { instanceOf = this };
                return (Material[])sharedMaterials.Clone();
            }
            set => sharedMaterials = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale = 2f;
        public bool useLightProbes = true;
        public float maxParticleSize = 0.5f;
    }

    public class ParticleSystem : Component
    {
        public bool useAutoRandomSeed = true;
        public ParticleSystemSimulationSpace simulationSpace;
        public Color startColor = Color.white;
        public float playbackSpeed = 1f;
        public float startSize = 1f;
        public int maxParticles = 1000;
        public bool loop = true;
        public float emissionRate = 10f;
        public bool enableEmission = true;
        public float startLifetime = 5f;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public FilterMode filterMode = FilterMode.Bilinear;
        /// <summary>
        /// Only the size is stored and there are no pixels, unlike Unity's texture.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public static class ImageConversion
    {
        static readonly byte[] pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        /// <summary>Reads a PNG's size from its header into the texture; false for anything else.</summary>
        public static bool LoadImage(Texture2D texture, byte[] data)
        {
            // Unity decodes PNG and JPG data into pixels and resizes the texture. This accepts
            // only PNG and takes just the width and height, each read as four big-endian bytes at
            // offsets 16 and 20.
            if (data.Length < 24 || !data.Take(8).SequenceEqual(pngSignature)) return false;
            texture.width = BigEndian(data, 16);
            texture.height = BigEndian(data, 20);
            return true;
        }

        static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing moves the body by its velocity here, unlike Unity's physics step.
        /// </summary>
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }
}
