// Stand-in for the Unity engine's SystemInfo.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return true;
        }
    }
}
