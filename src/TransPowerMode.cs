/*
 * Holds client state for TransPower: the remaining times, state, type and partner id, all fed by
 * TransPowerControl's handlers. UpdateState and UpdateStart tell listeners through DataUpdate,
 * using UPDATE_STATE or UPDATE_START. Each incoming invite is queued in recvList and opens a
 * confirm dialog. Declining, or the dialog's last delegate, drops that invite and shows the next
 * one in the queue. Accepting clears the queue.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Confirm;

[XLua.Hotfix]
public class TransPowerMode : BaseMode<TransPowerMode>
{
    public const int UPDATE_STATE = 1;
    public const int UPDATE_START = 2;

    public byte remainTimes;
    public byte state;
    public byte type;
    /// <summary>
    /// Partner id. It is set when this player accepts an invite or when the other side accepts one,
    /// and UpdateTimes reuses it for a repeat invite.
    /// </summary>
    public ulong id;
    public string name = string.Empty; 
    private List<TransPowerRecvInviteMsg_145_3> recvList = new List<TransPowerRecvInviteMsg_145_3>();

    public void UpdateTimes(TransPowerInfoMsg_145_1 msg)
    {
        remainTimes = msg.remainTimes;

        // The prompt appears only when times remain, type is 1, and the count differs from num in
        // SysTransPower row 1. For example, with num 3, a remainTimes of 2 prompts but 3 does not.
        SysTransPower global_data = BaseDataMgr.instance.GetDataById<SysTransPower>(1);
        if (remainTimes > 0 && type == 1 && remainTimes != global_data.num)
        {
            ConfirmMgr.Instance.ShowSelectOneAlert(
                  string.Format("今日剩余传功次数{0}次，是否继续邀请{1}传功？", remainTimes, name), null, delegate
                  {
                      TransPowerControl.Instance.requset2(id);
                  });
        }               
    }

    public void UpdateState(TransPowerStateMsg_145_6 msg)
    {
        state = msg.state;
        // While state is non-zero, the player's jump is stopped before listeners are told.
        if (IsHook)
        {
            AppMap.Instance.me.StopJump();
        }
        DataUpdate(UPDATE_STATE);
    }

    public bool IsHook { get { return state != 0; } }

    public void UpdateStart(TransPowerStartMsg_145_5 msg)
    {
        type = msg.type;
        DataUpdate(UPDATE_START);
    }

    public void UpdateApply(TransPowerRecvInviteMsg_145_3 msg)
    {
        recvList.Add(msg);

        // When remainTimes is 0, a longer text is used that notes the limit has been reached.
        string content = remainTimes == 0 ? "{0}（{1}级）邀请你传功，是否同意？\n(传功次数已达上限，是否帮助家族成员完成传功)" : "{0}（{1}级）邀请你传功，是否同意？";
        ConfirmMgr.Instance.ShowSelectOneAlert(
            string.Format(content, msg.name, msg.level), null,
            delegate
            {
                TransPowerControl.Instance.requset4(msg.id, true);
                // Accepting clears every queued invite, so no further dialog follows, and it
                // records the inviter as the partner.
                recvList.Clear();
                id = msg.id;
            },
            "确定",
            delegate
            {
                // Declining stops the player's movement, replies false, then lets CheckApply show
                // the next invite.
                AppMap.Instance.me.StopMove();                                                          
                TransPowerControl.Instance.requset4(msg.id, false);
                CheckApply(msg);
            },
            "取消",
            10,
            delegate
            {
                // The answer follows IsOpen's result, and the invite is then dropped the same way
                // as a decline.
                bool hasOpen = HookHelperModel.Instance.IsOpen(423u, true);

                TransPowerControl.Instance.requset4(msg.id, hasOpen ? true : false);
                CheckApply(msg);
            });
    }

    /// <summary>
    /// Removes only the first queued invite with msg.id, so a duplicate id stays in the queue. If
    /// any invites remain, it opens a dialog for recvList[0]. That dialog's decline and
    /// last-delegate branches call back here, which walks the queue until it is empty.
    /// </summary>
    private void CheckApply(TransPowerRecvInviteMsg_145_3 msg)
    {
        TransPowerRecvInviteMsg_145_3 obj = recvList.Find(o => o.id == msg.id);
        if (obj != null)
        {
            recvList.Remove(obj);
        }

        if (recvList.Count != 0)
        {
            msg = recvList[0];
            string content = remainTimes == 0 ? "{0}（{1}级）邀请你传功，是否同意？\n(传功次数已达上限，是否帮助家族成员完成传功)" : "{0}（{1}级）邀请你传功，是否同意？";
            ConfirmMgr.Instance.ShowSelectOneAlert(
                string.Format(content, msg.name, msg.level), null,
                delegate
                {
                    TransPowerControl.Instance.requset4(msg.id, true);
                    recvList.Clear();
                },
                "确定",
                delegate
                { 
                    TransPowerControl.Instance.requset4(msg.id, false);
                    CheckApply(msg);
                },
                "取消",
                10,
                delegate
                {
                    bool hasOpen = HookHelperModel.Instance.IsOpen(423u, true);

                    TransPowerControl.Instance.requset4(msg.id, hasOpen ? true : false);
                    CheckApply(msg);
                });
        }
    }
}
