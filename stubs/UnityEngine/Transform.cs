// Stand-in for Unity's Transform and RectTransform: a 2D hierarchy (position, z rotation, scale).
// Every object gets a RectTransform, whose anchoredPosition is plainly its local x,y.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform hit = null;
                foreach (var c in t.children) if (c.gameObject.name == part) { hit = c; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            var before = Engine.LiveBehaviours(gameObject);
            if (parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this); else if (!gameObject.asset) Engine.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ActivationChanged(gameObject, before);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), v.z);
        }

        /// <summary>
        /// Only the z part of the turn is applied and x and y are dropped, unlike Unity, which
        /// turns about all three axes.
        /// </summary>
        public void Rotate(Vector3 eulers) => localRotation = Quaternion.Euler(0, 0, localRotation.eulerAngles.z + eulers.z);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            position = point + Quaternion.Euler(axis * angle) * (position - point);
            // Only axis.z times the angle is added to the rotation, so a turn about any other axis
            // moves the position but keeps the facing, unlike Unity.
            rotation = Quaternion.Euler(0, 0, rotation.eulerAngles.z + axis.z * angle);
        }
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
