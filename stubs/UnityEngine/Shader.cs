// Stand-in for the Unity engine's Shader: a named shader and the global values set for all shaders.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, Vector4> sGlobalVectors = new Dictionary<string, Vector4>();

        private Shader(string name)
        {
            this.name = name;
        }

        // There is no shader code, so every name is found.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Shader shader;
            if (!sShaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader(name);
                sShaders[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalVector(string name, Vector4 vec)
        {
            sGlobalVectors[name] = vec;
        }
    }
}
