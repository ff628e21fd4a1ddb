// Plain stand-in for the Unity engine: a blit only records the material, for Host.Show.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) {
            Host.blitted = mat;
        }
    }
}
