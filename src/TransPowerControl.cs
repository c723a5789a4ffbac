/*
 * Connects the TransPower feature to the network. NetListener registers seven handlers, for
 * commands 37121 through 37127, and each handler decodes its message from the packet's memory
 * stream. Handlers that carry state pass the message to TransPowerMode.Instance. Reply handlers
 * show ErrorCodeManager's error for a non-zero code and stop there. The requset methods build
 * outgoing streams with Module_145 and send them on AppNet.gameNet.
 */
using Proto;
using System.IO;
using com.game;
using com.net.interfaces;
using com.game.module.test;
using com.game.Public.Message;

[XLua.Hotfix]
public class TransPowerControl : BaseControl<TransPowerControl>
{
    protected override void NetListener()
    {
        AppNet.main.addCMD(37121, Fun_145_1);
        AppNet.main.addCMD(37122, Fun_145_2);
        AppNet.main.addCMD(37123, Fun_145_3);
        AppNet.main.addCMD(37124, Fun_145_4);
        AppNet.main.addCMD(37125, Fun_145_5);
        AppNet.main.addCMD(37126, Fun_145_6);
        AppNet.main.addCMD(37127, Fun_145_7);
    }

    private void Fun_145_1(INetData data)
    {
        TransPowerInfoMsg_145_1 msg = new TransPowerInfoMsg_145_1();
        msg.read(data.GetMemoryStream());
        TransPowerMode.Instance.UpdateTimes(msg);
    }

    public void requset2(ulong id)
    {
        MemoryStream ms = Module_145.write_145_2(id);
        AppNet.gameNet.send(ms);
    }

    private void Fun_145_2(INetData data)
    {
        TransPowerInviteMsg_145_2 msg = new TransPowerInviteMsg_145_2();
        msg.read(data.GetMemoryStream());
        // A non-zero code means failure: the error is shown and the success message is skipped.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        MessageManager.Show("邀请成功");
    }

    private void Fun_145_3(INetData data)
    {
        TransPowerRecvInviteMsg_145_3 msg = new TransPowerRecvInviteMsg_145_3();
        msg.read(data.GetMemoryStream());
        TransPowerMode.Instance.UpdateApply(msg);
    }

    public void requset4(ulong id, bool answer)
    {
        MemoryStream ms = Module_145.write_145_4(id, answer);
        AppNet.gameNet.send(ms);
    }

    /// <summary>
    /// Only failures give feedback. A zero code does nothing here.
    /// </summary>
    private void Fun_145_4(INetData data)
    {
        TransPowerReplyMsg_145_4 msg = new TransPowerReplyMsg_145_4();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
    }

    public void requset5()
    {
        MemoryStream ms = Module_145.write_145_5();
        AppNet.gameNet.send(ms);
    }

    private void Fun_145_5(INetData data)
    {
        TransPowerStartMsg_145_5 msg = new TransPowerStartMsg_145_5();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // The mode is updated only on success, so its type keeps its old value after a failure.
        TransPowerMode.Instance.UpdateStart(msg);
    }

    private void Fun_145_6(INetData data)
    {
        TransPowerStateMsg_145_6 msg = new TransPowerStateMsg_145_6();
        msg.read(data.GetMemoryStream());
        TransPowerMode.Instance.UpdateState(msg);
    }

    private void Fun_145_7(INetData data)
    {
        TransPowerRecvReplyMsg_145_7 msg = new TransPowerRecvReplyMsg_145_7();
        msg.read(data.GetMemoryStream());
        // On acceptance, the responder's id is stored on the mode, and UpdateTimes reuses it for a
        // repeat invite. On refusal, a message is shown and nothing else changes.
        if (msg.answer)
        {
            TransPowerMode.Instance.id = msg.id;
            MessageManager.Show(string.Format("{0}同意了你的邀请", msg.name));
        }
        else
        {
            MessageManager.Show(string.Format("{0}沉醉于冒险世界，无暇传功", msg.name));
        }
    }
}
