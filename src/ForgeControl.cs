/*
 * Routes forge network traffic between the server and the forge and alchemy modes. NetListener
 * registers two handlers by command code. Fun_14_2 decodes the equipment-position message and
 * hands it to ForgeMode. Fun_14_49 decodes the forge result and either shows the error and raises
 * ForgeMode's error event, or refreshes AlchemyMode and shows a success toast. Request_14_49
 * encodes a position and suit and sends them as the forge request.
 */
using System.IO;
using com.net.interfaces;
/// <summary>
/// 熔炉控制器
/// </summary>
using Proto;
using com.game.Public.Message;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ForgeControl : BaseControl<ForgeControl> {
    public ForgeControl() {
    }
    protected override void NetListener() {
        base.NetListener();
        // Each handler is tied to its own command code here, so a new protocol handler has to be
        // registered in this method too.
        com.game.AppNet.main.addCMD(3586, Fun_14_2);
        com.game.AppNet.main.addCMD(3633, Fun_14_49);
    }

    public void Init() {
    }
    #region 协议监听函数
    private void Fun_14_2(INetData receiveData) {
        SmeltGetEquipInfoMsg_14_2 msg = new SmeltGetEquipInfoMsg_14_2();
        msg.read(receiveData.GetMemoryStream());
        ForgeMode.Instance.UpdateMsg_14_2(msg);
    }

     /// <summary>
    /// 打造回包
    /// </summary>
    /// <param name="receiveData">Receive data.</param>
    private void Fun_14_49(INetData receiveData) {
        SmeltPrefixMsg_14_49 msg = new SmeltPrefixMsg_14_49();
        msg.read(receiveData.GetMemoryStream());
        // A non-zero code means the forge failed: the error text comes from ErrorCodeManager and
        // forge views get UPDATE_FORGE_ERROR. Only on success is AlchemyMode notified.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            ForgeMode.Instance.DataUpdate(ForgeMode.Instance.UPDATE_FORGE_ERROR);
        }
        else
        {
            AlchemyMode.Instance.DataUpdate(1);
            MessageManager.Show("打造成功", MessageManager.ShowType.FAST);
        }
    }
    #endregion

    #region 请求协议
    /// <summary>
    /// 打造
    /// </summary>
    public void Request_14_49(byte pos, byte suitId) {
        MemoryStream stream = Module_14.write_14_49(pos, suitId);
        com.game.AppNet.gameNet.send(stream);
    }
    #endregion
}
