using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// Plays the tweens on its GameObject together (a view's open tween, a star's pop). onFinished
    /// runs when the longest of them has finished.
    /// </summary>
    public class TweenPlay : MonoBehaviour
    {
        public UITweener.Style style = UITweener.Style.Once;

        public List<EventDelegate> onFinished = new List<EventDelegate>();

        /// <summary>
        /// The tweens this player drives, found on its GameObject.
        /// </summary>
        public List<UITweener> mTweens = new List<UITweener>();

        void Awake()
        {
            FindTweens();
        }

        private void FindTweens()
        {
            mTweens.Clear();
            mTweens.AddRange(GetComponents<UITweener>());
        }

        /// <summary>
        /// Restarts every tween on the object from its beginning, in this player's style.
        /// </summary>
        public void PlayForward()
        {
            FindTweens();
            UITweener last = null;
            foreach (UITweener tween in mTweens)
            {
                tween.style = style;
                tween.ResetToBeginning();
                tween.PlayForward();
                if (last == null || tween.delay + tween.duration > last.delay + last.duration)
                {
                    last = tween;
                }
            }
            if (last == null)
            {
                EventDelegate.Execute(onFinished);
                return;
            }
            EventDelegate.Add(last.onFinished, OnTweenFinished, true);
        }

        /// <summary>
        /// Stops the tweens where they are.
        /// </summary>
        public void Pause()
        {
            foreach (UITweener tween in mTweens)
            {
                tween.enabled = false;
            }
        }

        private void OnTweenFinished()
        {
            EventDelegate.Execute(onFinished);
        }
    }
}
