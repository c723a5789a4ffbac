/*
 * Keeps shader names as constants and returns the rim shader, or its alpha-test variant when
 * asked, by looking the name up with Shader.Find.
 */
using com.game.basescript;
using UnityEngine;
using XLua;

[Hotfix(flag = HotfixFlag.Stateless)]
public class ShaderModel : Singleton<ShaderModel>
{
    public const string rimShaderName = "XLM/Rim";
    public const string rimAlphaTestShaderName = "XLM/RimAlphaTest";
    public const string doubleFaceShaderName = "DZ/DoubleFace";
    public const string doubleFaceAlphaTestShaderName = "DZ/DoubleFaceAAlphaTest";

    public Shader GetRimShader(bool isAlphaTest = false)
    {
        return Shader.Find(isAlphaTest ? rimAlphaTestShaderName : rimShaderName);
    }
}
