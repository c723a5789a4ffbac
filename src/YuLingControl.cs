/*
 * Sends YuLing requests built by Module_148 over AppNet.gameNet and handles the matching replies
 * registered in NetListener. Each reply handler reads its message from the stream, then either
 * passes data into YuLingModel.Instance or, for a nonzero code, shows the error through
 * ErrorCodeManager. Replies arrive separately from the sends, so methods such as CheckRedPointNeed
 * only trigger a request and the model is updated later by a handler. AutoEquip issues many equip
 * requests in one pass and suspends the model's red-point updates until a timer restores them.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Proto;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.net.interfaces;
using XLua;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class YuLingControl : BaseControl<YuLingControl>
{
    private bool canUpdateRedPoint = true;

    #region 协议监听
    /// <summary>
    /// 协议监听
    /// </summary>
    protected override void NetListener()
    {
        // The base registration runs first, then each command number is bound to the handler that
        // parses that reply.
        base.NetListener();

        AppNet.main.addCMD(37889u, YuLingLingLi);
        AppNet.main.addCMD(37890u, YuLingInfo);

        AppNet.main.addCMD(37891u, Fun_148_3);
        AppNet.main.addCMD(37892u, Fun_148_4);
        AppNet.main.addCMD(37893u, Fun_148_5);
        AppNet.main.addCMD(37894u, Fun_148_6);
        AppNet.main.addCMD(37895u, Fun_148_7);
    }

    #endregion 协议监听

    /// <summary>
    /// 灵玉升级
    /// </summary>
    public void YuLingUpgrade()
    {
        MemoryStream stream = Module_148.write_148_3();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// 灵玉组信息
    /// </summary>
    public void GetGroupInfo()
    {
        MemoryStream stream = Module_148.write_148_4();
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// 装备灵玉
    /// </summary>
    /// <param name="groupId">灵玉组</param>
    /// <param name="id">灵玉id</param>
    /// <param name="pos">灵玉位置</param>
    /// <param name="isAuto">是否自动装备</param>
    public void UseCard(uint groupId, uint id, byte pos, bool isAuto = false)
    {
        MemoryStream stream = Module_148.write_148_5(groupId, id, pos, isAuto);
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// 检测灵玉红点条件
    /// </summary>
    public void CheckRedPointNeed()
    {
        // Only sends the group-info request; nothing here evaluates red points, so the result
        // depends on the Fun_148_4 reply reaching the model.
        GetGroupInfo();
    }

    /// <summary>
    /// 取下灵玉
    /// </summary>
    /// <param name="groupId"></param>
    /// <param name="pos"></param>
    public void PickUpInfo(uint groupId, byte pos)
    {
        MemoryStream stream = Module_148.write_148_6(groupId, pos);
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// 分解灵玉
    /// </summary>
    /// <param name="list"></param>
    public void ResolveItem(List<PCustomDataType.PKeyValue> list)
    {
        MemoryStream stream = Module_148.write_148_7(list);
        AppNet.gameNet.send(stream);
    }

    /// <summary>
    /// 灵力信息
    /// </summary>
    /// <param name="receiveData"></param>
    private void YuLingLingLi(INetData receiveData)
    {
        ElemSoulSoulMsg_148_1 msg = new ElemSoulSoulMsg_148_1();
        // Each handler reads the message from the reply's stream before using any of its fields.
        msg.read(receiveData.GetMemoryStream());

        YuLingModel.Instance.UpdateLingLiInfo(msg.soul);
    }

    /// <summary>
    /// 灵玉等级信息
    /// </summary>
    /// <param name="receiveData"></param>
    private void YuLingInfo(INetData receiveData)
    {
        ElemSoulLvlInfoMsg_148_2 msg = new ElemSoulLvlInfoMsg_148_2();
        msg.read(receiveData.GetMemoryStream());

        YuLingModel.Instance.UpdateLevelInfo(msg.lvl);
    }

    /// <summary>
    /// 灵玉升级
    /// </summary>
    /// <param name="receiveData"></param>
    private void Fun_148_3(INetData receiveData)
    {
        ElemSoulLvlUpMsg_148_3 msg = new ElemSoulLvlUpMsg_148_3();
        msg.read(receiveData.GetMemoryStream());
        // Code 0 means success and carries the new level; any other code is shown as an error and
        // the model is left unchanged.
        if (msg.code == 0)
        {
            YuLingModel.Instance.UpdateLevelInfo(msg.lvl);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// 灵玉组信息
    /// </summary>
    /// <param name="receiveData"></param>
    private void Fun_148_4(INetData receiveData)
    {
        ElemSoulPearlGroupMsg_148_4 msg = new ElemSoulPearlGroupMsg_148_4();
        msg.read(receiveData.GetMemoryStream());

        YuLingModel.Instance.UpdateCenterCardInfo(msg.list);
    }

    /// <summary>
    /// 装备灵玉
    /// </summary>
    /// <param name="receiveData"></param>
    private void Fun_148_5(INetData receiveData)
    {
        ElemSoulInlayMsg_148_5 msg = new ElemSoulInlayMsg_148_5();
        msg.read(receiveData.GetMemoryStream());

        if (msg.code == 0)
        {
            YuLingModel.Instance.UpdateAddSoulInfo(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// 卸装灵玉
    /// </summary>
    /// <param name="receiveData"></param>
    private void Fun_148_6(INetData receiveData)
    {
        ElemSoulRemoveMsg_148_6 msg = new ElemSoulRemoveMsg_148_6();
        msg.read(receiveData.GetMemoryStream());

        if (msg.code == 0)
        {
            YuLingModel.Instance.UpdateReduceInfo(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// 分解灵玉
    /// </summary>
    /// <param name="receiveData"></param>
    private void Fun_148_7(INetData receiveData)
    {
        ElemSoulDestroyMsg_148_7 msg = new ElemSoulDestroyMsg_148_7();
        msg.read(receiveData.GetMemoryStream());

        // Only failures are handled here; a successful decompose reply changes no model state in
        // this handler.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
        }
    }

    /// <summary>
    /// Equips the best cards for groups 1 to 5, taking at most four from each list returned by
    /// GetBestEquip and sending one auto-flagged equip request per card.
    /// </summary>
    public void AutoEquip()
    {
        bool isCanEquip = false;
        // Red-point updates are suspended while the batch of equip replies comes in; both exit
        // paths below set the flag back to true.
        YuLingModel.Instance.canUpdateRedPoint = false;
        for (uint i = 1; i < 6; i++)
        {
            List<YuLingModel.YuLingCards> cards = YuLingModel.Instance.GetBestEquip(i);
            for (int j = 0; j < 4; j++)
            {
                // Stops at the first missing index: a group with two best cards sends requests for
                // j = 0 and 1, then breaks at j = 2.
                if (cards.Count > j)
                {
                    isCanEquip = true;
                    UseCard(cards[j].group, cards[j].id, (byte)cards[j].pos, true);
                }
                else
                {
                    break;
                }
            }
        }

        if (!isCanEquip)
        {
            ErrorCodeManager.ShowError("没有可穿戴的装备");
            YuLingModel.Instance.canUpdateRedPoint = true;
        }
        else
        {
            // After one second the flag is restored and AfterAutoAddCardUpdateBagInfo runs once
            // for the whole batch.
            vp_Timer.In(1.0f, delegate ()
            {
                YuLingModel.Instance.canUpdateRedPoint = true;
                YuLingModel.Instance.AfterAutoAddCardUpdateBagInfo();
            });
        }
    }
}
