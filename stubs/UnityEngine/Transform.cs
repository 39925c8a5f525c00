// Stand-in for the engine's Transform: a hierarchy of translate-rotate-scale nodes with local and
// world values, self-space Translate and Rotate, and child look-ups.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a tree of translate-rotate-scale nodes. World position and rotation are computed on
    /// each read by walking up the parents, and are set by converting through the parent's inverse.
    /// Scale combines per axis without regard to rotation. Reparenting keeps the world values and
    /// reports a change of activation to Engine.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        Transform parentNode;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform root { get { return parentNode == null ? this : parentNode.root; } }

        public Vector3 position
        {
            get { return parentNode == null ? localPosition : parentNode.TransformPoint(localPosition); }
            set { localPosition = parentNode == null ? value : parentNode.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentNode == null ? localRotation : parentNode.rotation * localRotation; }
            set { localRotation = parentNode == null ? value : Quaternion.Inverse(parentNode.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentNode == null ? localScale : Vector3.Scale(parentNode.lossyScale, localScale); }
        }

        // Reparenting keeps the world position, rotation and scale, as the engine does.
        public Transform parent
        {
            get { return parentNode; }
            set
            {
                if (parentNode == value) return;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                bool wasAsset = gameObject.isAsset;
                if (parentNode != null) parentNode.children.Remove(this);
                parentNode = value;
                if (value != null) value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                if (wasActive != gameObject.activeInHierarchy || wasAsset != gameObject.isAsset)
                    Engine.ActivationChanged(gameObject, gameObject.activeInHierarchy && !gameObject.isAsset);
            }
        }

        // Hangs the node under a parent as it is, keeping its local values (for copies).
        internal void AttachTo(Transform node)
        {
            parentNode = node;
            node.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentNode == null ? local : parentNode.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentNode == null ? point : parentNode.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
        }

        static float Divide(float value, float by) { return by == 0 ? 0 : value / by; }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        // Finds a child by name, or a descendant by a path such as "A/B"; inactive ones too.
        public Transform FindChild(string name)
        {
            Transform node = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in node.children)
                    if (child.gameObject.name == part && !child.destroyed) { next = child; break; }
                if (next == null) return null;
                node = next;
            }
            return node;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
