using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// Frame-rate meter: fpsnum is the frames counted over the last half second of real time,
    /// per second. QualityMgr lowers the picture quality while it is low.
    /// </summary>
    public class FPS : MonoBehaviour
    {
        public static FPS instance;

        public float fpsnum;

        private const float Interval = 0.5f;
        private int frames;
        private float since;

        private void Awake()
        {
            instance = this;
            since = Time.realtimeSinceStartup;
        }

        private void Update()
        {
            frames++;
            float now = Time.realtimeSinceStartup;
            if (now - since >= Interval)
            {
                fpsnum = frames / (now - since);
                frames = 0;
                since = now;
            }
        }
    }
}
