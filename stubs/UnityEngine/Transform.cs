// Stand-in for the Unity engine's Transform: parent and children, and local and world position,
// rotation and scale that agree with each other through the parents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            // Only world position and rotation are restored when worldPositionStays is true; Unity
            // also recomputes the local scale so the world scale stays the same.
            if (!worldPositionStays) return;
            position = p;
            rotation = r;
        }

        /// <summary>The child at the path of names separated by '/', or null.</summary>
        public Transform Find(string path) =>
            path.Split('/').Aggregate(this, (t, step) => t?.children.FirstOrDefault(c => c.name == step));
        public Transform FindChild(string path) => Find(path);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            return Vector3.Scale(Vector3.Inverse(localScale), Quaternion.Inverse(localRotation) * (inParent - localPosition));
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
    }
}
