using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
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
    /// A format string ({0}) that shows its text green when ok and red when not.
    /// </summary>
    public string GetColorByBool(bool ok)
    {
        return ok ? "[09C600]{0}[-]" : "[FF0000]{0}[-]";
    }
}
