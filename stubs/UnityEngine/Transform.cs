// Plain stand-in for Unity's Transform and RectTransform: the hierarchy, local and world placement.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [NonSerialized] private Transform m_Parent;
        [NonSerialized] private Vector3 m_LocalPosition = Vector3.zero;
        [NonSerialized] private Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] private Vector3 m_LocalScale = Vector3.one;

        internal void CopyFrom(Transform other, bool adopt)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
            if (!adopt)
                return;
            foreach (var c in other.children.ToArray())
                c.m_Parent = this;
            children.AddRange(other.children);
            if (other.m_Parent != null)
            {
                other.m_Parent.children[other.m_Parent.children.IndexOf(other)] = this;
                m_Parent = other.m_Parent;
            }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent)
                return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Transform old = m_Parent;
            if (old != null)
                old.children.Remove(this);
            m_Parent = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.gameObject.isAsset)
                    foreach (var g in Engine.Tree(gameObject))
                        g.isAsset = true;
            }
            // Only world position and rotation are kept in this stub; Unity also changes the local
            // scale so the world scale stays the same.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (old != null)
                old.ChildrenChanged();
            if (p != null)
                p.ChildrenChanged();
        }

        internal void ChildrenChanged()
        {
            if (!gameObject.activeInHierarchy || !Engine.CanMessage(gameObject))
                return;
            foreach (var mb in gameObject.GetComponents<MonoBehaviour>())
                if (mb.awoken)
                    Engine.Send(mb, "OnTransformChildrenChanged");
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public int GetSiblingIndex()
        {
            // A root transform always gives 0 in this stub; Unity gives its index among the
            // scene's root objects.
            return m_Parent == null ? 0 : m_Parent.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place in this stub, whereas Unity moves it among the
            // scene's root objects.
            if (m_Parent == null)
                return;
            var list = m_Parent.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in current.children)
                    if (c.gameObject.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(Divide(v.x, m_LocalScale.x), Divide(v.y, m_LocalScale.y), Divide(v.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 d)
        {
            return rotation * d;
        }

        public Vector3 InverseTransformDirection(Vector3 d)
        {
            return Quaternion.Inverse(rotation) * d;
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                m_LocalRotation = m_LocalRotation * q;
            else
                rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] private Vector2 m_AnchoredPosition;

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }
    }
}
