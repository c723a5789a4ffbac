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
    /// The last skill info: skillList the learned skills, onUse the skills in the bar slots, each its
    /// id * 10 + its slot (as BattleSkillsView.SetSkillIcon reads them).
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
    /// Puts skillId in slot pos (2 = the first skill button).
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
            int from = onUse.FindIndex(id => id / 10 == movingSkillId);
            int to = onUse.FindIndex(id => id % 10 == movingPos);
            if (to >= 0 && from >= 0)
            {
                onUse[to] = onUse[to] / 10 * 10 + onUse[from] % 10;
            }
            else if (to >= 0)
            {
                onUse.RemoveAt(to);
                from = -1;
            }
            uint moved = movingSkillId * 10 + movingPos;
            if (from >= 0)
            {
                onUse[from] = moved;
            }
            else
            {
                onUse.Add(moved);
            }
        }
        movingPos = 0;
        DataUpdate(UPDATE_SKILL_POS);
    }
}
