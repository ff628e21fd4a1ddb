// Plain stand-in for the Unity engine: draws nothing; it can be switched off.
namespace UnityEngine
{
    public class TrailRenderer : Component
    {
        public bool enabled = true;
    }
}
