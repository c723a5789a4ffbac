/*
 * Puts a position, alpha or scale tween on an object through NGUI and sets its endpoints. Each
 * adder hands duration and the play flag to Setup. Setup makes the tween run once and then either
 * restarts it from the start or disables it. Only the position tween accepts an easing method,
 * with Linear as the default.
 */
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// Puts a tween on an object (reusing the one it has) and, when play is true, plays it once
    /// from the start.
    /// </summary>
    public class TweenUtils
    {
        public static TweenPosition AddTweenPositionComponent(GameObject go, Vector3 from, Vector3 to, float duration, bool play, UITweener.Method method = UITweener.Method.Linear)
        {
            // AddMissingComponent reuses a tween already on the object, so calling again changes
            // that tween instead of adding a second one.
            TweenPosition tween = NGUITools.AddMissingComponent<TweenPosition>(go);
            tween.from = from;
            tween.to = to;
            tween.method = method;
            Setup(tween, duration, play);
            return tween;
        }

        public static TweenAlpha AddTweenAlphaComponent(GameObject go, float from, float to, float duration, bool play)
        {
            TweenAlpha tween = NGUITools.AddMissingComponent<TweenAlpha>(go);
            tween.from = from;
            tween.to = to;
            Setup(tween, duration, play);
            return tween;
        }

        public static TweenScale AddTweenScaleComponent(GameObject go, Vector3 from, Vector3 to, float duration, bool play)
        {
            TweenScale tween = NGUITools.AddMissingComponent<TweenScale>(go);
            tween.from = from;
            tween.to = to;
            Setup(tween, duration, play);
            return tween;
        }

        private static void Setup(UITweener tween, float duration, bool play)
        {
            tween.duration = duration;
            // Once style means the tween stops at `to` and does not loop.
            tween.style = UITweener.Style.Once;
            if (play)
            {
                // ResetToBeginning comes first so that a reused tween plays from `from` again, not
                // from where it last stopped.
                tween.ResetToBeginning();
                tween.PlayForward();
            }
            else
            {
                // When play is false, the tween is disabled so it doesn't start on its own. The
                // caller must enable or play it later.
                tween.enabled = false;
            }
        }
    }
}
