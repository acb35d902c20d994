// A stand-in for the Unity engine: the transform hierarchy. Position adds up down the hierarchy;
// rotation and scale are kept but do not move children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get { return m_parent; } }

        public Transform root { get { return ReferenceEquals(m_parent, null) ? this : m_parent.root; } }

        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? localPosition : m_parent.position + localPosition; }
            set { localPosition = ReferenceEquals(m_parent, null) ? value : value - m_parent.position; }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (!ReferenceEquals(m_parent, null)) m_parent.children.Remove(this);
            m_parent = parent;
            if (!ReferenceEquals(parent, null)) parent.children.Add(this);
            if (worldPositionStays) position = world;
            gameObject.RefreshTree();
        }

        public Transform GetChild(int index) { return children[index]; }

        // A direct child, active or not.
        public Transform Find(string name)
        {
            foreach (Transform child in children)
            {
                // The name is matched as it is, unlike Unity, where Find also follows a '/' path
                // down the children.
                if (child.name == name) return child;
            }
            return null;
        }

        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            localRotation = old.localRotation;
            localEulerAngles = old.localEulerAngles;
            m_parent = old.m_parent;
            if (!ReferenceEquals(m_parent, null)) m_parent.children[m_parent.children.IndexOf(old)] = this;
            foreach (Transform child in old.children)
            {
                child.m_parent = this;
                children.Add(child);
            }
            old.destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
