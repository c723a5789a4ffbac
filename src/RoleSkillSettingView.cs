using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;

/// <summary>
/// Skill setting tab of SkillMainView (its child "SkillSettingView"). The left grid lists the active
/// skills learned, the slots (the battle view's six skill buttons, slots 2-7) show the bar; choosing a skill and then a slot puts it there.
/// </summary>
public class RoleSkillSettingView : BaseView<RoleSkillSettingView>
{
    private UIGrid grid_skill;
    private UIGrid grid_slot;
    private uint selectSkillId;

    protected override void Init()
    {
        grid_skill = FindInChild<UIGrid>("skills/grid");
        grid_slot = FindInChild<UIGrid>("slots/grid");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        selectSkillId = 0;
        UpdateSkills();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<RoleSkillSettingMode>.Instance.dataUpdated += OnModeUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<RoleSkillSettingMode>.Instance.dataUpdated -= OnModeUpdated;
    }

    private void OnModeUpdated(object sender, int code)
    {
        UpdateSkills();
    }

    /// <summary>
    /// Active skills other than the normal attack go in the grid; each slot shows its skill's name.
    /// </summary>
    private void UpdateSkills()
    {
        Proto.SkillInfoMsg_13_1 msg = Singleton<RoleSkillSettingMode>.Instance.msg13_1;
        if (msg == null)
        {
            return;
        }
        List<uint> skills = msg.skillList.FindAll(id =>
        {
            SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
            return vo != null && vo.active && !vo.is_normal_attack;
        });
        List<GameObject> items = VoUtils.GetGameObjList(grid_skill, skills.Count);
        for (int i = 0; i < items.Count; i++)
        {
            uint skillId = skills[i];
            NGUITools.FindInChild<UILabel>(items[i], "name").text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId).name;
            items[i].AddMissingComponent<Button>().onClick = go => { selectSkillId = skillId; };
        }
        List<GameObject> slots = VoUtils.GetGameObjList(grid_slot, 6);
        for (int i = 0; i < slots.Count; i++)
        {
            byte pos = (byte)(i + 2);
            // A skill in use is its id * 10 + its slot.
            uint skillId = msg.onUse.Find(id => id % 10 == pos) / 10;
            SysSkillBaseVo vo = skillId == 0 ? null : BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            NGUITools.FindInChild<UILabel>(slots[i], "name").text = vo != null ? vo.name : string.Empty;
            slots[i].AddMissingComponent<Button>().onClick = go => OnSlotClick(pos);
        }
    }

    private void OnSlotClick(byte pos)
    {
        if (selectSkillId != 0)
        {
            Singleton<RoleSkillSettingMode>.Instance.MoveSkill(selectSkillId, pos);
            selectSkillId = 0;
        }
    }
}
