// Stand-in for the Unity engine's Material: a shader and the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_TextureOffsets = new Dictionary<string, Vector2>(source.m_TextureOffsets);
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
        }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_TextureOffsets[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }
    }
}
