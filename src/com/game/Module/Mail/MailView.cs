using System.Text;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail box: the server announcements, one a line; opening it marks them read. Inside the
    /// friend view it is that view's "mail" child.
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        public override string url
        {
            get { return "UI/Mail/MailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private UILabel labNotice;

        protected override void Init()
        {
            labNotice = FindInChild<UILabel>("notice/label");
        }

        protected override void HandleAfterOpenView()
        {
            ShowNotices();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<MailMode>.Instance.UPDATE_NOTICE)
            {
                ShowNotices();
            }
        }

        private void ShowNotices()
        {
            StringBuilder sb = new StringBuilder();
            foreach (MailNotice notice in Singleton<MailMode>.Instance.NoticeList)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(LanguageManager.GetWord("MailNotice_" + notice.title));
            }
            labNotice.text = sb.ToString();
            foreach (MailNotice notice in Singleton<MailMode>.Instance.NoticeList.ToArray())
            {
                Singleton<MailMode>.Instance.ReadNotice(notice.id);
            }
        }
    }
}
