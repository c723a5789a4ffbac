/*
 * Sends the equipment star activation request and registers handlers for two server replies. An
 * activation reply with a nonzero code only shows the error; otherwise it, like the star info
 * message, passes the plan and slot data into the EquipStarMode singleton.
 */
using Proto;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using com.net;

public class EquipStarControl : BaseControl<EquipStarControl>
{
    #region 网络处理
    protected override void NetListener()
    {
        AppNet.main.addCMD(Module_14.SMELTACTIVESTAR_14_51, Fun_14_51);
        AppNet.main.addCMD(Module_14.SMELTACTIVESTARINFO_14_52, Fun_14_52);
    }

    /// <summary>
    /// 装备星级激活协议
    /// </summary>
    /// <param name="selectId">方案id</param>
    /// <param name="id">激活格子id，从0开始</param>
    public void Sen_14_51(byte selectId, byte id)
    {
        // The writer takes the slot id first and the plan id second, the reverse of this method's
        // parameter order.
        MemoryStream tream = Module_14.write_14_51(id, selectId);
        AppNet.gameNet.send(tream);
    }

    void Fun_14_51(INetData receiveData)
    {
        SmeltActiveStarMsg_14_51 resp = new SmeltActiveStarMsg_14_51();
        resp.read(receiveData.GetMemoryStream());
        // Any nonzero code is a failure, and the model is left untouched.
        if(resp.code != 0)
        {
            ErrorCodeManager.ShowError(resp.code);
            return;
        }
        Singleton<EquipStarMode>.Instance.UpdateStar(resp.selectId, resp.id);
    }

    void Fun_14_52(INetData receiveData)
    {
        SmeltActiveStarInfoMsg_14_52 resp = new SmeltActiveStarInfoMsg_14_52();
        resp.read(receiveData.GetMemoryStream());
        // This info message carries no result code, so its plan list is always applied.
        Singleton<EquipStarMode>.Instance.UpdateStar(resp.selectList, resp.id);
    }

    #endregion
}
