/*
 * Turns four server replies into MailModel updates: the mail list, one mail read, a claimed
 * attachment and the announcements. Each handler follows the same steps. It builds the message,
 * reads it from the packet stream and passes the decoded fields to the MailMode singleton.
 * Handlers run only for the command ids registered in NetListener.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.Mail
{
    /// <summary>
    /// Mail commands: the mail list (10-12), a mail read (10-13), an attachment claimed (10-14) and
    /// the server announcements (10-54).
    /// </summary>
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            // Each command id packs module and sub-command as module*256+sub. For example,
            // 10*256+12 = 2572, and 10*256+54 = 2614 for the announcements.
            AppNet.main.addCMD(2572, Fun_10_12);//10-12
            AppNet.main.addCMD(2573, Fun_10_13);//10-13
            AppNet.main.addCMD(2574, Fun_10_14);//10-14
            AppNet.main.addCMD(2614, Fun_10_54);//10-54
        }

        //邮件列表
        private void Fun_10_12(INetData data)
        {
            MailListMsg_10_12 msg = new MailListMsg_10_12();
            msg.read(data.GetMemoryStream());
            Singleton<MailMode>.Instance.SetMailList(msg.totalCount, msg.list);
        }

        //读取邮件
        private void Fun_10_13(INetData data)
        {
            MailReadMsg_10_13 msg = new MailReadMsg_10_13();
            msg.read(data.GetMemoryStream());
            Singleton<MailMode>.Instance.SetMailRead(msg.mail);
        }

        //领取附件
        private void Fun_10_14(INetData data)
        {
            MailAttachMsg_10_14 msg = new MailAttachMsg_10_14();
            msg.read(data.GetMemoryStream());
            // A nonzero code means the server refused the claim. The error is shown and the method
            // returns early, so MailMode is never told about that id.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MailMode>.Instance.SetAttachmentGot(msg.id);
        }

        //公告
        private void Fun_10_54(INetData data)
        {
            ChatNoticeInfoMsg_10_54 msg = new ChatNoticeInfoMsg_10_54();
            msg.read(data.GetMemoryStream());
            Singleton<MailMode>.Instance.SetNotices(msg.list);
        }
    }
}
