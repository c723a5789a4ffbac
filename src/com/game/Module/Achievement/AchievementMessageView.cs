/*
 * Shows one achievement toast at a time from a queue held by AchievementMode. Callers store text,
 * icon and record with Show and SetData before opening. Opening sets the panel depth, slides the
 * container down while fading it in, fills the labels, drops the queue head, and schedules
 * MyCloseView after 1.5 seconds. Closing reverses the tweens, closes the view 0.5 seconds later,
 * and opens the next queued toast. The enter button closes every view and opens AchievementView on
 * the stored record.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;

namespace com.game.module.Achievement
{
    public class AchievementMessageView : BaseView<AchievementMessageView>
    {
        public override string url { get { return "UI/Achievement/AchievementMessageView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override bool isDestroy { get { return true; } }

        const string _NAME = "container/name";
        const string _CONDITION = "container/condition";
        const string _ICON = "container/icon";
        const string _ENTER = "container/enter";

        

        private UILabel _name;
        private UILabel _condition;
        private UISprite _icon;
        private UIPanel _panel;

        UnityEngine.Vector3 upPos = new UnityEngine.Vector3(0, 0,0);
        /// <summary>
        /// Works out to (0, -126, 0), so the container slides from y 0 to -126.
        /// </summary>
        UnityEngine.Vector3 downPos = new UnityEngine.Vector3(0, 0 - 84, 0) * 1.5f;
        GameObject container;

        string name;
        string condition;
        uint icon;
        SysAchievementVo vo;

        private bool isAutoClose = true;//是否自动关闭

        /// <summary>
        /// Read from AchievementMode when the instance is created; it is the queue whose head each
        /// opened toast removes.
        /// </summary>
        private List<AchievementMessageView> messageList = Singleton<AchievementMode>.Instance.messageList;

        /// <summary>
        /// SetDepth assigns it unchanged, so every toast gets this depth while the value stays
        /// 900000.
        /// </summary>
        public static int Index = 900000;

        protected override void Init()
        {
            container = FindChild("container");
            _name = FindInChild<UILabel>(_NAME);
            _condition = FindInChild<UILabel>(_CONDITION);
            _icon = FindInChild<UISprite>(_ICON);
            _panel = gameObject.transform.GetComponent<UIPanel>();

            FindInChild<Button>(_ENTER).onClick = OnEnterClick;
        }

        private void OnEnterClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<AchievementOverview>.Instance.SetData(vo);
            AchievementView _achievementView = Singleton<AchievementView>.Instance;
            _achievementView.OpenView();
        }

        public void Show(string name, string condition, uint icon)
        {
            this.name = name;
            this.condition = condition;
            this.icon = icon;
        }

        public void SetData(SysAchievementVo vo)
        {
            this.vo = vo;
        }

        public override void Update() { }

        protected override void HandleAfterOpenView()
        {
            SetDepth();
            TweenUtils.AddTweenPositionComponent(container, upPos, downPos, 0.5f, true, UITweener.Method.EaseIn);
            _name.text = this.name;
            _condition.text = this.condition;
            _icon.SetItemIcon(icon);
            TweenUtils.AddTweenAlphaComponent(container, 0, 1, 0.5f, true);

            // Assumes this toast is the queue head and the queue is not empty; RemoveAt(0) throws
            // on an empty list.
            messageList.RemoveAt(0);  //加载完成后从messageList中取出数据
            vp_Timer.In(1.5f, new vp_Timer.Callback(MyCloseView));
        }

        private void VpTimerCallBack()
        {
            // Skips the close when the object is already gone.
            if (this.gameObject != null)
            base.CloseView();
        }

        //保证每个提示消息显示1.5秒后自动关闭
        private void MyCloseView()
        {
            // The flag lets the closing sequence run only once per toast.
            if (isAutoClose && this.gameObject != null)
			{
                isAutoClose = false;
                TweenUtils.AddTweenAlphaComponent(container, 1, 0, 0.5f, true); //关闭时的特效
                TweenUtils.AddTweenPositionComponent(container, downPos, upPos, 0.5f, true, UITweener.Method.EaseIn);//关闭时的特效
                vp_Timer.In(0.5f, new vp_Timer.Callback(VpTimerCallBack));
                // The next toast opens while this one is still fading out.
                if (messageList.Count > 0)
                {
                    messageList[0].OpenView();
                }
            }
        }
        //根据队列顺序设置UI深度
        private void SetDepth()
        {
            _panel.depth = Index;
        }
    }
}
