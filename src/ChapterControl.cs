/*
 * Routes the chapter module's network traffic. NetListener binds three server commands to
 * handlers. Each handler decodes its message from the data's memory stream and passes the result
 * to ChapterMode. The two Request methods only write and send a request through Module_150, and
 * the outcome comes back later through Fun_150_2 or Fun_150_6. Those two handlers change the mode
 * only on a zero result code.
 */
using com.game;
using com.game.cmd;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

/// <summary>
/// The chapter (trial) rewards' requests; the replies go to ChapterMode.
/// </summary>
public class ChapterControl : BaseControl<ChapterControl>
{
    protected override void NetListener()
    {
        // The 150_1 info has no result code, so it is always forwarded in full to UpdateInfo.
        AppNet.main.addCMD(CMD.CMD_150_1, Fun_150_1);
        AppNet.main.addCMD(CMD.CMD_150_2, Fun_150_2);
        AppNet.main.addCMD(CMD.CMD_150_6, Fun_150_6);
    }

    private void Fun_150_1(INetData data)
    {
        MainChapterInfoMsg_150_1 msg = new MainChapterInfoMsg_150_1();
        msg.read(data.GetMemoryStream());
        Singleton<ChapterMode>.Instance.UpdateInfo(msg);
    }

    private void Fun_150_2(INetData data)
    {
        MainChapterGetRewardMsg_150_2 msg = new MainChapterGetRewardMsg_150_2();
        msg.read(data.GetMemoryStream());
        // Code 0 marks success, and only then is the target id marked as claimed. Any other code
        // is shown to the player, and the mode is left as it was.
        if (msg.code == 0)
        {
            Singleton<ChapterMode>.Instance.UpdateGetReward(msg.id);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    private void Fun_150_6(INetData data)
    {
        MainChapterActivateMsg_150_6 msg = new MainChapterActivateMsg_150_6();
        msg.read(data.GetMemoryStream());
        if (msg.code == 0)
        {
            // The reply names no chapter, so UpdateActivate is called without an argument.
            Singleton<ChapterMode>.Instance.UpdateActivate();
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// Claims the reward of one chapter target.
    /// </summary>
    public void Request_150_2(ushort id)
    {
        // The call returns at once, and the result arrives as reply 150_2 in Fun_150_2.
        AppNet.gameNet.send(Module_150.write_150_2(id));
    }

    /// <summary>
    /// Claims a chapter's reward.
    /// </summary>
    public void Request_150_6(byte chapter)
    {
        AppNet.gameNet.send(Module_150.write_150_6(chapter));
    }
}
