// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy, sibling order and placement that the game's scripts use.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        // The parent's position plus the local one; scale and rotation do not move the children here.
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        internal void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Wake(gameObject);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            // On a root transform this does nothing, unlike Unity, which reorders it among the
            // scene's root objects.
            if (parentTransform == null)
            {
                return;
            }
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(System.Math.Max(0, System.Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        // The children in sibling order, as they were when the loop began.
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            // Only the size from sizeDelta, with no position; Unity's rect also adds the anchor
            // spread over the parent, so the two agree only where the anchors meet at one point.
            get { return new Rect(sizeDelta.x, sizeDelta.y); }
        }
    }

    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
