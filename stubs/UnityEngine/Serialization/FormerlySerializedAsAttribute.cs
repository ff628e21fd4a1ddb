// Plain stand-in for the Unity engine: an editor hint, kept for the scripts' sake.
namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) {
        }
    }
}
