using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Plays one effect object. There is no particle system here: an effect "plays" for its
    /// LastTime (or PlayTime) seconds after its DelayTime, a bullet moving forward meanwhile,
    /// then runs its PlayedCallback and, unless it loops, removes itself.
    /// </summary>
    public class EffectControler : MonoBehaviour
    {
        public const float PlayTime = 1f;

        /// <summary>
        /// What the effect was made from.
        /// </summary>
        public Effect Effect;

        private bool loop;
        private bool canPlay = true;
        private bool played;
        private float elapsed;

        public void SetLoop(bool loop = true)
        {
            this.loop = loop;
        }

        /// <summary>
        /// false holds the effect where it is; true lets it play on.
        /// </summary>
        public void SetCanPlay(bool canPlay)
        {
            this.canPlay = canPlay;
        }

        /// <summary>
        /// A buff effect shows while the picture quality allows it: the local player's below
        /// step 9 (always), anyone else's below step 4.
        /// </summary>
        public void UpdateBuffQuality(bool isMe)
        {
            gameObject.SetActive(isMe ? (int)Assets.Scripts.com.game.manager.QualityMgr.Q < 9 : (int)Assets.Scripts.com.game.manager.QualityMgr.Q < 4);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Plays again from the start, shown unless active is false.
        /// </summary>
        public void Reset(bool active = true)
        {
            elapsed = 0f;
            played = false;
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Removes the effect: destroyed, or only hidden when destroy is false.
        /// </summary>
        public void Clear(bool destroy = true)
        {
            EffectMgr.Instance.Forget(gameObject);
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        void Update()
        {
            if (!canPlay || played)
            {
                return;
            }
            elapsed += Time.deltaTime;
            float delay = Effect != null ? Effect.DelayTime : 0f;
            if (elapsed < delay)
            {
                return;
            }
            if (Effect != null && Effect.IsBullet)
            {
                transform.position += transform.forward * (Effect.Speed * Time.deltaTime);
            }
            float playTime = Effect != null && Effect.LastTime > 0f ? Effect.LastTime : PlayTime;
            if (elapsed < delay + playTime)
            {
                return;
            }
            if (loop)
            {
                elapsed = 0f;
                return;
            }
            played = true;
            if (Effect != null && Effect.PlayedCallback != null)
            {
                Effect.PlayedCallback();
            }
            Clear(true);
        }
    }
}
