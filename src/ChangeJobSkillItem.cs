using com.game.data;
using com.game.module.test;
using UnityEngine;
using XLua;

/// <summary>
/// One skill the next job tier brings, in the job change view: icon and name, with its video id.
/// Clicking it selects it on the view.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ChangeJobSkillItem
{
    public delegate void ClickHandler(ChangeJobSkillItem item);

    public GameObject go;
    public SysSkillBaseVo SkillVo;
    public string Movie;
    public ClickHandler handlList;

    private UISprite sp_icon;
    private UILabel lab_name;
    private GameObject go_select;

    public ChangeJobSkillItem(GameObject go)
    {
        this.go = go;
        sp_icon = NGUITools.FindInChild<UISprite>(go, "icon");
        lab_name = NGUITools.FindInChild<UILabel>(go, "name");
        go_select = NGUITools.FindChild(go, "select");
        handlList = Singleton<ChangeJobView>.Instance.UpdateSelectSkill;
        go.AddMissingComponent<Button>().onClick = delegate { handlList(this); };
    }

    public void InitData(SysSkillBaseVo skillVo, string movie)
    {
        SkillVo = skillVo;
        Movie = movie;
        sp_icon.SetSkillIcon((uint)skillVo.icon);
        lab_name.text = skillVo.name;
    }

    public void ChangeSelectState(bool select)
    {
        go_select.SetActive(select);
    }
}
