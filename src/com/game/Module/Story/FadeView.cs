/*
 * Full-screen fade view. It loads a background texture, fades in, may scroll a line of text across
 * a clipped panel, and after showTime fades out and calls a callback. OpenView stores the
 * parameters and resets state before the base open. Init starts the texture load and a 0.5 s
 * timer; both lead to OnCompelte, whose body runs only once. CloseView plays the alpha tween in
 * reverse and closes only when it ends, then invokes the callback. Closing also stops the scroll
 * coroutine and, when TaskId is set, runs that task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using com.game.module.test;
using com.game.module.Task;
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class FadeView : BaseView<FadeView>
    {
        private string bgUrl;
        private UITextureLoader texture;
        private TweenAlpha tw;
        private System.Action callBack;
        private float showTime;
		/// <summary>
		/// Guards OnCompelte so that the texture load and the 0.5 s timer do not both start the
		/// show.
		/// </summary>
		private bool haveCompleted = false;
        public override string url
        {
            get { return "UI/Story/FadeView.assetbundle"; }
        }
        private string text;
        private UILabel label;
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        private UIPanel panel;
        private GameObject bgParent;
        protected override void Init()
        {
            texture = FindInChild<UITextureLoader>("bg");
            label = FindInChild<UILabel>("panel/label");
            panel = FindInChild<UIPanel>("panel");
            // Both the load completion and the timer below call OnCompelte; whichever comes first
            // starts the show.
            texture.Load(bgUrl, OnCompelte);
            tw = FindInChild<TweenAlpha>();
            tw.enabled = false;
            // The panel alpha starts at 0, so nothing shows until the tween is enabled.
            FindInChild<UIPanel>().alpha = 0;
            vp_Timer.In(0.5f, OnCompelte);
        }

		/// <summary>
		/// 认为播放完成
		/// 底图加载完成、0.5秒后
		/// </summary>
        private void OnCompelte()
        {
            // Adaptation runs on every call, before the once-only guard.
            GameUtils.AdaptGameObject(texture.gameObject);
            if (haveCompleted)
            {
                return;
            }
			// Unity's object check skips the show if the view's gameObject is already gone.
			if (!gameObject)
			{
				return;
			}
            haveCompleted = true;
            tw.enabled = true;
			// The fade-out is scheduled showTime seconds after the show starts, not after
			// OpenView.
			vp_Timer.In(showTime, CloseView);
            if (!string.IsNullOrEmpty(text))
            {
                task = CoroutineManager.StartCoroutine(UpdateText(), true);
            }
        }
        public void OpenView(string url,float time,string text,System.Action call)
        {
            this.showTime = time;
            this.bgUrl = url;
            this.callBack = call;
            this.text = text;
            // frame is reset so that a reopened view scrolls from the start.
            frame = 0;
            haveCompleted = false;
            base.OpenView();
        }
        private void DestoryTask()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
        }
        public override void CloseView()
        {
            
            if (tw)
            {
                // OnFinish waits for the reversed tween, which is given 1.8 s; without a tween the
                // view closes at once.
                tw.AddOnFinished(new EventDelegate(OnFinish));
                tw.duration = 1.8f;
                tw.PlayReverse();
            }
            else
            {
                OnFinish();
            }
        }
        private void OnFinish()
        {
            base.CloseView();
            if (callBack != null)
            {
                callBack();
            }
        }
        private int frame;
        private CoroutineTask task;

        public IEnumerator UpdateText()
        {
            // The clip offset starts left by half the label width plus 500, so a width of 400
            // gives -700.
            int start = -(label.width / 2 + 500);
            panel.clipOffset = new Vector2(start, 0);
            while (true)
            {
                // frame rises by 3 per step, so the offset moves 18 per yield. With a width of 400
                // it runs from -700 while the offset is at most -290, which is 23 positions.
                int curPos = frame * 6 + start;
                if (curPos <= label.width / 2 - 500 + 10)
                {
                    frame += 3;
                    panel.clipOffset = new Vector2(curPos, 0);
                    yield return 0;
                }
                else
                {
                    yield break;
                }
            }
        }

        public uint TaskId;
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            label.text = text;
            // Stops any scroll coroutine still held in task.
            DestoryTask();

        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            DestoryTask();
            // A TaskId of 0 means there is no task to run on close.
            if (TaskId!=0)
            {
                Singleton<TaskModel>.Instance.DoTask(TaskId);
            }
        }
    }
}
