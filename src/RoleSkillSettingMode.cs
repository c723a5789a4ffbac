using System.Collections.Generic;
using com.game.module.test;
using Proto;

/// <summary>
/// 技能设置: the learned skills and the skill bar slots (13_1) the setting view shows. A move sent
/// through MoveSkill is applied to the slots when the server confirms it (13_6).
/// </summary>
public class RoleSkillSettingMode : BaseMode<RoleSkillSettingMode>
{
    public const int UPDATE_MY_SKILL = 1;
    public const int UPDATE_SKILL_POS = 2;

    /// <summary>
    /// The last skill info: skillList the learned skills, onUse the skill in each bar slot.
    /// </summary>
    public SkillInfoMsg_13_1 msg13_1;

    private uint movingSkillId;
    private byte movingPos;

    public void UpdateMySkill(SkillInfoMsg_13_1 msg)
    {
        msg13_1 = msg;
        DataUpdate(UPDATE_MY_SKILL);
    }

    /// <summary>
    /// Puts skillId in slot pos (1 = the first slot).
    /// </summary>
    public void MoveSkill(uint skillId, byte pos)
    {
        movingSkillId = skillId;
        movingPos = pos;
        Singleton<RoleSkillViewControl>.Instance.MoveSkillPos(skillId, pos);
    }

    /// <summary>
    /// The server took the move: the skill leaves its old slot, which gets what the target slot held.
    /// </summary>
    public void UpdateSkillPos(SkillOnUseMsg_13_6 msg)
    {
        if (msg13_1 != null && movingPos > 0)
        {
            List<uint> onUse = msg13_1.onUse;
            while (onUse.Count < movingPos)
            {
                onUse.Add(0);
            }
            int from = onUse.IndexOf(movingSkillId);
            int to = movingPos - 1;
            if (from >= 0)
            {
                onUse[from] = onUse[to];
            }
            onUse[to] = movingSkillId;
        }
        movingPos = 0;
        DataUpdate(UPDATE_SKILL_POS);
    }
}
