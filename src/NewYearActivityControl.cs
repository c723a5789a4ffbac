/*
 * Registers the network handlers for the new-year activity and sends its requests. Each request
 * method writes a message through Module_29 or Module_154 and sends it on the game connection.
 * Replies arrive later on the handler that NetListener registered for their command id; that
 * handler reads the message and passes it to the NewYearActivityMode singleton, which holds the
 * state. Handlers whose message has a result code mostly forward only on code 0 and show the error
 * otherwise, but some forward without any check.
 */
using System.IO;
using Proto;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.vo;
using com.game.Public.Message;
using XLua;
using Com.Game.Module.Activity;
using com.game.data;
using com.game.manager;
using com.game;
using Com.Game.Module.Buff;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

[Hotfix(HotfixFlag.Stateless)]
public class NewYearActivityControl : BaseControl<NewYearActivityControl>
{
    /// <summary>
    /// Handlers must be registered before replies come in, and each command id listed here is bound
    /// to one method of this class.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();

        AppNet.main.addCMD(7438, Fun_29_14);
        AppNet.main.addCMD(7439, Func_29_15);
        AppNet.main.addCMD(7440, Fun_29_16);

        AppNet.main.addCMD(39425, Fun_154_1);
        AppNet.main.addCMD(39426, Fun_154_2);
        AppNet.main.addCMD(39427, Fun_154_3);
        AppNet.main.addCMD(39428, Fun_154_4);

