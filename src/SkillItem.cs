using com.game.data;
using com.game.module.test;
using UnityEngine;

/// <summary>
/// One skill button of the skill screen: icon, name and level of the skill it shows, a selection
/// frame and a red point while the skill can be upgraded. Clicking it selects it on the screen.
/// </summary>
public class SkillItem
{
    public GameObject go;
    public SysSkillBaseVo SkillVo;
    public bool IsLearn;

    private UISprite sp_icon;
    private UILabel lab_name;
    private UILabel lab_level;
    private GameObject go_select;
    private GameObject go_redPoint;

    public SkillItem(GameObject go)
    {
        this.go = go;
        sp_icon = NGUITools.FindInChild<UISprite>(go, "icon");
        lab_name = NGUITools.FindInChild<UILabel>(go, "name");
        lab_level = NGUITools.FindInChild<UILabel>(go, "level");
        go_select = NGUITools.FindChild(go, "select");
        go_redPoint = NGUITools.FindChild(go, "redpoint");
        go.AddMissingComponent<Button>().onClick = OnSkillBtnClick;
    }

    /// <summary>
    /// Shows skillVo and returns whether the player has learned it.
    /// </summary>
    public bool SetData(SysSkillBaseVo skillVo)
    {
        SkillVo = skillVo;
        IsLearn = Singleton<RoleSkillModel>.Instance.IsLearn(skillVo);
        sp_icon.SetSkillIcon((uint)skillVo.icon);
        lab_name.text = skillVo.name;
        lab_level.text = Singleton<RoleSkillModel>.Instance.GetLevelDesc(skillVo, IsLearn);
        UpdateUpgradeState();
        return IsLearn;
    }

    public void ChangeSelectState(bool select)
    {
        go_select.SetActive(select);
    }

    /// <summary>
    /// Shows the red point when the skill can be upgraded now and returns that.
    /// </summary>
    public bool UpdateUpgradeState()
    {
        bool canUpgrade = Singleton<RoleSkillModel>.Instance.CanUpgrade(SkillVo, IsLearn);
        go_redPoint.SetActive(canUpgrade);
        return canUpgrade;
    }

    public void OnSkillBtnClick(GameObject obj)
    {
        Singleton<RoleSkillLearnView>.Instance.UpdateSelectSkillInfo(this);
    }
}
