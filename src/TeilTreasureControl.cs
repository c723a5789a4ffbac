/*
 * Handles the five module-165 commands in both directions. NetListener binds each incoming command
 * on AppNet.main to a handler, and each handler decodes a fresh message from the packet's stream
 * and passes the result to the TeilTreasureModel singleton. The Request methods build their
 * outgoing streams with Module_165 and send them through AppNet.gameNet. The handlers for 2 to 5
 * check a result code first, while the info reply for 1 goes to the model without any check.
 */
using System.IO;
using com.game;
using com.game.cmd;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

/// <summary>
/// The treasure event's requests (module 165); their answers go to TeilTreasureModel. A request
/// the server refuses shows its error code and changes nothing.
/// </summary>
public class TeilTreasureControl : BaseControl<TeilTreasureControl>
{
    /// <summary>
    /// Each of CMD_165_1 to CMD_165_5 gets exactly one handler here, and every handler builds its
    /// own new message object, so no decoded state is shared between replies.
    /// </summary>
    protected override void NetListener()
    {
        AppNet.main.addCMD(CMD.CMD_165_1, Fun_165_1);
        AppNet.main.addCMD(CMD.CMD_165_2, Fun_165_2);
        AppNet.main.addCMD(CMD.CMD_165_3, Fun_165_3);
        AppNet.main.addCMD(CMD.CMD_165_4, Fun_165_4);
        AppNet.main.addCMD(CMD.CMD_165_5, Fun_165_5);
    }

    private void Fun_165_1(INetData data)
    {
        TeilTreasureInfoMsg_165_1 msg = new TeilTreasureInfoMsg_165_1();
        msg.read(data.GetMemoryStream());
        // There is no code check here, so every info reply reaches UpdateInfo as a whole message.
        Singleton<TeilTreasureModel>.Instance.UpdateInfo(msg);
    }

    private void Fun_165_2(INetData data)
    {
        TeilTreasureOpenMsg_165_2 msg = new TeilTreasureOpenMsg_165_2();
        msg.read(data.GetMemoryStream());
        // Zero means success. Any other value goes to ErrorCodeManager, and the early return skips
        // UpdateOpened.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<TeilTreasureModel>.Instance.UpdateOpened();
    }

    private void Fun_165_3(INetData data)
    {
        TeilTreasureJoinMsg_165_3 msg = new TeilTreasureJoinMsg_165_3();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<TeilTreasureModel>.Instance.UpdateJoined();
    }

    private void Fun_165_4(INetData data)
    {
        TeilTreasureBoxMsg_165_4 msg = new TeilTreasureBoxMsg_165_4();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // Only the box id from the reply reaches the model, not the whole message.
        Singleton<TeilTreasureModel>.Instance.UpdateBox(msg.boxId);
    }

    private void Fun_165_5(INetData data)
    {
        TeilTreasureTaskMsg_165_5 msg = new TeilTreasureTaskMsg_165_5();
        msg.read(data.GetMemoryStream());
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // The model gets the event id and the score as two separate values, and only when code is
        // zero.
        Singleton<TeilTreasureModel>.Instance.UpdateTask(msg.eventId, msg.score);
    }

    //请求界面信息
    public void Request_165_1()
    {
        // write_165_1 takes no arguments, so this request carries only what Module_165 writes for
        // the command.
        MemoryStream ms = Module_165.write_165_1();
        AppNet.gameNet.send(ms);
    }

    //请求填充卡片: opens the event for the whole server
    public void Request_165_2()
    {
        MemoryStream ms = Module_165.write_165_2();
        AppNet.gameNet.send(ms);
    }

    //请求充值回调: joins the opened event
    public void Request_165_3()
    {
        MemoryStream ms = Module_165.write_165_3();
        AppNet.gameNet.send(ms);
    }

    //请求开宝箱: claims the path box with this reward id
    public void Request_165_4(uint boxId)
    {
        // boxId goes straight to write_165_4 without any range check, so whatever value the caller
        // passes is sent.
        MemoryStream ms = Module_165.write_165_4(boxId);
        AppNet.gameNet.send(ms);
    }

    //请求直接领取宝箱: claims the score of this treasure task
    public void Request_165_5(uint eventId)
    {
        // eventId goes to write_165_5 unchecked, in the same way as boxId in the request above.
        MemoryStream ms = Module_165.write_165_5(eventId);
        AppNet.gameNet.send(ms);
    }
}
