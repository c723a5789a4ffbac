/*
 * Drives the role's skill screens over the network: the public methods build module 13 request
 * streams and send them, and the handlers registered in NetListener read each reply into
 * RoleSkillModel, RoleSkillSettingMode, the hero and the main view's skill bar. write_13_1 takes
 * no type, so GetMySkillInfo stores the wanted type in m_type and Fun_13_1 picks its branch from
 * it when the reply arrives. A successful study, reset or slot move re-requests skill info with
 * its own type, and a successful exchange re-requests exchange info. Failures show an error text,
 * looked up in the error code table unless the code is sent to ErrorCodeManager.
 */
using com.game;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.Linq;
using UnityEngine;
using System.IO;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using Com.Game.Module.Role;
using XLua;
using com.game.module.test;
[Hotfix(HotfixFlag.Stateless)]
public class RoleSkillViewControl : BaseControl<RoleSkillViewControl>
{
    /// <summary>
    /// Type of the latest skill-info request, written by GetMySkillInfo and read by Fun_13_1. Each
    /// call overwrites it, so a reply is handled under the type of the most recent call. Values 1
    /// to 5 each select a branch, and 0, the initial value, selects none.
    /// </summary>
    private uint m_type;

    public RoleSkillViewControl()
    {
    }

    protected override void NetListener()
    {
        base.NetListener();
        // Each id equals the handler's numbers as module × 256 + sub-id: 3333 = 13 × 256 + 5 for
        // Fun_13_5, 3364 = 13 × 256 + 36, 1325 = 5 × 256 + 45.
        AppNet.main.addCMD(3333u, this.Fun_13_5);
        AppNet.main.addCMD(3331u, this.Fun_13_3);
        AppNet.main.addCMD(3332u, this.Fun_13_4);
        AppNet.main.addCMD(3329u, this.Fun_13_1);
        AppNet.main.addCMD(3334u, this.Fun_13_6);
        AppNet.main.addCMD(3364u, this.Fun_13_36);
        AppNet.main.addCMD(3365u, this.Fun_13_37);
        AppNet.main.addCMD(1325u, this.Fun_5_45);
    }

    private void Fun_5_45(INetData receiveData)
    {
        GoodsStarLevelMsg_5_45 msg_5_45 = new GoodsStarLevelMsg_5_45();
        msg_5_45.read(receiveData.GetMemoryStream());
        Singleton<RoleSkillModel>.Instance.UpdateEquipStar(msg_5_45.star);
    }

    private void Fun_13_37(INetData receiveData)
    {
        SkillExchangeSkillInfoMsg_13_37 msg_13_ = new SkillExchangeSkillInfoMsg_13_37();
        msg_13_.read(receiveData.GetMemoryStream());
        if (msg_13_.code == 0)
        {
            Singleton<RoleSkillModel>.Instance.UpdateTransData(msg_13_.exchangeKillInfo);
            return;
        }
        // A nonzero code shows the description of its row in the error code table.
        SysErrorCodeVo errorCodeVo = BaseDataMgr.instance.GetErrorCodeVo(msg_13_.code);
        MessageManager.Show(errorCodeVo.desc, MessageManager.ShowType.FAST);
    }

    public void TransSkill(byte type, uint consume)
    {
        MemoryStream memoryStream = Module_13.write_13_36(type, consume);
        AppNet.gameNet.send(memoryStream);
    }

    private void Fun_13_36(INetData receiveData)
    {
        SkillExchangeSkillMsg_13_36 msg_13_ = new SkillExchangeSkillMsg_13_36();
        msg_13_.read(receiveData.GetMemoryStream());
        if (msg_13_.code == 0)
        {
            // Success only sends a fresh 13_37 request; the exchange data is refreshed later, when
            // Fun_13_37 receives the reply.
            this.RequestTransSkillInfo();
            MessageManager.Show("兑换成功", MessageManager.ShowType.NORMAL);
            return;
        }
        SysErrorCodeVo errorCodeVo = BaseDataMgr.instance.GetErrorCodeVo(msg_13_.code);
        MessageManager.Show(errorCodeVo.desc, MessageManager.ShowType.FAST);
    }

