using com.game.manager;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// Loads a texture by path ("UI/Mall/texture/xxx") into the UITexture of its object. Only the
    /// latest Load is applied when several are in flight.
    /// </summary>
    public class UITextureLoader : MonoBehaviour
    {
        public delegate void LoadFinish();

        private string path;

        /// <summary>
        /// callback runs once the texture is on (on a later frame).
        /// </summary>
        public void Load(string texPath, LoadFinish callback = null)
        {
            path = texPath;
            AssetManager.Instance.LoadAsset<Texture>(texPath + ".assetbundle", (Texture tex) =>
            {
                if (this == null || path != texPath)
                {
                    return;
                }
                UITexture texture = GetComponent<UITexture>();
                if (texture != null)
                {
                    texture.mainTexture = tex;
                }
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}
