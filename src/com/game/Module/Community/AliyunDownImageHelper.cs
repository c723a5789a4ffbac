using UnityEngine;

namespace com.game.module.Community
{
    /// <summary>
    /// Loads a post's photo from the picture store (Aliyun OSS) into a feed slot. This build has no
    /// picture store, so nothing is downloaded and the slot keeps the texture it has.
    /// </summary>
    public class AliyunDownImageHelper
    {
        public static void LoadImage(string fileName, UITexture texture)
        {
            Debug.Log("oss: download " + fileName + " skipped (no picture store)");
        }
    }
}
