using com.game.data;
using com.game.module.test;
using UnityEngine;
using XLua;

/// <summary>
/// One wing shown on the wing tab of the job change view; Index is its place among its siblings.
/// Clicking it puts the wing on the view's model.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class ChangeJobWing
{
    public delegate void ClickHandler(ChangeJobWing wing);

    public GameObject go;
    public SysWingVo WingVo;
    public uint Index;
    public ClickHandler handlList;

    private UILabel lab_name;
    private GameObject go_select;

    public ChangeJobWing(GameObject go)
    {
        this.go = go;
        Index = (uint)go.transform.GetSiblingIndex();
        lab_name = NGUITools.FindInChild<UILabel>(go, "name");
        go_select = NGUITools.FindChild(go, "select");
        handlList = Singleton<ChangeJobView>.Instance.UpdateSelectWingInfo;
        go.AddMissingComponent<Button>().onClick = delegate { handlList(this); };
    }

    public void SetData(SysWingVo wingVo)
    {
        WingVo = wingVo;
        lab_name.text = wingVo.name;
    }

    public void ChangeState(bool select)
    {
        go_select.SetActive(select);
    }
}
