// Plain stand-in for the Unity engine: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Its object has become active in the scene (or the scene has loaded).
        /// </summary>
        internal virtual void activated() {
            awoken = true;
        }

        internal virtual void deactivated() {
        }
    }
}
