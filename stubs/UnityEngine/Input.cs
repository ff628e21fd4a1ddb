// Plain stand-in for the Unity engine: the pointer and keyboard, as Host sets them for a frame.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool held;
        internal static bool down;
        internal static bool up;
        internal static bool escape;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }
}
