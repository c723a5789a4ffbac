using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Proto;

/// <summary>
/// 角色技能: the player's learned skills (13_1 skillList), the skills in use (onUse), the skill
/// points, the equipment star level (5_45) and the skill exchange state (13_37). Raises
/// dataUpdatedWithParam 3 with the newly learned skill's row once a learn is confirmed, and 38
/// when the star level or the skill points change.
/// </summary>
public class RoleSkillModel : BaseMode<RoleSkillModel>
{
    public const int UPDATE_LEARN = 3;
    public const int UPDATE_INFO = 38;

    public List<uint> MySkills = new List<uint>();
    public List<uint> UsingSkills = new List<uint>();
    public uint SkillPoint;

    /// <summary>
    /// Star level of the worn equipment, which some skill levels require.
    /// </summary>
    public uint Star;

    /// <summary>
    /// The skill exchange state the server last sent (13_37).
    /// </summary>
    public uint TransData;

    /// <summary>
    /// Set by a confirmed learn (13_3); the skill list of the next 13_1 reply then shows which
    /// skill was learned.
    /// </summary>
    private bool learnPending;

    public void UpdateEquipStar(uint star)
    {
        Star = star;
        DataUpdateWithParam(UPDATE_INFO);
    }

    public void UpdateTransData(uint exchangeInfo)
    {
        TransData = exchangeInfo;
    }

    /// <summary>
    /// Every 13_1 reply: the skill points, and after a learn the learned skill (the id the new
    /// list holds and the old one did not), which replaces the old list.
    /// </summary>
    public void UpdateSkillInfo(SkillInfoMsg_13_1 msg)
    {
        SkillPoint = msg.skillPoint;
        if (!learnPending)
        {
            return;
        }
        learnPending = false;
        uint learned = msg.skillList.Find(id => !MySkills.Contains(id));
        MySkills = msg.skillList;
        SysSkillBaseVo vo = learned == 0 ? null : BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(learned);
        if (vo != null)
        {
            DataUpdateWithParam(UPDATE_LEARN, vo);
        }
    }

    public void UpdateMySkill(SkillInfoMsg_13_1 msg)
    {
        MySkills = msg.skillList;
        UsingSkills = msg.onUse;
        SkillPoint = msg.skillPoint;
    }

    public void UpdateLearnSkill(SkillStudyMsg_13_3 msg)
    {
        learnPending = msg.code == 0;
    }

    /// <summary>
    /// 13_5 says the skill points changed (the new count comes with the next skill info); the
    /// views refresh their red dots and the selected skill.
    /// </summary>
    public void UpdateSkillPoint(SkillPointMsg_13_5 msg)
    {
        DataUpdateWithParam(UPDATE_INFO);
    }

    /// <summary>
    /// The skill the skill screen shows at a slot (position 1, 2, ...) of its top (row 1, active
    /// skills) or bottom row (row 2, passive skills): the player's learned level of that job skill,
    /// else its level 1; null for an empty slot.
    /// </summary>
    public SysSkillBaseVo GetSkillVoByPos(uint pos, int row)
    {
        SysSkillBaseVo first = null;
        foreach (SysSkillBaseVo vo in BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>())
        {
            if (vo.job != MeVo.instance.job || vo.position != pos || vo.active != (row == 1) || vo.is_normal_attack)
            {
                continue;
            }
            if (MySkills.Contains((uint)vo.id))
            {
                return vo;
            }
            if (first == null && vo.skill_lvl == 1)
            {
                first = vo;
            }
        }
        return first;
    }

    public bool IsLearn(SysSkillBaseVo vo)
    {
        return MySkills.Contains((uint)vo.id);
    }

    /// <summary>
    /// Whether the step after vo can be taken now: the awakening skill when vo has one, else the
    /// next level of a learned skill or vo itself when unlearned; it needs the role level and job
    /// tier, the equipment stars, the skill it unlocks from and every consumed goods in the bag.
    /// </summary>
    public bool CanUpgrade(SysSkillBaseVo vo, bool isLearn)
    {
        SysSkillBaseVo target = vo.evolve != 0 ? BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.evolve)
            : isLearn ? BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.next) : vo;
        if (target == null || target.lvl > MeVo.instance.Level || target.transfer > MeVo.instance._changJobLevel
            || target.star > Star || (target.pre != 0 && !MeVo.instance.refineSkills.Contains((uint)target.pre)))
        {
            return false;
        }
        for (int i = 0; i < target.consume.Length; i++)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(target.consume[i][0]) < target.consume[i][1])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The skill tab's red point: some skill the skill screen shows (the learned level of a group,
    /// else its level 1) can be upgraded.
    /// </summary>
    public bool GetRedPointState()
    {
        foreach (SysSkillBaseVo vo in BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>())
        {
            if (vo.job != MeVo.instance.job || vo.position == 0 || vo.is_normal_attack)
            {
                continue;
            }
            bool learn = IsLearn(vo);
            bool shown = learn || (vo.skill_lvl == 1 && !MySkills.Exists(id => BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id).skill_group == vo.skill_group));
            if (shown && CanUpgrade(vo, learn))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The mana a skill costs: need_type 2 is a share of the maximum in ten-thousandths (500 shows
    /// "5%"), any other type a plain amount.
    /// </summary>
    public string GetCostTypeById(int needType, int needValue)
    {
        return needType == 2 ? (needValue / 100f) + "%" : needValue.ToString();
    }

    /// <summary>
    /// "Lv.level/max" of the skill's group; an unlearned skill counts its level as one less.
    /// </summary>
    public string GetLevelDesc(SysSkillBaseVo vo, bool isLearn)
    {
        int max = BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>().FindAll(g => g.skill_group == vo.skill_group).Count;
        return "Lv." + (isLearn ? vo.skill_lvl : vo.skill_lvl - 1) + "/" + max;
    }

    /// <summary>
    /// One row of a skill group's level list: "Lv.n desc", dark when level reaches it and setColor
    /// is on, grey otherwise.
    /// </summary>
    public string GetSkillDescByGroup(SysSkillBaseVo vo, int level, bool setColor = true)
    {
        string color = setColor && vo.skill_lvl <= level ? "[402d27]" : "[8c8c8c]";
        return color + "Lv." + vo.skill_lvl + " " + vo.desc + "[-]";
    }

    /// <summary>
    /// A format string ({0}) that shows its text green when ok and red when not.
    /// </summary>
    public string GetColorByBool(bool ok)
    {
        return ok ? "[09C600]{0}[-]" : "[FF0000]{0}[-]";
    }
}
