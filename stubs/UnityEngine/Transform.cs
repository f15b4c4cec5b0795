// Stand-in for Unity's Transform and RectTransform (no Unity here): the hierarchy (parent, children, Find by path,
// SetParent with or without keeping the world placement) and local/world position, rotation and scale. A
// RectTransform's anchoredPosition is its local x and y (anchors at the parent's centre); sizeDelta is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these members exist here; Unity's Transform also has localEulerAngles, forward,
    /// Translate, Rotate and more.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTf;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Read-only here; Unity's Transform.parent can also be set, and a one-argument SetParent
        /// exists there too.
        /// </summary>
        public Transform parent
        {
            get { return parentTf; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform at = this;
            foreach (string part in path.Split('/'))
            {
                at = at.children.Find(c => c.go.name == part);
                if (at == null)
                {
                    return null;
                }
            }
            return at;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.parentTf)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its children.");
                    return;
                }
            }
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            Vector3 scale = lossyScale;
            bool was = go.activeInHierarchy;
            if (parentTf != null)
            {
                parentTf.children.Remove(this);
            }
            parentTf = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
                Vector3 p = parent != null ? parent.lossyScale : Vector3.one;
                localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
            }
            Engine.ActiveChanged(go, was);
        }

        public Vector3 position
        {
            get
            {
                return parentTf == null ? localPosition : parentTf.position + parentTf.rotation * Vector3.Scale(parentTf.lossyScale, localPosition);
            }
            set
            {
                if (parentTf == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parentTf.rotation) * (value - parentTf.position);
                Vector3 s = parentTf.lossyScale;
                localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentTf == null ? localRotation : parentTf.rotation * localRotation; }
            set { localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale); }
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        // AddComponent<RectTransform>() on an object that has a plain Transform replaces it, as Unity's does.
        internal void BecomeRect()
        {
            RectTransform rect = new RectTransform();
            rect.CopyFrom(this);
            rect.go = go;
            rect.parentTf = parentTf;
            rect.children = children;
            if (parentTf != null)
            {
                parentTf.children[parentTf.children.IndexOf(this)] = rect;
            }
            foreach (Transform child in children)
            {
                child.parentTf = rect;
            }
            go.components[0] = rect;
            go.tf = rect;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            RectTransform rect = other as RectTransform;
            if (rect != null)
            {
                sizeDelta = rect.sizeDelta;
            }
        }
    }
}
