/*
 * Shows a title and a text in a top-layer window. ShowWindow stores both strings and opens the
 * view. HandleAfterOpenView then copies the strings into the two labels found in Init. The close
 * button closes the window.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>
    /// The update notice window: a title, the text and a close button.
    /// </summary>
    public class UpdateAnnounceView : BaseView<UpdateAnnounceView>
    {
        private UILabel labTitle;
        private UILabel labContent;
        /// <summary>
        /// Both strings start empty, so opening the view without ShowWindow shows blank labels
        /// rather than null ones.
        /// </summary>
        private string title = string.Empty;
        private string content = string.Empty;

        public override string url { get { return "UI/UpdateAnnounce/UpdateAnnounceView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("title/lab_title");
            labContent = FindInChild<UILabel>("content/lab_content");
            FindInChild<Button>("btn_close").onClick = OnClickClose;
        }

        public void ShowWindow(string title, string content)
        {
            // The strings must be stored before OpenView. They are only written to the labels
            // after opening, in HandleAfterOpenView.
            this.title = title;
            this.content = content;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            labTitle.text = title;
            labContent.text = content;
        }
    }
}
