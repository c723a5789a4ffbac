/*
 * Registers the handlers for three server message ids and sends the boss info request. Decoded
 * replies go into the BloodBossModel singleton, and an info reply also notifies BossRemindMode.
 * Request and replies share no state in this class: every message is read into a fresh proto
 * object and handed on.
 */
using com.game;
using com.game.module.test;
using com.net.interfaces;
using System.IO;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BloodBossControl : BaseControl<BloodBossControl>
{
    #region 网络消息

    protected override void NetListener()
    {
        base.NetListener();

        AppNet.main.addCMD(2113u, Fun_8_65);
        AppNet.main.addCMD(41729u, Fun_163_1);
        AppNet.main.addCMD(41731u, Fun_163_3);
    }

    #endregion

    #region 请求

    public void RequestBloodBossInfo()
    {
        // The request carries no fields; the stream built by the proto writer is sent unchanged.
        MemoryStream ms = Proto.Module_163.write_163_1();
        AppNet.gameNet.send(ms);
    }

    #endregion

    #region 响应

    void Fun_8_65(INetData receiveData)
    {
    }

    void Fun_163_1(INetData receiveData)//Boss血池信息
    {
        Proto.AbyssBossInfoMsg_163_1 msg = new Proto.AbyssBossInfoMsg_163_1();
        msg.read(receiveData.GetMemoryStream());
        // The model is updated before BossRemindMode is told, so the stored info is already
        // current when OnBossInfoInit runs.
        Singleton<BloodBossModel>.Instance.UpdateBloodBossInfo(msg);
        Singleton<BossRemindMode>.Instance.OnBossInfoInit(BossRemindMode.BossType.BloodBoss);
    }

    void Fun_163_2(INetData receiveData)//Boss血池掉落记录
    {
        Proto.AbyssBossDropLogMsg_163_2 msg = new Proto.AbyssBossDropLogMsg_163_2();
        msg.read(receiveData.GetMemoryStream());
    }

    void Fun_163_3(INetData receiveData)//Boss血池  归属信息
    {
        Proto.AbyssBossOwnerInfoMsg_163_3 msg = new Proto.AbyssBossOwnerInfoMsg_163_3();
        msg.read(receiveData.GetMemoryStream());
        // Only the owner's role id is kept; the model then raises UPDATE_BLOODBOSS_BELONGER.
        Singleton<BloodBossModel>.Instance.UpdateBelonger(msg.roleId);
    }

    #endregion
}
