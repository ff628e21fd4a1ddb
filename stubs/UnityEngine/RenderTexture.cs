// Plain stand-in for the Unity engine: the frame a camera renders, empty here.
namespace UnityEngine
{
    public class RenderTexture : Object
    {
    }
}
