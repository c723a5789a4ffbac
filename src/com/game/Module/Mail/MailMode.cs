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
    /// code 3: the red-dot tip changed.
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public readonly int UPDATE_NOTICE = 2;
        public readonly int UPDATE_TIPS = 3;

        public MailInfoVo MailInfoVo = new MailInfoVo();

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
            ShowTips = tipsStarted && IsOpenFirstGongGao;
            DataUpdate(UPDATE_TIPS);
        }
    }
}