        AppNet.main.addCMD(7533, Fun_29_109);
        AppNet.main.addCMD(7534, Fun_29_110);
        AppNet.main.addCMD(7535, Fun_29_111);
        AppNet.main.addCMD(7536, Fun_29_112);
        AppNet.main.addCMD(7537, Fun_29_113);
        AppNet.main.addCMD(7538, Fun_29_114);
        AppNet.main.addCMD(7539, Fun_29_115);
        AppNet.main.addCMD(7540, Fun_29_116);
        AppNet.main.addCMD(7541, Fun_29_117);
        AppNet.main.addCMD(7542, Fun_29_118);
    }

    /// <summary>
    /// Sends six info requests back to back without waiting; the replies may come in any order, and
    /// each updates its own part of the model.
    /// </summary>
    public void Request_NewYearActivityInfo()
    {
        Request_29_14();
        Request_154_1();
        RequestRobberInfo();
        RequestLoginGiftInfo();
        RequestThayerLightInfo();
        Requet_29_116();
    }

    private void Requet_29_116()
    {
        MemoryStream stream = Module_29.write_29_116();
        AppNet.gameNet.send(stream);
    }

    private void Request_29_14()
    {
        MemoryStream stream = Module_29.write_29_14();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// The info is passed on only when at least one entry has showType 1; otherwise the whole reply
    /// is dropped and the model keeps what it had. A null or empty list counts as no match.
    /// </summary>
    private void Fun_29_14(INetData receiveData)
    {
        GiftPayActivityInfoMsg_29_14 msg = new GiftPayActivityInfoMsg_29_14();
        msg.read(receiveData.GetMemoryStream());
        bool flag = false;
        if (msg.info != null)
        {
            foreach (PCustomDataType.PPayActivityInfo info in msg.info)
            {
                if (info.showType == 1) { flag = true; break; }
            }
        }
        if (flag)
        {
            Singleton<NewYearActivityMode>.Instance.Get_29_14(msg);
        }
    }

    /// <summary>
    /// Pushed updates are applied with no result-code check.
    /// </summary>
    private void Func_29_15(INetData receiveData)
    {
        GiftUpdatePayActivityInfoMsg_29_15 msg = new GiftUpdatePayActivityInfoMsg_29_15();
        msg.read(receiveData.GetMemoryStream());

        Singleton<NewYearActivityMode>.Instance.Update_29_15(msg);
    }

    /// <summary>
    /// Claims the reward at index for activity id; the reply is handled by Fun_29_16.
    /// </summary>
    public void Request_29_16(uint id, byte index)
    {
        MemoryStream stream = Module_29.write_29_16(id, index);
        AppNet.gameNet.send(stream);
    }

    private void Fun_29_16(INetData receiveData)
    {
        GiftGetPayActivityRewardMsg_29_16 msg = new GiftGetPayActivityRewardMsg_29_16();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.Update_29_16(msg.id, msg.index);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// The reply lands in Fun_29_114; on failure only the error is shown and the model is left
    /// unchanged.
    /// </summary>
    public void Request_29_114(byte opType)
    {
        MemoryStream stream = Module_29.write_29_114(opType);
        AppNet.gameNet.send(stream);
    }

    private void Fun_29_114(INetData receiveData)
    {
        GiftBlackMarketMsg_29_114 msg = new GiftBlackMarketMsg_29_114();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.Get_29_114(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// The reply lands in Fun_29_115, which hands the server's remaining count back to the model.
    /// </summary>
    public void Request_29_115(uint id)
    {
        MemoryStream stream = Module_29.write_29_115(id);
        AppNet.gameNet.send(stream);
    }

    private void Fun_29_115(INetData receiveData)
    {
        GiftBlackMarketBuyMsg_29_115 msg = new GiftBlackMarketBuyMsg_29_115();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.Update_29_115(msg.id, msg.remainNum);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// A nonzero code is dropped without any message, unlike the purchase handlers around it.
    /// </summary>
    private void Fun_29_116(INetData receiveData)
    {
        GiftTeilTributeMsg_29_116 msg = new GiftTeilTributeMsg_29_116();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.Get_29_116(msg);
        }
    }

    /// <summary>
    /// On success the model is updated first, then a fixed success text is shown.
    /// </summary>
    private void Fun_29_117(INetData receiveData)
    {
        GiftTeilTributeBuyMsg_29_117 msg = new GiftTeilTributeBuyMsg_29_117();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.Update_29_117(msg);
            ErrorCodeManager.ShowError("购买成功");
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// The activity state is forwarded as received.
    /// </summary>
    private void Fun_29_118(INetData receiveData)
    {
        GiftActStateMsg_29_118 msg = new GiftActStateMsg_29_118();
        msg.read(receiveData.GetMemoryStream());

        Singleton<NewYearActivityMode>.Instance.Update_29_118(msg.actState);
    }

    #region 地宫副本

    private void Request_154_1()
    {
        MemoryStream stream = Module_154.write_154_1();
        AppNet.gameNet.send(stream);
    }

    private void Fun_154_1(INetData receiveData)
    {
        GiftDungeonInfoMsg_154_1 msg = new GiftDungeonInfoMsg_154_1();
        msg.read(receiveData.GetMemoryStream());
        Singleton<NewYearActivityMode>.Instance.Get_154_1(msg);
    }

    private void Fun_154_2(INetData receiveData)
    {
        GiftDungeonHurtInfoMsg_154_2 msg = new GiftDungeonHurtInfoMsg_154_2();
        msg.read(receiveData.GetMemoryStream());
        Singleton<NewYearActivityMode>.Instance.Update_154_2(msg.hurt);
    }

    private void Fun_154_3(INetData receiveData)
    {
        GiftDungeonRandEventMsg_154_3 msg = new GiftDungeonRandEventMsg_154_3();
        msg.read(receiveData.GetMemoryStream());
        Singleton<NewYearActivityMode>.Instance.Update_154_3(msg.list);
    }

    public void Request_154_4(ushort id)
    {
        MemoryStream stream = Module_154.write_154_4(id);
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// On success, and only while the current map is the year-monster map, the chosen event row
    /// decides a buff. Type 4 calls AddBuff with num[0] and num[1] on the player, and type 5 does
    /// the same on the boss if one exists, with the player as source; other types add nothing.
    /// Update_154_4 runs after both success and failure.
    /// </summary>
    private void Fun_154_4(INetData receiveData)
    {
        GiftDungeonSelectEventMsg_154_4 msg = new GiftDungeonSelectEventMsg_154_4();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            if (MapParser.Instance.IsYearMonsterMap)
            {
                SysDungeonEnventVo vo = BaseDataMgr.instance.GetDataById<SysDungeonEnventVo>(msg.id);
                if (vo != null)
                {
                    if (vo.type == 4)
                    {
                        Singleton<BuffMode>.Instance.AddBuff(vo.num[0], vo.num[1], AppMap.Instance.me, true, AppMap.Instance.me);
                    }
                    else if (vo.type == 5)
                    {
                        MonsterDisplay boss = AppMap.Instance.GetBoss();
                        if (boss != null)
                        {
                            Singleton<BuffMode>.Instance.AddBuff(vo.num[0], vo.num[1], boss, true, AppMap.Instance.me);
                        }
                    }
                }
            }
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }

        Singleton<NewYearActivityMode>.Instance.Update_154_4();
    }

    #endregion

    /// <summary>
    /// Reply to ThayerLightBuy; the model is updated before the success text is shown.
    /// </summary>
    private void Fun_29_113(INetData receiveData)
    {
        GiftByPurchaseMsg_29_113 msg = new GiftByPurchaseMsg_29_113();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.UpdateThayerBuyInfo(msg);
            ErrorCodeManager.ShowError("购买成功");
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    private void Fun_29_112(INetData receiveData)
    {
        GiftNewYearPurchaseMsg_29_112 msg = new GiftNewYearPurchaseMsg_29_112();
        msg.read(receiveData.GetMemoryStream());
        // Forwarded with no code check, as are the robber and login-gift info replies below.
        Singleton<NewYearActivityMode>.Instance.UpdateThayerInfo(msg);
    }

    private void Fun_29_111(INetData receiveData)
    {
        GiftStrangeTheftMsg_29_111 msg = new GiftStrangeTheftMsg_29_111();
        msg.read(receiveData.GetMemoryStream());
        Singleton<NewYearActivityMode>.Instance.UpdateRobberInfo(msg);
    }

    private void Fun_29_110(INetData receiveData)
    {
        GiftGetLoginActiveMsg_29_110 msg = new GiftGetLoginActiveMsg_29_110();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            Singleton<NewYearActivityMode>.Instance.UpdateLoginGiftGetReward(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// Sends the 29_117 purchase for id; Fun_29_117 handles the reply.
    /// </summary>
    public void ThayerLightGiftBuy(uint id)
    {
        MemoryStream stream = Module_29.write_29_117(id);
        AppNet.gameNet.send(stream);
    }

    private void Fun_29_109(INetData receiveData)
    {
        GiftLoginActiveMsg_29_109 msg = new GiftLoginActiveMsg_29_109();
        msg.read(receiveData.GetMemoryStream());

        //<登陆有礼>
        Singleton<NewYearActivityMode>.Instance.UpdateLoginGiftInfo(msg);
    }

    public void RequestLoginGiftInfo()
    {
        MemoryStream stream = Module_29.write_29_109();
        AppNet.gameNet.send(stream);
    }

    public void RequestRobberInfo()
    {
        MemoryStream stream = Module_29.write_29_111();
        AppNet.gameNet.send(stream);
    }

    public void RequestThayerLightInfo()
    {
        MemoryStream stream = Module_29.write_29_112();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Claims login gift id; the reply goes to Fun_29_110.
    /// </summary>
    public void GetLoginGift(uint id)
    {
        MemoryStream stream = Module_29.write_29_110(id);
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Sends the 29_113 purchase with no arguments; Fun_29_113 handles the reply.
    /// </summary>
    public void ThayerLightBuy()
    {
        MemoryStream stream = Module_29.write_29_113();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// Refreshes only the robber and login-gift info, a subset of Request_NewYearActivityInfo.
    /// </summary>
    public void RequestRedPointNeed()
    {
        RequestRobberInfo();
        RequestLoginGiftInfo();
    }
}
