/*
 * Links the clan war's server messages to FamilyWarModel. NetListener binds each command id to a
 * Fun_55_x handler. Each handler decodes its payload from the data's memory stream into the
 * matching message type and hands it to one model update. The Request_55_x methods only write a
 * request with no arguments through Module_55 and send it. Nothing waits for an answer, and any
 * answer reaches the model only through the registered handlers. The clan war views read from the
 * model and redraw when it raises dataUpdated.
 */
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

/// <summary>
/// The clan war: sends the 55_x requests (bare, Module_55) and passes the 55_x replies to
/// FamilyWarModel.
/// </summary>
public class FamilyWarControl : BaseControl<FamilyWarControl>
{
    protected override void NetListener()
    {
        // Command id = 55 * 256 + message.
        AppNet.main.addCMD(14081u, Fun_55_1);
        // 14082 is 14080 + 2, so every id here ends in its message number. For example, 14092 is
        // 55_12.
        AppNet.main.addCMD(14082u, Fun_55_2);
        AppNet.main.addCMD(14083u, Fun_55_3);
        AppNet.main.addCMD(14084u, Fun_55_4);
        AppNet.main.addCMD(14085u, Fun_55_5);
        // 14088 is 14080 + 8, so this binds message 55_8.
        AppNet.main.addCMD(14088u, Fun_55_8);
        AppNet.main.addCMD(14089u, Fun_55_9);
        AppNet.main.addCMD(14090u, Fun_55_10);
        AppNet.main.addCMD(14091u, Fun_55_11);
        AppNet.main.addCMD(14092u, Fun_55_12);
    }

    /// <summary>
    /// Called once at launch by AppFacde. The handlers are registered when the control is
    /// created; the war state (55_1) is pushed by the server.
    /// </summary>
    public void Init()
    {
    }

    public void Request_55_1()
    {
        // Sent with no arguments. The state later arrives through the handler bound to 14081.
        AppNet.gameNet.send(Module_55.write_55_1());
    }

    public void Request_55_2()
    {
        AppNet.gameNet.send(Module_55.write_55_2());
    }

    public void Request_55_6()
    {
        AppNet.gameNet.send(Module_55.write_55_6());
    }

    public void Request_55_7()
    {
        AppNet.gameNet.send(Module_55.write_55_7());
    }

    public void Request_55_8()
    {
        AppNet.gameNet.send(Module_55.write_55_8());
    }

    public void Request_55_10()
    {
        AppNet.gameNet.send(Module_55.write_55_10());
    }

    public void Request_55_12()
    {
        AppNet.gameNet.send(Module_55.write_55_12());
    }

    private void Fun_55_1(INetData data)
    {
        GuildWarStateMsg_55_1 msg = new GuildWarStateMsg_55_1();
        msg.read(data.GetMemoryStream());
        // The whole decoded state message goes to the model, which the match list view reads from.
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_1(msg);
    }

    private void Fun_55_2(INetData data)
    {
        GuildWarApplyMsg_55_2 msg = new GuildWarApplyMsg_55_2();
        msg.read(data.GetMemoryStream());
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_2(msg);
    }

    private void Fun_55_3(INetData data)
    {
        GuildWarLiveInfoMsg_55_3 msg = new GuildWarLiveInfoMsg_55_3();
        msg.read(data.GetMemoryStream());
        // The full live-info message goes to UpdateWarInfo, while 55_4 below goes to
        // UpdateSingleWarInfo instead.
        Singleton<FamilyWarModel>.Instance.UpdateWarInfo(msg);
    }

    private void Fun_55_4(INetData data)
    {
        GuildWarLiveUpdateMsg_55_4 msg = new GuildWarLiveUpdateMsg_55_4();
        msg.read(data.GetMemoryStream());
        Singleton<FamilyWarModel>.Instance.UpdateSingleWarInfo(msg);
    }

    private void Fun_55_5(INetData data)
    {
        GuildWarResultMsg_55_5 msg = new GuildWarResultMsg_55_5();
        msg.read(data.GetMemoryStream());
        // The decoded war result is passed straight to UpdateResult.
        Singleton<FamilyWarModel>.Instance.UpdateResult(msg);
    }

    private void Fun_55_8(INetData data)
    {
        GuildWarApplyListMsg_55_8 msg = new GuildWarApplyListMsg_55_8();
        msg.read(data.GetMemoryStream());
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_8(msg);
    }

    private void Fun_55_9(INetData data)
    {
        GuildWarApplyGuildMsg_55_9 msg = new GuildWarApplyGuildMsg_55_9();
        msg.read(data.GetMemoryStream());
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_9(msg);
    }

    private void Fun_55_10(INetData data)
    {
        GuildWarRankMsg_55_10 msg = new GuildWarRankMsg_55_10();
        msg.read(data.GetMemoryStream());
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_10(msg);
    }

    private void Fun_55_11(INetData data)
    {
        GuildWarBetMsg_55_11 msg = new GuildWarBetMsg_55_11();
        msg.read(data.GetMemoryStream());
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_11(msg);
    }

    /// <summary>
    /// Cheering for the guild succeeded; the reply carries no fields.
    /// </summary>
    private void Fun_55_12(INetData data)
    {
        // Unlike the other handlers, this one decodes no message and calls the model update
        // without arguments.
        Singleton<FamilyWarModel>.Instance.UpdateMsg_55_12();
    }
}
