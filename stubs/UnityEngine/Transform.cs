// Stand-in for the Unity engine (UnityEngine): Transform, a parent/child position-rotation-scale hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale and derives world values by recursing up _parent,
    /// each level applying scale, then rotation, then translation; setting parent keeps the world
    /// pose and then calls Engine.RefreshActivation.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3 _localPosition = Vector3.zero, _localScale = Vector3.one;
        Quaternion _localRotation = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return (object)_parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return (object)_parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Multiplies local scales component by component up the chain and ignores rotation,
        /// whereas Unity's lossyScale approximates the world scale with rotated parents taken into
        /// account.
        /// </summary>
        public Vector3 lossyScale { get { return (object)_parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
            return (object)_parent == null ? inParent : _parent.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 inParent = (object)_parent == null ? position : _parent.InverseTransformPoint(position);
            Vector3 unrotated = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(Divide(unrotated.x, _localScale.x), Divide(unrotated.y, _localScale.y), Divide(unrotated.z, _localScale.z));
        }
        static float Divide(float value, float scale) { return scale == 0f ? 0f : value / scale; }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        // Unity 4: setting parent keeps the world position, rotation and scale
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (value == _parent) return;
                Vector3 worldPosition = position, worldScale = lossyScale;
                Quaternion worldRotation = rotation;
                Detach();
                _parent = value;
                if (value != null) value._children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                Engine.RefreshActivation(gameObject);
            }
        }
        internal void AttachLocal(Transform newParent)
        {
            _parent = newParent;
            if (newParent != null) newParent._children.Add(this);
        }
        internal void Detach() { if ((object)_parent != null) _parent._children.RemoveAll(t => ReferenceEquals(t, this)); _parent = null; }

        public Transform root { get { return (object)_parent == null ? this : _parent.root; } }
        public int childCount { get { return _children.Count; } }
        public int GetChildCount() { return _children.Count; }
        public Transform GetChild(int index) { return _children[index]; }

        public IEnumerator GetEnumerator() { return new List<Transform>(_children).GetEnumerator(); }
    }
}
