/*
 * Registers a handler for each of four server command ids. Each handler decodes its payload into a
 * message object and hands it to a model singleton. The send methods write request streams from
 * Module_138 and send them. DragonBallModel passes the enter-count message on to listeners as
 * update code 1.
 */
using Proto;
using System.IO;
using com.net.interfaces;
using com.net;
using com.game;
using com.game.module.test;
using XLua;
[Hotfix(HotfixFlag.Stateless)]
public class DragonBallControl : com.game.module.test.BaseControl<DragonBallControl>
{
    public ushort ballIndex;
    public ushort remainTimes;
    public ushort totalTimes;
    protected override void NetListener()
    {
        base.NetListener();
        AppNet.main.addCMD(35329, Fun_138_1);
        AppNet.main.addCMD(35330, Fun_138_2);
        AppNet.main.addCMD(35331, Fun_138_3);
        AppNet.main.addCMD(35332, Fun_138_4);
    }

    void Fun_138_2(INetData receiveData)
    {
        DragonBallSnatchDragonBallMsg_138_2 msg = new DragonBallSnatchDragonBallMsg_138_2();
        msg.read(receiveData.GetMemoryStream());
        DragonBallBattleModel.Instance.InitDragonBallInfo(msg);
    }

    void Fun_138_3(INetData receiveData)
    {
        DragonBallSnatchDragonBallUpdateMsg_138_3 msg = new DragonBallSnatchDragonBallUpdateMsg_138_3();
        msg.read(receiveData.GetMemoryStream());
        DragonBallBattleModel.Instance.UpdateOneDragon(msg);
    }

    void Fun_138_4(INetData receiveData)
    {
        // The payload is not read; receiving this command alone clears the ball state.
        DragonBallBattleModel.Instance.ClearDragonBall();
    }

    void Fun_138_1(INetData receiveData)
    {
        DragonBallSnatchInfoMsg_138_1 msg = new DragonBallSnatchInfoMsg_138_1();
        msg.read(receiveData.GetMemoryStream());

        Singleton<DragonBallModel>.Instance.UpdateEnterNumInfo(msg);
    }

    public void GetEnterNum()
    {
        // The reply arrives through Fun_138_1, which passes it to DragonBallModel.
        MemoryStream stream = Module_138.write_138_1();
        AppNet.gameNet.send(stream);
    }

    public void GetDragonBallNum()
    {
        // The reply arrives through Fun_138_2, which passes it to
        // DragonBallBattleModel.InitDragonBallInfo.
        MemoryStream stream=Module_138.write_138_2();
        AppNet.gameNet.send(stream);
    }
}
[Hotfix(HotfixFlag.Stateless)]
public class DragonBallModel : BaseMode<DragonBallModel>
{
    public const int UpdateEnterNum = 1;
    public void UpdateEnterNumInfo(DragonBallSnatchInfoMsg_138_1 msg)
    {
        DataUpdateWithParam(UpdateEnterNum, msg);
    }
}
