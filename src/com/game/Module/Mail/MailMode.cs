using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using Com.Game.Module.Mail;
using PCustomDataType;
using Proto;

namespace com.game.module.Mail
{
    /// <summary>
    /// Mail state and the server announcements (GongGao). Code 2: the announcements changed;
    /// code 3: the red-dot tip changed; code 5: the mail list changed; code 6: a mail was read or
    /// its attachment claimed.
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public readonly int UPDATE_NOTICE = 2;
        public readonly int UPDATE_TIPS = 3;
        public readonly int UPDATE_MAIL_LIST = 5;
        public readonly int UPDATE_MAIL_STATE = 6;

        public MailInfoVo MailInfoVo = new MailInfoVo();

        public MailBoxListVo MailBoxListVo = new MailBoxListVo();

        /// <summary>
        /// The mail last read: its text and attached goods.
        /// </summary>
        public PMail CurMail;

        /// <summary>
        /// The announcements, newest first as the server sends them.
        /// </summary>
        public List<MailNotice> NoticeList = new List<MailNotice>();

        /// <summary>
        /// True until the announcements have been shown once this session.
        /// </summary>
        public bool IsFirst = true;

        private bool tipsStarted;

        /// <summary>
        /// There is an announcement the player has not read, so the mail view opens on it first.
        /// </summary>
        public bool IsOpenFirstGongGao
        {
            get { return NoticeList.Exists(o => !o.isRead); }
        }

        /// <summary>
        /// Asks the server for the announcements (10-54).
        /// </summary>
        public void GetGongGaoInfo()
        {
            MemoryStream stream = Module_10.write_10_54();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Asks the server for the mail list (10-12).
        /// </summary>
        public void GetMailList()
        {
            AppNet.gameNet.send(Module_10.write_10_12());
        }

        /// <summary>
        /// Asks the server for a mail's text and attachments (10-13).
        /// </summary>
        public void ReadMail(uint id)
        {
            AppNet.gameNet.send(Module_10.write_10_13(id));
        }

        /// <summary>
        /// Asks the server for a mail's attachment (10-14).
        /// </summary>
        public void GetAttachment(uint id)
        {
            AppNet.gameNet.send(Module_10.write_10_14(id));
        }

        public PMailBasicInfo GetMail(uint id)
        {
            return MailBoxListVo.MailList.Find(o => o.id == id);
        }

        /// <summary>
        /// The regular view is emptied before the new list replaces the old one, so it is built
        /// again from the new rows only.
        /// </summary>
        public void SetMailList(uint totalCount, List<PMailBasicInfo> list)
        {
            MailBoxListVo.Clear(1);
            MailBoxListVo.TotalCount = totalCount;
            MailBoxListVo.MailList = list;
            MailInfoVo.MailIdList = list.ConvertAll(o => o.id);
            MailInfoVo.SelectMail.RemoveAll(id => !MailInfoVo.MailIdList.Contains(id));
            DataUpdate(UPDATE_MAIL_LIST);
            UpdateTips();
        }

        public void SetMailRead(PMail mail)
        {
            CurMail = mail;
            PMailBasicInfo info = GetMail(mail.id);
            if (info != null)
            {
                info.status = (byte)MailConst.readStatus.AleadyRead;
            }
            DataUpdate(UPDATE_MAIL_STATE);
            UpdateTips();
        }

        public void SetAttachmentGot(uint id)
        {
            PMailBasicInfo info = GetMail(id);
            if (info != null)
            {
                info.type = (uint)MailConst.attachStatus.HasGetAttachment;
            }
            DataUpdate(UPDATE_MAIL_STATE);
            UpdateTips();
        }

        /// <summary>
        /// Keeps the read flag of announcements already known; new ones arrive unread.
        /// </summary>
        public void SetNotices(List<PMailNotice> list)
        {
            List<MailNotice> notices = new List<MailNotice>();
            foreach (PMailNotice p in list)
            {
                MailNotice old = NoticeList.Find(o => o.id == p.id);
                notices.Add(new MailNotice(p, old != null && old.isRead));
            }
            NoticeList = notices;
            DataUpdate(UPDATE_NOTICE);
            UpdateTips();
        }

        public void ReadNotice(uint id)
        {
            MailNotice notice = NoticeList.Find(o => o.id == id);
            if (notice != null && !notice.isRead)
            {
                notice.isRead = true;
                UpdateTips();
            }
        }

        /// <summary>
        /// The main view starts showing the mail red dot; from now on it follows the unread
        /// announcements.
        /// </summary>
        public void StartTips()
        {
            tipsStarted = true;
            UpdateTips();
        }

        private void UpdateTips()
        {
            ShowTips = tipsStarted && (IsOpenFirstGongGao || MailBoxListVo.MailList.Exists(o =>
                o.status == (byte)MailConst.readStatus.UnRead || o.type == (uint)MailConst.attachStatus.HasAttachment));
            DataUpdate(UPDATE_TIPS);
        }
    }
}
