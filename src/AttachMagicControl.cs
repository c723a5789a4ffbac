/*
 * Sends the hole-opening request and handles its reply, which NetListener registers. A nonzero
 * reply code is shown as an error; otherwise AttachMagicMode raises its update event, so listeners
 * refresh only after a successful reply.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using Proto;
using com.net;
using com.game.Public.Message;

class AttachMagicControl : BaseControl<AttachMagicControl>
{
    protected override void NetListener()
    {
        //开孔返回
        AppNet.main.addCMD(3634, Fun_14_50);
    }

    /// <summary>
    /// 开孔返回
    /// </summary>
    private void Fun_14_50(com.net.interfaces.INetData receiveData)
    {
        SmeltEnchantMsg_14_50 msg = new SmeltEnchantMsg_14_50();
        msg.read(receiveData.GetMemoryStream());
        // Any nonzero code ends handling here, so no update event is raised for a failed request.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        AttachMagicMode.Instance.UpdateInfo();
    }

    /// <summary>
    /// 开孔改造
    /// </summary>
    public void Request_14_50(uint id, byte index, uint materialId)
    {
        System.IO.MemoryStream msg = Proto.Module_14.write_14_50(id, index, materialId);
        AppNet.gameNet.send(msg);
    }
}
