using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.Mail
{
    /// <summary>
    /// Mail commands: the server announcements (10-54).
    /// </summary>
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(2614, Fun_10_54);//10-54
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