    public void RequestTransSkillInfo()
    {
        MemoryStream memoryStream = Module_13.write_13_37();
        AppNet.gameNet.send(memoryStream);
    }

    private void Fun_13_6(INetData receiveData)
    {
        SkillOnUseMsg_13_6 msg_13_ = new SkillOnUseMsg_13_6();
        msg_13_.read(receiveData.GetMemoryStream());
        if (msg_13_.code == 0)
        {
            // The skill info is re-requested as type 3, which re-sorts the in-use skills and
            // redraws the skill bar, while UpdateSkillPos applies the slot change at once.
            GetMySkillInfo(3u);
            Singleton<RoleSkillSettingMode>.Instance.UpdateSkillPos(msg_13_);
            return;
        }
        // Code 1329 goes to ErrorCodeManager instead of the table text used for the other codes.
        if (msg_13_.code == 1329)
        {
            ErrorCodeManager.ShowError(msg_13_.code);
            return;
        }
        SysErrorCodeVo errorCodeVo = BaseDataMgr.instance.GetErrorCodeVo(msg_13_.code);
        MessageManager.Show(errorCodeVo.desc, MessageManager.ShowType.FAST);
    }

    private void Fun_13_1(INetData receiveData)
    {
        SkillInfoMsg_13_1 msg_13_ = new SkillInfoMsg_13_1();
        msg_13_.read(receiveData.GetMemoryStream());
        // The general skill info is updated first, whichever type is pending.
        Singleton<RoleSkillModel>.Instance.UpdateSkillInfo(msg_13_);
        if (this.m_type == 1u)
        {
            Singleton<RoleSkillModel>.Instance.UpdateMySkill(msg_13_);
        }
        else if (this.m_type == 2u)
        {
            if (msg_13_.skillList.Count > 1)
            {
                // List.Find returns 0 when no skill is both active and not a normal attack, so 0
                // stands for "no such skill".
                uint num = msg_13_.skillList.Find((uint g) => BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(g).active && !BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(g).is_normal_attack);
                if (num == 0u)
                {
                    MessageManager.Show("请先升级任一主动技能", MessageManager.ShowType.FAST);
                    // This return skips the ChangeCheckState call at the end; the prompt for a
                    // list of one or no skills does not return, so that path still reaches it.
                    return;
                }
                // The first reply stores the message in the mode and opens the view; if the view
                // is already open, its mode is updated in place.
                if (!Singleton<RoleSkillSettingView>.Instance.IsOpened)
                {
                    Singleton<RoleSkillSettingMode>.Instance.msg13_1 = msg_13_;
                    Singleton<RoleSkillSettingView>.Instance.OpenView();
                }
                else
                {
                    Singleton<RoleSkillSettingMode>.Instance.UpdateMySkill(msg_13_);
                }
            }
            else
            {
                MessageManager.Show("请先升级任一主动技能", MessageManager.ShowType.FAST);
            }
        }
        else if (this.m_type == 3u)
        {
            // In-use ids are ordered by their last decimal digit, with ties kept in order: [1012,
            // 1003, 1021] gives keys 2, 3, 1 and becomes [1021, 1012, 1003]. The hero's list and
            // the model then share this sorted list, and Initkill runs after it is assigned.
            msg_13_.onUse = msg_13_.onUse.OrderBy((uint g) => g % 10u).ToList<uint>();
            MeVo.instance.skills = msg_13_.onUse;
            Singleton<RoleSkillModel>.Instance.UsingSkills = msg_13_.onUse;
            AppMap.Instance.me.Initkill();
            Singleton<MainView>.Instance.skillView.SetSkillIcon();
        }
        else if (this.m_type == 4u)
        {
            // This does the same as type 3 and also refreshes the owned-skill list; a successful
            // reset requests this type.
            msg_13_.onUse = msg_13_.onUse.OrderBy((uint g) => g % 10u).ToList<uint>();
            Singleton<RoleSkillModel>.Instance.UpdateMySkill(msg_13_);
            MeVo.instance.skills = msg_13_.onUse;
            Singleton<RoleSkillModel>.Instance.UsingSkills = msg_13_.onUse;
            AppMap.Instance.me.Initkill();
            Singleton<MainView>.Instance.skillView.SetSkillIcon();
        }
        else if (this.m_type == 5u)
        {
            // Type 5 is the start's skill info: the skills in use become the hero's (its skill
            // controller learns them); no view refresh happens.
            Singleton<RoleSkillModel>.Instance.SkillPoint = msg_13_.skillPoint;
            Singleton<RoleSkillModel>.Instance.MySkills = msg_13_.skillList;
            Singleton<RoleSkillModel>.Instance.UsingSkills = msg_13_.onUse;
            MeVo.instance.skills = msg_13_.onUse;
            AppMap.Instance.me.Initkill();
        }
        // Runs after every branch, even for an unmatched type, except after the two early returns
        // in type 2.
        Singleton<SkillMode>.Instance.ChangeCheckState();
    }

