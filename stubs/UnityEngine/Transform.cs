// Stand-in for the Unity engine's Transform: a tree of local positions, euler angles and scales, with world values derived from it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 m_localPosition = Vector3.zero;
        Vector3 m_localEulerAngles = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;
        Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 localEulerAngles
        {
            // Returns the angles as they were set, so (0, -90, 0) stays -90, while Unity gives
            // them back normalised to 0–360, here 270.
            get { return m_localEulerAngles; }
            set
            {
                m_localEulerAngles = value;
                m_localRotation = Quaternion.Euler(value);
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set
            {
                m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
                m_localEulerAngles = m_localRotation.eulerAngles;
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 _point)
        {
            return position + rotation * Vector3.Scale(lossyScale, _point);
        }

        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (_point - position);
            Vector3 s = lossyScale;
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }

        public void LookAt(Transform _target)
        {
            rotation = Quaternion.LookRotation(_target.position - position);
        }

        // The local values are kept, as the project's scripts reset them right after.
        public Transform parent
        {
            get { return m_parent; }
            // Unity's parent setter keeps the world position, rotation and scale and changes the
            // local values to match.
            set
            {
                if (m_parent != null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null)
                    value.m_children.Add(this);
            }
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int _index)
        {
            return m_children[_index];
        }

        public Transform Find(string _path)
        {
            Transform t = this;
            foreach (string part in _path.Split('/'))
            {
                t = t.m_children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }
    }
}
