/*
 * Names three global shader vector properties, and ResetHomeShaderProperties zeroes all of them
 * through Shader.SetGlobalVector so every shader reading them sees zero vectors.
 */
using UnityEngine;

public class ShaderDef
{
    public const string HOME_PROPERTIES_LIGHT_0 = "_LightPostion0";
    public const string HOME_PROPERTIES_LIGHT_1 = "_LightPostion1";
    public const string HOME_PROPERTIES_DIRLIGHT = "_DirLight";

    public ShaderDef()
    {
    }

    public static void ResetHomeShaderProperties()
    {
        Shader.SetGlobalVector(HOME_PROPERTIES_LIGHT_0, Vector4.zero);
        Shader.SetGlobalVector(HOME_PROPERTIES_LIGHT_1, Vector4.zero);
        Shader.SetGlobalVector(HOME_PROPERTIES_DIRLIGHT, Vector3.zero);
    }
}
