// Plain stand-in for the Unity engine: draws nothing; it holds its material.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Material material;
    }
}
