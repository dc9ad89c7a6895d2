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
            UEResourceMan resmgr = BelraVexRoot.ResMgrImp;
            Shader shader = resmgr != null && resmgr.HasAsset(name) ? resmgr.GetAsset(name) as Shader : null;
            if (shader != null)
            {
                return shader;
            }
            return Shader.Find(BelraVexFileUtil.GetFileNameWithoutExtentByPathName(name));
        }
    }
}
