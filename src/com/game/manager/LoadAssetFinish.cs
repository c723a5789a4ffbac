using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// AssetManager.LoadAsset's callback: the loaded asset, or null when it could not be loaded.
    /// </summary>
    public delegate void LoadAssetFinish<T>(T asset) where T : Object;

    /// <summary>
    /// BatchLoader.Load's callback, once every url has answered.
    /// </summary>
    public delegate void BatchLoadCallback();

    /// <summary>
    /// BatchLoader.LoadUnit's callback: the merged model, the texture applied to it (or null) and
    /// whether the texture still has to be loaded separately.
    /// </summary>
    public delegate void CallModelObject(GameObject go, Texture texture, bool repTexture);
}
