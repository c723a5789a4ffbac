using System;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情界面: the windows the story actions write into (aside, subtitle, the two emotion
    /// sprites beside the talk heads) and the introduction shown on the first entry into the
    /// game, which ends on its skip button or after IntroduceTime seconds.
    /// </summary>
    public class StoryView : BaseView<StoryView>
    {
        public const float IntroduceTime = 10f;

        public GameObject AsideWindow;
        public UILabel AsideText;
        public GameObject SubtitleWindow;
        public UILabel SubtitleText;
        public UISprite LeftEmotionSprite;
        public UISprite RightEmotionSprite;

        private GameObject introduce;
        private Action introduceCallback;
        private int introduceTimer;

        public override string url
        {
            get { return "UI/Story/StoryView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        protected override void Init()
        {
            AsideWindow = FindChild("aside");
            AsideText = FindInChild<UILabel>("aside/label");
            SubtitleWindow = FindChild("subtitle");
            SubtitleText = FindInChild<UILabel>("subtitle/label");
            LeftEmotionSprite = FindInChild<UISprite>("emotion/left");
            RightEmotionSprite = FindInChild<UISprite>("emotion/right");
            introduce = FindChild("introduce");
            FindInChild<Button>("introduce/btn_skip").onClick = OnIntroduceSkip;
        }

        protected override void HandleAfterOpenView()
        {
            AsideWindow.SetActive(false);
            SubtitleWindow.SetActive(false);
            introduce.SetActive(introduceCallback != null);
        }

        /// <summary>
        /// The assets the story and the introduction need, loaded before the first entry.
        /// </summary>
        public string[] GetPreLoadAssets()
        {
            return new string[] { url };
        }

        /// <summary>
        /// Shows the introduction; callback runs once it has ended.
        /// </summary>
        public void ShowIntroduce(Action callback)
        {
            introduceCallback = callback;
            Singleton<StoryMode>.Instance.IsShowingIntroduce = true;
            introduceTimer = vp_Timer.In(IntroduceTime, EndIntroduce);
            OpenView();
        }

        private void OnIntroduceSkip(GameObject go)
        {
            EndIntroduce();
        }

        private void EndIntroduce()
        {
            if (introduceCallback == null)
            {
                return;
            }
            vp_Timer.CancelById(introduceTimer);
            Action callback = introduceCallback;
            introduceCallback = null;
            Singleton<StoryMode>.Instance.IsShowingIntroduce = false;
            if (introduce != null)
            {
                introduce.SetActive(false);
            }
            CloseView();
            callback();
        }
    }
}
