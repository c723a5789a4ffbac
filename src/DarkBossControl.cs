/*
 * Connects the dark boss feature to the server. NetListener maps each incoming command code to a
 * Func_157_N handler. Each handler decodes its message from the packet stream and then updates the
 * DarkBossModel singleton or shows a message, error or dialog. The public Request methods build
 * packets with Module_157 writers and send them on AppNet.gameNet, so their results arrive later
 * through the handlers, not as return values. Assisting another player shares state between calls:
 * RequestAssistOther stores the target role id, and Func_157_10 reads it to word its reply.
 */
using UnityEngine;
using System.IO;
using Proto;
using com.net.interfaces;
using com.net;
using com.game.vo;
using com.game.utils;
using com.game;
using com.game.module.test;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.game.Public.Confirm;
using Com.Game.Module.Copy;
using com.game.module.map;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.utils;

/// <summary>
/// Other classes reach this control as Singleton&lt;DarkBossControl&gt;.Instance.
/// </summary>
public class DarkBossControl : BaseControl<DarkBossControl>
{
    /// <summary>
    /// Registers one handler per server command code, so each code is routed to the matching
    /// Func_157_N reader.
    /// </summary>
    protected override void NetListener()
    {
        AppNet.main.addCMD(40193u, Func_157_1);
        AppNet.main.addCMD(40194u, Func_157_2);
        AppNet.main.addCMD(40195u, Func_157_3);
        AppNet.main.addCMD(40198u, Func_157_6);
        AppNet.main.addCMD(40199u, Func_157_7);
        AppNet.main.addCMD(40200u, Func_157_8);
        AppNet.main.addCMD(40201u, Func_157_9);
        AppNet.main.addCMD(40202u, Func_157_10);
        AppNet.main.addCMD(40203u, Func_157_11);
        AppNet.main.addCMD(40204u, Func_157_12);
        AppNet.main.addCMD(40205u, Func_157_13);
        AppNet.main.addCMD(40206u, Func_157_14);
    }

    /// <summary>
    /// 同步攻击目标
    /// </summary>
    /// <param name="id"></param>
    public void SynAttTarget(ulong id)
    {
        var btye = Module_157.write_157_13(id);
        AppNet.gameNet.send(btye);
    }

    /// <summary>
    /// 请求协助次数
    /// </summary>
    public void RequestAssistCount()
    {

        var bytes = Module_157.write_157_7();
        AppNet.gameNet.send(bytes);
    }

    /// <summary>
    /// 发起协助信息
    /// </summary>
    public void RequestAssist()
    {
        MemoryStream ms = Module_157.write_157_8();
        AppNet.gameNet.send(ms);
    }

    /// <summary>
    /// 请求协助信息
    /// </summary>
    public void RequestAssistInfo()
    {
        MemoryStream ms = Module_157.write_157_9();
        AppNet.gameNet.send(ms);
    }

    private ulong tmpRoleId;
    /// <summary>
    /// 请求协助其他玩家
    /// </summary>
    public void RequestAssistOther(ulong roleId, uint bossId)
    {
        // Stored before sending so Func_157_10 can word its reply: 0, as sent by the cancel branch
        // of the assist button, means a cancel. Only the latest call is kept, so overlapping
        // requests share this one value.
        tmpRoleId = roleId;
        MemoryStream ms = Module_157.write_157_10(roleId, bossId);
        AppNet.gameNet.send(ms);
    }

    /// <summary>
    /// 请求是否可以协助
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="bossId"></param>
    public void RequestCanAssist(ulong roleId,uint bossId)
    {
        MemoryStream ms = Module_157.write_157_12(roleId, bossId);
        AppNet.gameNet.send(ms);
    }

    /// <summary>
    /// 协助次数返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_7(INetData receiveData)
    {
        DarkBossAssistCountMsg_157_7 vo = new DarkBossAssistCountMsg_157_7();
        // Each handler first reads its message type from the packet's memory stream, then acts on
        // the decoded fields.
        vo.read(receiveData.GetMemoryStream());
        Singleton<DarkBossModel>.Instance.UpdateAssistCount(vo);
    }

