// Plain stand-in for the Unity engine: the transform hierarchy, in world space over local values. No scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> hijos = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// The setter is internal here, while Unity's parent property has a public setter, so code
        /// outside the stub has to use SetParent.
        /// </summary>
        public Transform parent { get; internal set; }
        public int childCount => hijos.Count;
        public Transform GetChild(int index) => hijos[index];

        // Como en Unity, conserva la posición y el giro en el mundo.
        public void SetParent(Transform p)
        {
            Vector3 posicion = position;
            Quaternion giro = rotation;
            parent?.hijos.Remove(this);
            parent = p;
            p?.hijos.Add(this);
            position = posicion;
            rotation = giro;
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

        public Vector3 up => rotation * Vector3.up;

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public Vector3 TransformPoint(Vector3 position) => this.position + rotation * position;
        public Vector3 InverseTransformPoint(Vector3 position) => Quaternion.Inverse(rotation) * (position - this.position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }
}
