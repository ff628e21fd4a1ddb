// Plain stand-in for the Unity engine: an editor hint, kept for the scripts' sake.
namespace UnityEngine
{
    public class TooltipAttribute : System.Attribute
    {
        public TooltipAttribute(string tooltip) {
        }
    }
}
