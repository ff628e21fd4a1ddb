// Plain stand-in for the Unity engine: the length of the running frame, set by Host.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
