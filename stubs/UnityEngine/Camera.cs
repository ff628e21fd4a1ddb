// Plain stand-in for the Unity engine: renders nothing; the scripts on its object get OnRenderImage
// each frame.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main {
            get {
                Camera camera = Object.FindObjectOfType<Camera>();
                return camera && camera.enabled ? camera : null;
            }
        }
    }
}