    /// <summary>
    /// 向家族求救
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_8(INetData receiveData)
    {
        DarkBossForAssistMsg_157_8 vo = new DarkBossForAssistMsg_157_8();
        vo.read(receiveData.GetMemoryStream());
        // A nonzero code is passed to ErrorCodeManager. Only code 0 shows the success text and
        // gives the returned cd value to the model.
        if (vo.code != 0)
            ErrorCodeManager.ShowError(vo.code);
        else
        {
            MessageManager.Show("向家族求助成功");
            Singleton<DarkBossModel>.Instance.UpdateMsg_157_8(vo.cd);
        }
    }

    /// <summary>
    /// 协助消息信息
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_9(INetData receiveData)
    {
        DarkBossAssistInfoMsg_157_9 vo = new DarkBossAssistInfoMsg_157_9();
        vo.read(receiveData.GetMemoryStream());
        Singleton<DarkBossModel>.Instance.UpdateAssistInfo(vo);

    }

    /// <summary>
    /// 请求协助他人返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_10(INetData receiveData)
    {
        DarkBossAssistMsg_157_10 vo = new DarkBossAssistMsg_157_10();
        vo.read(receiveData.GetMemoryStream());
        // On success the text comes from tmpRoleId of the last RequestAssistOther call: 0 gives
        // the cancel text, any other id the start text.
        if (vo.code != 0)
            ErrorCodeManager.ShowError(vo.code);
        else
            MessageManager.Show(tmpRoleId == 0 ? "取消协助" : "开始协助");
    }

    private void Func_157_14(INetData receiveData)
    {
        DarkBossAssistStateMsg_157_14 vo = new DarkBossAssistStateMsg_157_14();
        vo.read(receiveData.GetMemoryStream());

        Singleton<DarkBossModel>.Instance.UpdateOtherAssistState(vo.id);
    }

    private void Func_157_13(INetData receiveData)
    {
        DarkBossEnemyLockMsg_157_13 vo = new DarkBossEnemyLockMsg_157_13();
        vo.read(receiveData.GetMemoryStream());

        // The target lock is applied only if all three hold: the map is a dark boss map, the local
        // player is in half-AI mode, and the model's auto-target flag is on. Otherwise the message
        // is read and dropped.
        if (MapParser.Instance.IsDarkBoss && AppMap.Instance.me.IsHalfAI && Singleton<DarkBossModel>.Instance.IsAutoTarget)
        {
            // Players are looked up by the string form of the id. If no display exists for it,
            // nothing changes.
            RoleDisplay rd = AppMap.Instance.GetPlayer(vo.id.ToString());
            if (rd != null)
            {
                AppMap.Instance.me.SetAttackRole(rd);
            }
        }
    }


    /// <summary>
    /// 结算
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_11(INetData receiveData)
    {
        DarkBossAssistResultMsg_157_11 vo = new DarkBossAssistResultMsg_157_11();
        vo.read(receiveData.GetMemoryStream());

        // Result 1 opens the failure view with a tip text. Any other result opens the assist-win
        // view with the assisted player's name, job, sex, icon and reward.
        if (vo.result == 1)
        {
            Singleton<CopyFailView2>.Instance.OpenViewWithTips(5, () =>
            {
                // Checked inside the callback, when it runs, so the quit is applied only while the
                // player is still on a dark boss map.
                if (MapParser.Instance.IsDarkBoss)
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
            }, null, "被协助者未获得本次BOSS归属，协助失败。");
        }
        else
        {
            Singleton<AssistWinReward>.Instance.OpenAssistWinView(vo.name, vo.job, vo.sex, vo.customIcon, vo.reward);
        }
    }

