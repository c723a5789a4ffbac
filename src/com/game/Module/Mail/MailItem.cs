/*
 * Renders one row of the mail list, either for a mail (PMailBasicInfo through UpdateData) or for a
 * notice (MailNotice through SetGongGaoItemInfo). Init must run first, since it caches the child
 * widgets every other method uses. The row's checkbox keeps its mail id in the shared SelectMail
 * collection of the MailMode singleton. When set, the del callback is told whether the selection
 * now covers as many ids as MailIdList. SetItemSelect highlights the row matching an id, and
 * Dispose blanks the widgets so the row can be reused.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game.utils;

namespace com.game.module.Mail
{
    public delegate void UpdateTogAllState(bool state);
    public class MailItem : ItemRender
    {
        /// <summary>
        /// Receives true when the selection count reaches the MailIdList count, and false whenever
        /// a mail is deselected.
        /// </summary>
        public UpdateTogAllState del;
        private GameObject mailItemGameObejct;
        GameObject giftObj;
        /// <summary>
        ///邮件已读的背景图 
        /// </summary>
        UISprite ReadBackground;
        /// <summary>
        /// 被选中的背景图
        /// </summary>
        UISprite SelectedBackground;
        /// <summary>
        /// 时间
        /// </summary>
        UILabel timeLabel;
        /// <summary>
        /// 标题
        /// </summary>
        UILabel titleLabel;
        /// <summary>
        /// 未读标识
        /// </summary>
        UISprite unReadTag;
        UIToggle SelectTog;
        private bool isSelect = false;
        /// <summary>
        /// 邮件私有信息
        /// </summary>
        public PMailBasicInfo mailBaseInfo;
        MailNotice gongGaoinfo;
        public override void Init()
        {
            base.Init();
            mailItemGameObejct = gameObject;
            initView();
        }
        void initView()
        {
            giftObj = mailItemGameObejct.FindChild("background");
            ReadBackground = mailItemGameObejct.FindInChild<UISprite>("baise");
            SelectedBackground = mailItemGameObejct.FindInChild<UISprite>("Selected");
            SelectedBackground.SetActive(false);
            timeLabel = mailItemGameObejct.FindInChild<UILabel>("time");
            titleLabel = mailItemGameObejct.FindInChild<UILabel>("title");
            unReadTag = mailItemGameObejct.FindInChild<UISprite>("unReadTag");
            SelectTog = mailItemGameObejct.FindInChild<UIToggle>("tog");
            // Every toggle change on this row goes through OnSelectTogState, which keeps
            // SelectMail in step.
            SelectTog.onStateChange = OnSelectTogState;
        }
        public override void UpdateData(object obj)
        {
            base.UpdateData(obj);
            // The object is expected to be a PMailBasicInfo; the as cast yields null for anything
            // else.
            SetItemInfo(obj as PMailBasicInfo);
        }
        /// <summary>
        /// 邮件列表便利出来的item
        /// </summary>
        /// <param name="info"></param>
        void SetItemInfo(PMailBasicInfo info)
        {
            mailBaseInfo = info;
            setMailTitleAndTime(mailBaseInfo.sendTime, mailBaseInfo.title);
            setMailState();
            setMailAttach();
        }
        public void UpdateSelectTogState()
        {
            bool selectMail = Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Contains(mailBaseInfo.id);
            // Writes the toggle only when it disagrees with SelectMail, so a toggle that already
            // matches is left untouched.
            if (SelectTog.value != selectMail)
            {
                SelectTog.value = selectMail;
            }
        }
        public void OnSelectTogState(bool state)
        {
            if (state)
            {
                // The Contains checks keep each id in SelectMail at most once, so the count
                // comparison below counts distinct mails.
                if (!Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Contains(mailBaseInfo.id))
                {
                    Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Add(mailBaseInfo.id);
                    if (del != null)
                    {
                        del(Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Count >= Singleton<MailMode>.Instance.MailInfoVo.MailIdList.Count);
                    }
                }
            }
            else
            {
                if (Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Contains(mailBaseInfo.id))
                {
                    Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Remove(mailBaseInfo.id);

                    if (del != null)
                    {
                        // After removing an id the selection can't be complete, so the callback is
                        // given false directly.
                        del(false);
                    }
                }
            }
        }
        /// <summary>
        /// 公告列表遍历出来的item信息
        /// </summary>
        /// <param name="info"></param>
        public void SetGongGaoItemInfo(MailNotice info)
        {
            gongGaoinfo = info;
            // Notices have no send time, so 0 is passed to leave the time label empty; the title
            // is a key looked up as MailNotice_ plus the notice title.
            setMailTitleAndTime(0, LanguageManager.GetWord("MailNotice_" + info.title));
            setGongGaoState();
            giftObj.gameObject.SetActive(false);
        }
        /// <summary>
        /// 设置背景图片的状态
        /// </summary>
        /// <param name="id"></param>
        public void SetItemSelect(uint id)
        {
            // Every row hides its highlight first, so only the row whose id matches ends up
            // highlighted.
            SelectedBackground.SetActive(false);
            if (mailBaseInfo != null && id == mailBaseInfo.id)
            {
                // For a mail row the highlight is turned on through vp_Timer with zero delay
                // instead of directly, while a notice row is highlighted at once.
                vp_Timer.In(0f, () =>
                {
                    SelectedBackground.SetActive(true);
                });
                SetSelectTog();
            }
            else if (gongGaoinfo != null && id == gongGaoinfo.id)
            {
                SelectedBackground.SetActive(true);
                SetSelectTog();
                setGongGaoState();
            }
        }
        private void SetSelectTog()
        {
            // Notice rows have no mail id, so they take no part in the shared selection.
            if (mailBaseInfo == null)
            {
                return;
            }
            if (!Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Contains(mailBaseInfo.id))
            {
                Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Add(mailBaseInfo.id);
                if (del != null)
                {
                    del(Singleton<MailMode>.Instance.MailInfoVo.SelectMail.Count >= Singleton<MailMode>.Instance.MailInfoVo.MailIdList.Count);
                }
            }

            SelectTog.optionCanBeNone = true;
            SelectTog.value = true;
            SelectTog.optionCanBeNone = false;
        }
        /// <summary>
        /// 设置邮件的标题和时间
        /// </summary>
        /// <param name="time"></param>
        /// <param name="title"></param>
        void setMailTitleAndTime(uint time, string title)
        {
            // Both labels are blanked first so a reused row doesn't keep text from its previous
            // data.
            timeLabel.text = string.Empty;
            titleLabel.text = string.Empty;
            if (time != 0)
            {
                timeLabel.text = TimeUtil.GetTimeYyyymmddHhmmss(time);
            }
            // Titles of up to 9 characters are shown whole; longer ones keep the first 8 and get
            // an ellipsis, e.g. a 12-character title shows as 8 characters plus ...
            if (title.Length <= 9)
            {
                titleLabel.text = title;
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    titleLabel.text += title[i];
                }
                titleLabel.text += "...";
            }
        }
        /// <summary>
        /// 设置邮件是否已读
        /// </summary>
        void setMailState()
        {
            // readStatus.AleadyRead is 0, so a status of 0 counts as read and any other value as
            // unread; only the icon differs, since the read background stays hidden either way.
            if (mailBaseInfo.status == (byte)MailConst.readStatus.AleadyRead)
            {
                unReadTag.spriteName = "xinfeng";
                ReadBackground.gameObject.SetActive(false);
            }
            else
            {
                unReadTag.spriteName = "xinfeng01";
                ReadBackground.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 设置附件是否已领取
        /// </summary>
        void setMailAttach()
        {
            // Only type 1 (HasAttachment) shows the gift icon; 0 (no attachment) and 2 (already
            // collected) both hide it.
            if (mailBaseInfo.type == (uint)MailConst.attachStatus.HasAttachment)
            {
                giftObj.gameObject.SetActive(true);
            }
            else
            {
                giftObj.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 设置公告是否已读
        /// </summary>
        void setGongGaoState()
        {
            // Also re-run by SetItemSelect, so a notice row's icon matches its isRead flag when it
            // is highlighted.
            if (gongGaoinfo.isRead)
            {
                unReadTag.spriteName = "icon_youjian_2";
                ReadBackground.gameObject.SetActive(false);
            }
            else
            {
                unReadTag.spriteName = "icon_youjian_1";
                ReadBackground.gameObject.SetActive(false);
            }
        }
        public void Dispose()
        {
            // Resets the visible state for reuse and drops the mail data; the notice data and the
            // toggle are left as they are.
            timeLabel.text = string.Empty;
            titleLabel.text = string.Empty;
            mailBaseInfo = null;
            giftObj.SetActive(false);
            ReadBackground.SetActive(false);
            SelectedBackground.SetActive(false);
        }

    }
}
