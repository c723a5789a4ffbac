/*
 * Sends board requests by id; Func_20_1 passes a reply with code 0 to TopListModel and shows the
 * error for any other code.
 */
using System.IO;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

[System.Obsolete("废弃，新版RankControl")]
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TopListControl : BaseControl<TopListControl>
{
    public uint m_type = 1;

    protected override void NetListener()
    {
        base.NetListener();
    }
    private void Func_20_1(INetData receiveData)
    {
        RankInfoMsg_20_1 msg = new RankInfoMsg_20_1();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<TopListModel>.Instance.UpdateRankInfo(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// rankID goes into the outgoing packet as given.
    /// </summary>
    public void GetRankInfo(ushort rankID)
    {
        MemoryStream stream = Proto.Module_20.write_20_1(rankID);
        AppNet.gameNet.send(stream);
    }
}
