/*
 * Freezes a display for a set time. When words are given, it also shows a scene label at a parsed
 * point that fades in, pops its message in with a scale tween, then fades out. The tween chain
 * runs OnShowEnd, OnShowEffect and Hide in that order on one TweenAlpha. The action finishes when
 * the fade-out ends, and both finishing and skipping destroy the label.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using Assets.Scripts.com.game.utils;

namespace Com.Game.Module.Story
{
    using com.game.module.test;
    using com.u3d.bases.display.character;

    public class FreezeAction : BaseAction
    {
        string createId;
        float time;
        string words;
        float tx;
        float ty;
        GameObject go;
        UILabel msg;
        TweenAlpha ta;
        EventDelegate fun;
        public FreezeAction()
        {

        }

        public override bool CanInterrupt
        {
            get
            {
                return finished || block;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.createId = this.GetString(node.GetNode("a1>0"));
            this.time = System.Convert.ToSingle(this.GetString(node.GetNode("a2>0")));
            this.words = this.GetString(node.GetNode("a3>0"));
            // The a4 point is raw here and is scaled by 0.2 in Run.
            GameUtils.ParsePoint(out tx,out ty, this.GetString(node.GetNode("a4>0")));
        }

        /// <summary>
        /// Skipping destroys the label but does not set finished.
        /// </summary>
        public override void skip()
        {
            base.skip();
            Clear();
        }

        public override void Run()
        {
            base.Run();
            // A display that is not an ActionDisplay is not frozen.
            ActionDisplay target = GetDisplay(createId) as ActionDisplay;
            if (target != null)
            {
                target.FrozenAction();
                // The unfreeze timer is separate from the label tweens and from Clear, so after a
                // skip the target still resumes after time seconds.
                vp_Timer.In(time, () => { target.ContinueAction(); });
            }
            //显示冻结图片
            if (words != null)
            {
                // When words is null, no label is shown and nothing calls Finish, so CanInterrupt
                // passes only through block.
                go = HudView.Instance.ShowNameInScene(words);
                NGUITools.AddMissingComponent<UIPanel>(go);
                msg = NGUITools.FindInChild<UILabel>(go, "msg");
                // The message child stays hidden during the fade-in and appears when the scale
                // tween starts.
                NGUITools.SetActive(msg, false);
                ta = NGUITools.AddMissingComponent<TweenAlpha>(go);
                ta.style = UITweener.Style.Once;
                ta.from = 0;
                ta.to = 1;
                ta.duration = 0.2f;
                // fun is kept so that OnShowEnd can unregister it. Otherwise, when Hide replays
                // the same tween, its end would call OnShowEnd again.
                fun = new EventDelegate(OnShowEnd);
                ta.AddOnFinished(fun);
                Vector3 v = new Vector3(tx * 0.2f, ty * 0.2f);
                // The scene point is scaled by 0.2 and then converted to UI space.
                go.transform.position = MyCamera.Instance.TransPosSceneToUI(v);
            }
        }

        void OnShowEnd()
        {
            if (ta)
            {
                ta.RemoveOnFinished(fun);
                OnShowEffect();
            }
        }

        void OnShowEffect()
        {
            if (msg)
            {
                TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(msg.gameObject);
                ts.style = UITweener.Style.Once;
                ts.method = UITweener.Method.Linear;
                // The message shrinks from 3 times its size to normal over 0.4 s.
                ts.from = Vector3.one * 3;
                ts.to = Vector3.one;
                ts.duration = 0.4f;
                ts.PlayForward();
                NGUITools.SetActive(msg, true);
            }
            Hide();
        }

        void Hide()
        {
            if (ta)
            {
                ta.style = UITweener.Style.Once;
                ta.from = 1;
                ta.to = 0;
                // The fade-out waits 1 s and then takes 0.5 s, so Finish comes 1.5 s after the
                // fade-in ends.
                ta.delay = 1;
                ta.duration = 0.5f;
                ta.PlayForward();
                ta.AddOnFinished(new EventDelegate(Finish));
            }
        }

        protected override void Finish()
        {
            base.Finish();
            // Finishing also clears, so the label is destroyed as soon as the fade-out completes.
            Clear();
        }
        public override void Clear()
        {
            base.Clear();
            if (go != null)
            {
                GameObject.Destroy(go);
            }
        }
    }
}
