/*
 * Top-layer panel for level breakthrough. It shows the world level tip, the player's experience,
 * the breakthrough terms, and a button that sends the 3_68 request. Opening the view and each
 * RoleMode UPDATE_BREAK_INFO notification both call InitData to redraw. The break button is shown
 * when the player's level has reached the world level's current grade, or whenever no world level
 * info is present. The buy button opens TransSkillPointView.
 */
using UnityEngine;
using com.game;
using com.game.manager;
using XLua;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.utils;
using com.game.module.RoleLevelUp;

[Hotfix(HotfixFlag.Stateless)]
public class RoleLevelBreakView:BaseView<RoleLevelBreakView>
{
    public override string url
    {
        get
        {
            return "UI/RoleLevelBreakView/RoleLevelBreakView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    UILabel m_nextLevelTips;
    UILabel m_myExp;
    UILabel m_normalExp;
    UILabel m_normalExpTips;
    UILabel m_breakExpTips;
    UILabel m_breakExp;
    Button m_btnBreak;
    Button m_btnBuy;
    UISprite m_icon;
    UILabel lab_breakKey;

    protected override void Init()
    {
        base.Init();
        m_nextLevelTips = this.FindInChild<UILabel>("bg/tip");
        m_myExp = this.FindInChild<UILabel>("center/my_exp");
        m_normalExp = this.FindInChild<UILabel>("center/normal_exp");
        m_breakExp = this.FindInChild<UILabel>("center/break_exp");
        m_breakExpTips = this.FindInChild<UILabel>("center/break_tip");
        m_normalExpTips = this.FindInChild<UILabel>("center/normal_tip");
        lab_breakKey = this.FindInChild<UILabel>("center/lab_breakKey");
        m_btnBreak = this.FindInChild<Button>("center/btn_break");
        m_btnBreak.onClick = OnBreakBtnClick;

        m_icon = this.FindInChild<UISprite>("bottom/icon");
        m_btnBuy = this.FindInChild<Button>("bottom/btn_buy");
        m_btnBuy.onClick = OnBuyBtnClick;
    }

    private void OnBreakBtnClick(GameObject go)
    {
        // 突破等级
        var bytes = Proto.Module_3.write_3_68();
        // The request takes no arguments; this view redraws only when RoleMode reports
        // UPDATE_BREAK_INFO.
        AppNet.gameNet.send(bytes);
    }
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        RoleMode.Instance.dataUpdated += DataUpdate;
    }

    private void DataUpdate(object sender, int code)
    {
        if(code == RoleMode.Instance.UPDATE_BREAK_INFO)
        {
            InitData();
        }
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        RoleMode.Instance.dataUpdated -= DataUpdate;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        InitData();
    }

    private void InitData()
    {

        #region 现在可以突破的等级
        m_icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
        m_icon.spriteName = "1000";
        // Without world level info, the threshold falls back to the player's own level, so the
        // level test below passes.
        var nowVo = RoleMode.Instance.roleWorldLevelInfo != null ? RoleMode.Instance.roleWorldLevelInfo.nowadaysGrade : MeVo.instance.Level;
        if (RoleMode.Instance.roleWorldLevelInfo != null)
        {
            string str = LanguageManager.GetWord("WorldTimeTip_100");
            m_nextLevelTips.text = string.Format(str, RoleMode.Instance.roleWorldLevelInfo.nowadaysGrade, RoleMode.Instance.roleWorldLevelInfo.nextGrade, TimeUtil.GetTimeYyyymmddHhmm(RoleMode.Instance.roleWorldLevelInfo.startTime+14400) );
        }
        #endregion
        // For example, a normal cap of 2,000,000 for this level gives a break cap of 3,000,000,
        // shown as 300万.
        if (MeVo.instance.Level >= nowVo)
        {
            m_btnBreak.gameObject.SetActive_EX(true);
            ulong exp = MeVo.instance.exp;

            ulong normalMaxExp = BaseDataMgr.instance.GetDataById<SysRoleGrowUp>((uint)MeVo.instance.Level).exp_level;

            lab_breakKey.text = string.Format(LanguageManager.GetWord("RoleLevelBreakDesc"),
                TurnNum(MeVo.instance.exp), MeVo.instance.Level + 1, TurnNum(normalMaxExp), MeVo.instance.Level + 1, TurnNum((ulong)(normalMaxExp * 1.5)));
        }
        else
        {
            m_btnBreak.gameObject.SetActive_EX(false);
            // Below the world grade, the button is hidden and the text is replaced by the
            // cannot-break description.
            lab_breakKey.text = LanguageManager.GetWord("RoleLevelCannotBreakDesc");
        }
    }

    /// <summary>
    /// At 1,000,000 and above it shows whole units of 10,000 followed by 万 and drops the remainder,
    /// so 1,234,567 becomes 123万. Smaller values print in full.
    /// </summary>
    private string TurnNum(ulong num)
    {
        return (num >= 1000000) ? (num / 10000) + "万" : num + "";
    }

    void OnBuyBtnClick(GameObject go)
    {
        Singleton<TransSkillPointView>.Instance.OpenView();
    }
}
