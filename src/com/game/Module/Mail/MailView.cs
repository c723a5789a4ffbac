using System.Collections.Generic;
using System.Text;
using Assets.Scripts.com.game.utils;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail box: the server announcements, one a line (opening it marks them read), and the
    /// mail list, which it asks for as it opens (10-12). Pressing a mail's row reads it (10-13):
    /// its text and attached goods show beside the list, with the claim button while the
    /// attachment is still to take (10-14). Inside the friend view it is that view's "mail" child.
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
        private UIGrid mailGrid;
        private GameObject content;
        private UILabel labTitle;
        private UILabel labContent;
        private UIGrid goodsGrid;
        private Button btnGet;
        private uint curMailId;

        protected override void Init()
        {
            labNotice = FindInChild<UILabel>("notice/label");
            // Each grid's "item" is the template and the first row.
            mailGrid = FindInChild<UIGrid>("list/grid");
            FindChild("list/grid/item");
            content = FindChild("content");
            labTitle = FindInChild<UILabel>("content/title");
            labContent = FindInChild<UILabel>("content/text");
            goodsGrid = FindInChild<UIGrid>("content/goods/grid");
            FindChild("content/goods/grid/item");
            btnGet = FindInChild<Button>("content/btn_get");
            btnGet.onClick = go => Singleton<MailMode>.Instance.GetAttachment(curMailId);
            FindInChild<Button>("btn_close").onClick = OnClickClose;
        }

        protected override void HandleAfterOpenView()
        {
            curMailId = 0;
            content.SetActive(false);
            ShowNotices();
            ShowMails();
            Singleton<MailMode>.Instance.GetMailList();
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
            MailMode mode = Singleton<MailMode>.Instance;
            if (code == mode.UPDATE_NOTICE)
            {
                ShowNotices();
            }
            else if (code == mode.UPDATE_MAIL_LIST)
            {
                ShowMails();
            }
            else if (code == mode.UPDATE_MAIL_STATE)
            {
                ShowMails();
                ShowContent();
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

        private void ShowMails()
        {
            GameUtils.CreateItemrenders<MailItem, PMailBasicInfo>(mailGrid, Singleton<MailMode>.Instance.MailBoxListVo.ListMail, OnMailItem);
        }

        private void OnMailItem(MailItem item, PMailBasicInfo info, int index)
        {
            item.UpdateData(info);
            item.gameObject.AddMissingComponent<Button>().onClick = go => OnMailClick(item);
            if (info.id == curMailId)
            {
                item.SetItemSelect(curMailId);
            }
        }

        private void OnMailClick(MailItem item)
        {
            curMailId = item.mailBaseInfo.id;
            foreach (MailItem row in mailGrid.GetComponentsInChildren<MailItem>(true))
            {
                row.SetItemSelect(curMailId);
            }
            Singleton<MailMode>.Instance.ReadMail(curMailId);
        }

        /// <summary>
        /// The mail read last, if it is the one chosen: title, text, attached goods, and the claim
        /// button while the attachment is still to take.
        /// </summary>
        private void ShowContent()
        {
            PMail mail = Singleton<MailMode>.Instance.CurMail;
            PMailBasicInfo info = Singleton<MailMode>.Instance.GetMail(curMailId);
            if (mail == null || info == null || mail.id != curMailId)
            {
                return;
            }
            content.SetActive(true);
            labTitle.text = info.title;
            labContent.text = mail.content;
            List<uint[]> goods = mail.attachments.ConvertAll(o => new uint[] { o.id, o.count });
            GameUtils.CreateItemrenders<GoodsItemRender, uint[]>(goodsGrid, goods, (item, data, index) => item.UpdateData(data));
            btnGet.gameObject.SetActive(info.type == (uint)MailConst.attachStatus.HasAttachment);
        }
    }
}
