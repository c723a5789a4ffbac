using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Describes one effect to create: its url, where it goes (BasePosition + Offset, or on
    /// Target) and what to call when it is created and when it has played.
    /// </summary>
    public class Effect
    {
        public delegate void EffectCreateCallback(GameObject effectObj);

        public delegate void EffectPlayedCallback();

        public string URL;
        public Vector3 BasePosition;
        public Vector3 Offset;

        /// <summary>
        /// Keep the loaded asset cached for the next effect of this url.
        /// </summary>
        public bool NeedCache;

        /// <summary>
        /// The object the effect is put on (null: the effect stands at its position).
        /// </summary>
        public GameObject Target;

        public uint Id;
        public Vector3 EulerAngles;

        /// <summary>
        /// A bullet flies forward at Speed (units a second) while it lasts.
        /// </summary>
        public bool IsBullet;
        public float Speed;

        /// <summary>
        /// Seconds the effect plays (0: the default play time).
        /// </summary>
        public float LastTime;

        /// <summary>
        /// Seconds before the effect starts playing.
        /// </summary>
        public float DelayTime;

        public EffectCreateCallback CreatedCallback;
        public EffectPlayedCallback PlayedCallback;
    }
}
