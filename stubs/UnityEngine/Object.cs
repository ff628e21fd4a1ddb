// Plain stand-in for the Unity engine: the base of every engine object, with Unity's null rule
// (a destroyed object equals null and is false).
namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private readonly int id = ++lastId;
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => id;

        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        /// <summary>
        /// Unlike Unity, a destroyed object does not Equals null.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        /// <summary>
        /// Unlike Unity, the rotation argument is ignored.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Host.instantiate(original, position);

        public static void Destroy(Object obj, float t = 0f) {
            // Only GameObjects are destroyed, unlike Unity, which also destroys components.
            if (obj is GameObject gameObject) {
                Host.destroyLater(gameObject, t);
            }
        }

        public static T FindObjectOfType<T>() where T : Component {
            foreach (GameObject gameObject in Host.scene) {
                T found = gameObject.activeInHierarchy ? gameObject.GetComponent<T>() : null;
                if (!(found is null)) {
                    return found;
                }
            }
            return null;
        }
    }
}
