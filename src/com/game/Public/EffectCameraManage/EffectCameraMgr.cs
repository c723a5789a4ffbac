using com.game.module.test;
using UnityEngine;

namespace Com.Game.Public.EffectCameraManage
{
    /// <summary>
    /// 特效相机: where screen effects (story movies) are placed. The effect camera goes with the
    /// main camera, so its position is the main camera's.
    /// </summary>
    public class EffectCameraMgr : Singleton<EffectCameraMgr>
    {
        public Vector3 CameraPosition
        {
            get { return Camera.main != null ? Camera.main.transform.position : Vector3.zero; }
        }
    }
}
