using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.vo;

/// <summary>
/// A lone model shown in a view (a wing, a mount, a deed sprite): a display with no role
/// behind it, made from a model url and its texture url.
/// </summary>
public class UnitDisplay : BaseDisplay
{
    /// <summary>
    /// Loads the model of modelUrl (textured from mappingUrl when given) outside the scene.
    /// </summary>
    public void Create(string modelUrl, string mappingUrl, OnFinish callback = null, bool fast = false)
    {
        DisplayVo vo = new DisplayVo();
        vo.ClothUrl = string.IsNullOrEmpty(modelUrl) ? null : modelUrl;
        vo.Mapping = mappingUrl;
        Create(vo, callback, fast, false);
    }
}