    private void Fun_13_4(INetData receiveData)
    {
        SkillResetSkillMsg_13_4 msg_13_ = new SkillResetSkillMsg_13_4();
        msg_13_.read(receiveData.GetMemoryStream());
        if (msg_13_.code == 0)
        {
            // MySkills is emptied before the type-4 request, so until that reply arrives the model
            // holds no owned skills.
            Singleton<RoleSkillModel>.Instance.MySkills.Clear();
            GetMySkillInfo(4u);
            return;
        }
        SysErrorCodeVo errorCodeVo = BaseDataMgr.instance.GetErrorCodeVo(msg_13_.code);
        MessageManager.Show(errorCodeVo.desc, MessageManager.ShowType.FAST);
    }

    private void Fun_13_3(INetData receiveData)
    {
        SkillStudyMsg_13_3 msg_13_ = new SkillStudyMsg_13_3();
        msg_13_.read(receiveData.GetMemoryStream());
        if (msg_13_.code == 0)
        {
            // Success re-requests skill info as type 3 and applies the learned skill at once;
            // codes 1319 and 1329 go to ErrorCodeManager, and other codes show their table text.
            GetMySkillInfo(3u);
            Singleton<RoleSkillModel>.Instance.UpdateLearnSkill(msg_13_);
            return;
        }
        if (msg_13_.code == 1319 || msg_13_.code == 1329)
        {
            ErrorCodeManager.ShowError(msg_13_.code);
            return;
        }
        SysErrorCodeVo errorCodeVo = BaseDataMgr.instance.GetErrorCodeVo(msg_13_.code);
        MessageManager.Show(errorCodeVo.desc, MessageManager.ShowType.FAST);
    }

    private void Fun_13_5(INetData receiveData)
    {
        SkillPointMsg_13_5 msg_13_ = new SkillPointMsg_13_5();
        msg_13_.read(receiveData.GetMemoryStream());
        Singleton<RoleSkillModel>.Instance.UpdateSkillPoint(msg_13_);
    }

    public void ResetSkillPoint()
    {
        MemoryStream memoryStream = Module_13.write_13_4();
        AppNet.gameNet.send(memoryStream);
    }

    public void LearnSkill(uint skillId, byte turnlvl)
    {
        MemoryStream memoryStream = Module_13.write_13_3(skillId, turnlvl);
        AppNet.gameNet.send(memoryStream);
    }

    public void GetMySkillInfo(uint type)
    {
        // The type must be stored before sending, so that the reply handler sees it.
        this.m_type = type;
        MemoryStream memoryStream = Module_13.write_13_1();
        AppNet.gameNet.send(memoryStream);
    }

    public void MoveSkillPos(uint skillId, byte pos)
    {
        MemoryStream memoryStream = Module_13.write_13_6(skillId, pos);
        AppNet.gameNet.send(memoryStream);
    }
}
