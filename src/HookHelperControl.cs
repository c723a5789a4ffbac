/*
 * Network controller for the hook-helper module. It registers a handler for each incoming command
 * id it listens to. Each handler reads the payload into its message type and then either updates
 * HookHelperModel or opens a view. The Request methods serialize through Module_171 and send over
 * gameNet. Init fetches the full helper info, which the model needs before later partial updates
 * take effect.
 */
using System.IO;
using com.net.interfaces;
using Proto;
using static com.game.AppNet;
using com.game.module.test;
using com.game.Public.Message;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class HookHelperControl : BaseControl<HookHelperControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        com.game.AppNet.main.addCMD(43777u, Func_171_1);
        com.game.AppNet.main.addCMD(43778u, Func_171_2);
        com.game.AppNet.main.addCMD(43779u, Func_171_3);
        com.game.AppNet.main.addCMD(43782u, Func_171_6);
        com.game.AppNet.main.addCMD(43783u, Func_171_7);
        com.game.AppNet.main.addCMD(43784u, Func_171_8);
    }
    #region init
    public void Init()
    {
        // The model ignores open-state, close-state and toggle updates until this info reply has
        // filled its cache.
        Requet_171_1();
    }
    #endregion

    #region 请求挂机助手信息
    public void Requet_171_1()
    {
        MemoryStream ms = Module_171.write_171_1();
        gameNet.send(ms);
    }
    private void Func_171_1(INetData receiveData)
    {        
        HelperInfoMsg_171_1 renWu = new HelperInfoMsg_171_1();
        renWu.read(receiveData.GetMemoryStream());

        Singleton<HookHelperModel>.Instance.UpdateMsg_171_1(renWu);
    }
    #endregion

    #region 挂机助手 开启 续费
    public void Requet_171_2()
    {
        MemoryStream ms = Module_171.write_171_2();
        gameNet.send(ms);
    }
    private void Func_171_2(INetData receiveData)
    {
        HelperOpenMsg_171_2 renWu = new HelperOpenMsg_171_2();
        renWu.read(receiveData.GetMemoryStream());

        // Code 0 means success and updates the model. Any other code is shown through
        // ErrorCodeManager, and the model is left unchanged.
        if (renWu.code == 0)
        {
            Singleton<HookHelperModel>.Instance.UpdateMsg_171_2(renWu);
        }
        else
        {
            ErrorCodeManager.ShowError(renWu.code);
        }
    }
    #endregion

    #region 
    private void Func_171_3(INetData receiveData)
    {
        HelperTryMsg_171_3 renWu = new HelperTryMsg_171_3();
        renWu.read(receiveData.GetMemoryStream());

        // The trial reply also opens the tips view, which links to the helper settings.
        Singleton<HookHelperModel>.Instance.UpdateMsg_171_3(renWu.lastTime);
        Singleton<HookHelperTipsView>.Instance.OpenView();
    }
    #endregion

    #region 171_4
    public void Requet_171_4(uint timerId)
    {
        MemoryStream ms = Module_171.write_171_4(timerId);
        gameNet.send(ms);
    }
    private void Func_171_4(INetData receiveData)
    {
        
    }
    #endregion

    #region 171_5
    public void Requet_171_5(uint timerId)
    {
        MemoryStream ms = Module_171.write_171_5(timerId);
        gameNet.send(ms);
    }
    private void Func_171_5(INetData receiveData)
    {
        
    }
    #endregion

    #region 171_6
    private void Func_171_6(INetData receiveData)
    {
        HelperCloseMsg_171_6 renWu = new HelperCloseMsg_171_6();
        renWu.read(receiveData.GetMemoryStream());

        Singleton<HookHelperModel>.Instance.UpdateMsg_171_6(renWu.state);
    }
    #endregion

    #region 171_7 挂机助手 出现提醒
    private void Func_171_7(INetData receiveData)
    {
        HelperBossAutoMsg_171_7 msg = new HelperBossAutoMsg_171_7();
        msg.read(receiveData.GetMemoryStream());
        // msg.id is used by the pop-up as a boss config id, and msg.time as its countdown in
        // seconds.
        Singleton<AutoJoinBossCopyTipsView>.Instance.OpenView(msg.type,msg.id, msg.time, msg.timerId);
    }
    #endregion

    #region 设置玩法开启关闭状态
    /// <summary>
    /// The reply carries the changed key/value pairs, which the model merges into its cached list.
    /// </summary>
    public void Request_171_8(byte type,byte isOpen)
    {
        MemoryStream ms = Module_171.write_171_8(type, isOpen);
        gameNet.send(ms);
    }
    private void Func_171_8(INetData receiveData)
    {
        HelperChangeStateMsg_171_8 renWu = new HelperChangeStateMsg_171_8();
        renWu.read(receiveData.GetMemoryStream());
        // Same success rule as the open/renew reply: only code 0 reaches the model.
        if(renWu.code == 0)
        {
            Singleton<HookHelperModel>.Instance.UpdateMsg_171_8(renWu.list);
        }
        else
        {
            ErrorCodeManager.ShowError(renWu.code);
        }       
    }
    #endregion

}
