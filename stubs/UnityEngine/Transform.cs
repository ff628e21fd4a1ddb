// Plain stand-in for the Unity engine: position, rotation about z (the game is 2D) and scale,
// local to the parent; world values go through the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal float localAngle;

        public Transform parent {
            get => parentTransform;
            set {
                Vector3 worldPosition = position;
                float worldAngle = angle;
                Vector3 worldScale = lossyScale;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                localAngle = worldAngle - (value is null ? 0 : value.angle);
                localScale = value is null ? worldScale : divide(worldScale, value.lossyScale);
            }
        }

        internal float angle => localAngle + (parentTransform is null ? 0 : parentTransform.angle);

        internal Vector3 lossyScale => parentTransform is null ? localScale :
            new Vector3(parentTransform.lossyScale.x * localScale.x, parentTransform.lossyScale.y * localScale.y,
                parentTransform.lossyScale.z * localScale.z);

        public Vector3 position {
            get {
                if (parentTransform is null) {
                    return localPosition;
                }
                Vector3 scale = parentTransform.lossyScale;
                Vector3 scaled = new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
                return parentTransform.position + rotate(scaled, parentTransform.angle);
            }
            set {
                localPosition = parentTransform is null ? value :
                    divide(rotate(value - parentTransform.position, -parentTransform.angle), parentTransform.lossyScale);
            }
        }

        public Vector3 right => rotate(new Vector3(1, 0, 0), angle);

        public Vector3 forward => Vector3.forward;

        public void Rotate(Vector3 axis, float degrees) {
            // Only the axis's z part counts, and it scales the angle, unlike Unity, which turns
            // about the whole normalized axis.
            localAngle += degrees * axis.z;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float degrees) {
            // Likewise, only the z part of the axis is used.
            position = point + rotate(position - point, degrees * axis.z);
            localAngle += degrees * axis.z;
        }

        public void DetachChildren() {
            foreach (Transform child in children.ToList()) {
                child.parent = null;
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        private static Vector3 rotate(Vector3 v, float degrees) {
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
            float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }

        private static Vector3 divide(Vector3 v, Vector3 by) => new Vector3(v.x / by.x, v.y / by.y, v.z / by.z);
    }
}
