using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Engine settings the layer looks up by name.
    /// </summary>
    public class UEMacroConf
    {
        /// <summary>
        /// The shader asset of that name, else the engine's shader named by its last part.
        /// </summary>
        public static Shader GetShader(string name)
        {
            Shader shader = BelraVexRoot.ResMgrImp == null ? null : BelraVexRoot.ResMgrImp.GetAsset(name) as Shader;
            if (shader != null)
            {
                return shader;
            }
            return Shader.Find(BelraVexFileUtil.GetFileNameWithoutExtentByPathName(name));
        }
    }
}
