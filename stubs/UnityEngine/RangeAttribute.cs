// Plain stand-in for the Unity engine: an editor hint, kept for the scripts' sake.
namespace UnityEngine
{
    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) {
        }
    }
}
