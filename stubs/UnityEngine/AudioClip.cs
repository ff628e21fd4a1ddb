// Plain stand-in for the Unity engine: a sound, placeholder art with only a name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
