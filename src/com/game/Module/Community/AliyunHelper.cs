using System;
using UnityEngine;

namespace com.game.module.Community
{
    /// <summary>
    /// Uploads the photos of a new post to the picture store (Aliyun OSS). This build has no
    /// picture store, so every upload fails: the callback gets null, and the post is dropped with
    /// the upload error (CommunityDynamicsView.OnSendDynamics).
    /// </summary>
    public class AliyunHelper
    {
        public static AliyunHelper Instance = new AliyunHelper();

        /// <summary>
        /// The callback gets the stored object's tag on success and null on failure.
        /// </summary>
        public void AsyncPutObject(string localPath, Action<string> callback)
        {
            Debug.Log("oss: upload " + localPath + " failed (no picture store)");
            callback(null);
        }
    }
}
