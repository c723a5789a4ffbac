/*
 * Middle-layer badge that shows the player's level, read once in Init, and whose button opens
 * RoleLevelBreakView.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class WorldLevelView : BaseView<WorldLevelView>
{
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override string url
    {
        get { return "UI/RoleLevelBreakView/WorldLevelView.assetbundle"; }
    }

    private UILabel m_level;
    private Button m_detail;

    protected override void Init()
    {
        base.Init();

        m_detail = FindInChild<Button>("btn_break");
        m_level = FindInChild<UILabel>("level");
        // The level is read only here, so this class does not refresh the text later.
        m_level.text = MeVo.instance.Level.ToString() + "级";
        m_detail.onClick = OnDetailClick;
    }

    private void OnDetailClick(GameObject go)
    {
        Singleton<RoleLevelBreakView>.Instance.OpenView();
    }
}