    /// <summary>
    /// 是否可以协助返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_12(INetData receiveData)
    {
        DarkBossCanAssistMsg_157_12 msg = new DarkBossCanAssistMsg_157_12();
        msg.read(receiveData.GetMemoryStream());
        switch (msg.state)
        {
            case 0:
                // In state 0, a count of 0 or less only shows the no-assists-left text. Otherwise
                // a confirm dialog is shown with the helper's name, the boss's name and entry
                // level, the reward text and the remaining count.
                if (msg.count <= 0)
                {
                    MessageManager.Show("协助次数不足");
                }
                else
                {

                    // Looked up by the message's boss id. Both the dialog text and the confirm
                    // callback read name, enter and map from this row.
                    SysBossFight sVo = BaseDataMgr.instance.GetDataById<SysBossFight>(msg.bossId);
                    string reward = GameUtils.RewardToString(msg.reward);
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format("玩家[60E263]{0}[-]正在[60E263]玛雅神殿{1}({2}级)[-]与人恶战！协助成功可获得[60E263]{3}[-],今日还可帮忙[60E263]{4}[-]次，是否进行协助？",
                        msg.assistName, sVo.name, sVo.enter, reward, msg.count), "OK_CANCEL",
                        () =>
                        {
                            // The assist request is skipped when the player to help is the local
                            // player. The map check below still runs either way.
                            if (MeVo.instance.Id != msg.assistId)
                            {
                                RequestAssistOther(msg.assistId, msg.bossId);
                            }

                            // Changes scene only when the current map is not the boss's map.
                            // Confirming while already there just sends the request.
                            if (MapParser.Instance.MapId != sVo.map)
                            {
                                Singleton<MapMode>.Instance.changeScene(sVo.map, true);
                            }

                        });

                    return;
                }
                break;

            case 1:
                MessageManager.Show("已过期");
                break;
            case 2:
                MessageManager.Show("协助人数超过上限");
                break;
            case 3:
                MessageManager.Show("对方正在协助别人");
                break;
        }
    }


    /// <summary>
    /// 剩余次数通知
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_6(INetData receiveData)
    {
        DarkBossUpdateTimesMsg_157_6 msg = new DarkBossUpdateTimesMsg_157_6();
        msg.read(receiveData.GetMemoryStream());
        Singleton<DarkBossModel>.Instance.UpdateRemanTimes(msg.remainTimes);
    }

    /// <summary>
    /// 每天进一次界面时检测红点
    /// </summary>
    public void CheckRedPointNeed()
    {
        // Done by asking for fresh dark boss info. The data comes back asynchronously through the
        // registered handlers.
        RequestDarkBossInfo();
    }

    /// <summary>
    /// 返回购买次数结果
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_4(INetData receiveData)
    {

        DarkBossBuyTimesMsg_157_4 msg = new DarkBossBuyTimesMsg_157_4();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
            Singleton<DarkBossModel>.Instance.UpdateBuyEnterNum(msg);
        else
            ErrorCodeManager.ShowError(msg.code);
    }

    /// <summary>
    /// BOSS重生返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_3(INetData receiveData)
    {
        DarkBossNotifyRebornMsg_157_3 msg = new DarkBossNotifyRebornMsg_157_3();
        msg.read(receiveData.GetMemoryStream());
        Singleton<DarkBossModel>.Instance.UpdateBossReborn(msg);
    }

    /// <summary>
    /// BOSS数量刷新返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_2(INetData receiveData)
    {
        
    }

    /// <summary>
    /// 黑暗BOSS基础信息返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_157_1(INetData receiveData)
    {
        DarkBossInfoMsg_157_1 msg = new DarkBossInfoMsg_157_1();
        msg.read(receiveData.GetMemoryStream());
        // The model is updated before BossRemindMode is notified for the DarkBoss type, so the
        // model already holds this message when the reminder's init runs.
        Singleton<DarkBossModel>.Instance.UpdateDarkBossInfo(msg);
        Singleton<BossRemindMode>.Instance.OnBossInfoInit(BossRemindMode.BossType.DarkBoss);
    }

    public void ChangeBossFocus(uint boss, byte isFocus)
    {
    }

    /// <summary>
    /// 请求黑暗BOSS基础信息
    /// </summary>
    public void RequestDarkBossInfo()
    {
        MemoryStream ms = Module_157.write_157_1();
        AppNet.gameNet.send(ms);
    }

    public void BuyEnterNum()
    {
    }

 
}
