using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.loading
{
    /// <summary>
    /// The full-screen loading bar shown while the role screen or a map loads. SetProgress moves
    /// the bar toward a target, by a step each frame or at once; the label shows the percentage,
    /// through the text of SetLoadText when one is set ("{0}" is the percentage).
    /// </summary>
    public class StartLoadingView : BaseView<StartLoadingView>
    {
        private UISlider slider;
        private UILabel labProgress;

        private float progress;
        private float target;
        private float step;
        private string loadText = string.Empty;

        /// <summary>
        /// What is being loaded (urls); the map loader clears it for each map.
        /// </summary>
        public List<string> loaderList = new List<string>();

        public override string url { get { return "UI/Loading/StartLoadingView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override bool waiting { get { return false; } }

        public override bool IsCloseCantrol { get { return false; } }

        /// <summary>
        /// Current progress, 0 to 100.
        /// </summary>
        public float Progress
        {
            get { return progress; }
        }

        protected override void Init()
        {
            slider = FindInChild<UISlider>("progress");
            labProgress = FindInChild<UILabel>("progress/lab_progress");
        }

        protected override void HandleAfterOpenView()
        {
            Show();
        }

        protected override void HandleBeforeCloseView()
        {
            ResetProgress();
        }

        /// <summary>
        /// Toward targetValue by stepValue a frame; immediately jumps there.
        /// </summary>
        public void SetProgress(int stepValue, int targetValue, bool immediately)
        {
            step = stepValue;
            target = Mathf.Min(targetValue, 100);
            if (immediately || progress > target)
            {
                progress = target;
            }
            Show();
        }

        public void ResetProgress()
        {
            progress = 0;
            target = 0;
            loadText = string.Empty;
            Show();
        }

        public void SetLoadText(string text)
        {
            loadText = text;
            Show();
        }

        /// <summary>
        /// Closes without waiting for the bar.
        /// </summary>
        public void CloseImediately()
        {
            CloseView();
        }

        public override void Update()
        {
            if (progress < target)
            {
                progress = Mathf.Min(progress + step, target);
                Show();
            }
        }

        private void Show()
        {
            if (slider == null || gameObject == null)
            {
                return;
            }
            slider.value = progress / 100f;
            int percent = (int)progress;
            labProgress.text = loadText != string.Empty ? string.Format(loadText, percent) : percent + "%";
        }
    }
}
