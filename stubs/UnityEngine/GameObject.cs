// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour: components,
// child look-ups (inactive objects included), AddComponent (which wakes the component), activity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes. Unlike Unity, no OnEnable, OnDisable or deferred Awake is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            // Awake is sent even when the object is inactive, whereas Unity waits until the object
            // becomes active.
            Engine.Send(component, "Awake");
            return component;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.SelfAndDescendants())
                    yield return g;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public Component GetComponentInChildren(Type type) =>
            SelfAndDescendants().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        /// <summary>
        /// Inactive objects are searched too, unlike Unity's parameterless form, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => SelfAndDescendants().SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.TryGetComponent(out T found)) return found;
            return default;
        }

        public void SendMessage(string method, object value) =>
            components.ToList().ForEach(c => Engine.Send(c, method, value));

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var primitive = new GameObject(type.ToString());
            primitive.AddComponent<MeshFilter>().sharedMesh = Mesh.Primitive(type);
            primitive.AddComponent<MeshRenderer>();
            // Every shape but the cube gets a bare Collider. Unity instead adds a SphereCollider
            // for spheres, a CapsuleCollider for capsules and cylinders, and a MeshCollider for
            // planes and quads.
            primitive.AddComponent(type == PrimitiveType.Cube ? typeof(BoxCollider) : typeof(Collider));
            return primitive;
        }

        internal override void DestroyNow()
        {
            foreach (GameObject g in SelfAndDescendants().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Engine.scene.Remove(g);
            }
            transform.SetParent(null, false);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        protected override string GetName() => owner.name;
        protected override void SetName(string value) => owner.name = value;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string method, object value) => owner.SendMessage(method, value);

        internal override void DestroyNow()
        {
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }
}
