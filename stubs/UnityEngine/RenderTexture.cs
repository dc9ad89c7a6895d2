// Stand-in for the Unity engine's RenderTexture: a target that cameras render into, which here stays blank.
namespace UnityEngine
{
    /// <summary>
    /// Only records its settings; Release does nothing here, while Unity frees the texture's
    /// hardware resources.
    /// </summary>
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }

        public RenderTextureFormat format { get; set; }

        public bool useMipMap { get; set; }

        public void DiscardContents()
        {
        }

        public void Release()
        {
        }
    }
}
