/*
 * Shows notice messages one at a time in a top-layer banner. A NoticeMode update event calls
 * UpdateNotice, which takes the next queued notice, raises the background panel if it is down, and
 * slides the label into place. The label is held for three seconds, then either the next notice
 * plays or, after a one-second recheck, the panel is lowered and hidden. The isPlaying flag gates
 * this chain so only one animation runs at a time; notices that arrive meanwhile stay in
 * NoticeMode until the chain asks for the next one. isBGMoveUp records whether the panel is
 * currently raised.
 */
using com.game.module.Chat;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using System.Collections;
using com.game.manager;
using com.game.data;
using com.game.vo;
using System.Collections.Generic;

using vp_timer = global::vp_Timer;
using com.game;
using com.game.module.Role;
namespace com.game.module.main
{
    public class NoticeController : BaseView<NoticeController>
    {
        /// <summary>
        /// Set while any panel or label animation is running; UpdateNotice returns early while it
        /// is true.
        /// </summary>
        bool isPlaying = false;
        /// <summary>
        /// True once the panel has been raised, so later notices skip the raise tween and go
        /// straight to the label slide.
        /// </summary>
        bool isBGMoveUp = false;
        private GameObject background;
        private UILabel labNotice;
        /// <summary>
        /// Distance in local units that the background tween raises the panel.
        /// </summary>
        const float NoticeHeight = 18f;

        /// <summary>
        /// The pending hold-then-next coroutine; together with the lower-panel coroutine below it
        /// is cancelled by StopTask before a new notice starts.
        /// </summary>
        CoroutineTask MoneNoticeLabelTask;
        CoroutineTask MoveNoticeViewDownTask;
        TweenPosition tp;

        public override bool IsCloseCantrol { get { return false; } }
        public override bool waiting { get { return false; } }

        public override string url
        {
            get { return "UI/Main/NoticeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            background = FindChild("anchor/content");
            labNotice = FindInChild<UILabel>("anchor/content/label");
        }
        
        public override void RegisterUpdateHandler()
        {
            Singleton<NoticeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<NoticeMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only the notice-update code triggers a refresh; other NoticeMode codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<NoticeMode>.Instance.UPDATE_NOTICE)
            {
                UpdateNotice();
            }
        }

        private void UpdateNotice()
        {
            // A notice is never replaced mid-animation, and nothing runs before Init has found the
            // label.
            if (isPlaying || labNotice == null)
            {
                return;
            }

            NoticeItemVO item = Singleton<NoticeMode>.Instance.GetNotice();

            // With an empty queue nothing new is shown and the panel stays as it is.
            if (item == null)
            {
                isPlaying = false;
                return;
            }
            labNotice.text = item.content;

            // Cancels any pending hold or lower-panel coroutine so it cannot hide the panel or
            // pull another notice while this one is shown.
            StopTask();
            if (!isBGMoveUp)
            {
                ShowNoticeView(true);
            }
            else
            {
                ShowLblNoticeMove();
            }

        }

        void StopTask()
        {
            if (MoveNoticeViewDownTask != null)
            {
                CoroutineManager.StopCoroutine(MoveNoticeViewDownTask);
                MoveNoticeViewDownTask = null;
            }
            if (MoneNoticeLabelTask != null)
            {
                CoroutineManager.StopCoroutine(MoneNoticeLabelTask);
                MoneNoticeLabelTask = null;
            }
        }

        /// <summary>
        /// Slides the label from its current local position to y = 0 with a linear one-shot tween,
        /// then hands off to MoveLbNoticeFinished.
        /// </summary>
        private void ShowLblNoticeMove()
        {
            isPlaying = true;
            isBGMoveUp = true;
              
            float ton2Duration = 1;
            // On these maps the slide speeds up with the rumor backlog: 1 s minus 0.2 s per queued
            // rumor, floored at 0.2 s, e.g. 3 rumors give 0.4 s and 5 or more give 0.2 s.
            if (MapParser.Instance.IsPUBGMap || MapParser.Instance.IsKingWarFinals || MapParser.Instance.IsGuildPreBattleMap)
            {
                ton2Duration = 1;
                ton2Duration -= Singleton<NoticeMode>.Instance.rumorList.Count * 0.2f;

                if (ton2Duration < 0.2f)
                    ton2Duration = 0.2f;
            }


            Vector3 from = labNotice.transform.localPosition;
            Vector3 to = from;
            to.y = 0;

            // The old tween is removed and a fresh one added, so onFinished callbacks from earlier
            // notices do not pile up on one component.
            TweenPosition move = labNotice.GetComponent<TweenPosition>();
            if (move != null)
            {
                GameObject.Destroy(move);
            }
            move = labNotice.gameObject.AddComponent<TweenPosition>();
            move.style = UITweener.Style.Once;
            move.method = UITweener.Method.Linear;
            move.from = from;
            move.to = to;
            move.duration = ton2Duration;

            move.AddOnFinished(new EventDelegate(MoveLbNoticeFinished));
        }

        private void MoveLbNoticeFinished()
        {
            MoneNoticeLabelTask = CoroutineManager.StartCoroutine(MoveNoticeLabel());
        }

        /// <summary>
        /// Holds the notice for 3 seconds, moves the label back down to y = -18 as the start point
        /// for the next slide, and releases isPlaying before deciding what comes next.
        /// </summary>
        IEnumerator MoveNoticeLabel()
        {
            yield return new WaitForSeconds(3);

            Vector3 trart = labNotice.transform.localPosition;
            trart.y = -18;
            labNotice.transform.localPosition = trart;

            isPlaying = false;

            // AllSize of 0 means nothing is queued, so the panel is lowered after a delay;
            // otherwise the next notice plays at once with the panel still up.
            if (Singleton<NoticeMode>.Instance.AllSize == 0)
            {
                MoveNoticeViewDownTask = CoroutineManager.StartCoroutine(MoveNoticeViewDown());
            }
            else
            {
                UpdateNotice();
            }
        }

        IEnumerator MoveNoticeViewDown()
        {
            yield return new WaitForSeconds(1);

            // The queue is checked again after the 1-second wait, so a notice that arrived in
            // between keeps the panel up.
            if (Singleton<NoticeMode>.Instance.AllSize == 0)
            {
                ShowNoticeView(false);
            }
            else
            {
                UpdateNotice();
            }
        }

        private void ShowNoticeView(bool IsShow)
        {
            // The panel tween is built once, from the panel's position at that moment to 18 units
            // higher, and then reused: forward raises, reverse lowers.
            tp = background.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = background.gameObject.AddComponent<TweenPosition>();
                tp.from = background.transform.localPosition;
                tp.to = tp.from;
                tp.to.y += NoticeHeight;

                tp.style = UITweener.Style.Once;
                tp.method = UITweener.Method.Linear;
                tp.duration = 0.5f;
            }

            isPlaying = true;
            if (IsShow)
            {
                background.SetActive(true);

                // SetOnFinished replaces the previous callback, so a raise leads to the label
                // slide and a lower leads to the reset below.
                tp.SetOnFinished(new EventDelegate(ShowLblNoticeMove));
                tp.PlayForward();
            }
            else
            {
                tp.SetOnFinished(new EventDelegate(() =>
                {
                    isPlaying = false;
                    isBGMoveUp = false;
                    background.SetActive(false);

                    // Rechecks the queue because a notice that arrived while the panel was
                    // lowering was turned away by isPlaying; if one is waiting the panel is raised
                    // again.
                    UpdateNotice();
                }));
                tp.PlayReverse();
            }
        }
    }
}
