/*
 * Popup that shows another player's assist request and lets the local player answer it.
 * InitOpenView must be the entry point, because it stores the assist message before opening.
 * HandleAfterOpenView formats the title from that message's name, and the help button sends its
 * role id through GoldMinerControl.HelpOther before closing.
 */
using Proto;
using System;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using XLua;
[Hotfix]
public class GoldMinerHelpView : BaseView<GoldMinerHelpView>
{
    public override string url { get { return "UI/GoldMiner/GoldMinerHelpView.assetbundle"; } }

    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

    private UILabel m_title;
    private ItemContainer m_rewardItem1;
    private ItemContainer m_rewardItem2;
    private Button m_btnHelp;
    private MinerAssistMsg_151_5 msg;
    protected override void Init()
    {
        base.Init();

        m_title = FindInChild<UILabel>("title");
        m_rewardItem1 = FindChild("item1").AddMissingComponent<ItemContainer>().initContainer();
        m_rewardItem2 = FindChild("item2").AddMissingComponent<ItemContainer>().initContainer();
        m_btnHelp = FindInChild<Button>("btn_help");
        m_btnHelp.onClick = OnHelpClick;
    }

    private void OnHelpClick(GameObject go)
    {
        GoldMinerControl.Instance.HelpOther(msg.roleId);
        CloseView();
    }

    /// <summary>
    /// The message is stored before OpenView so that HandleAfterOpenView and OnHelpClick can read
    /// it.
    /// </summary>
    public void InitOpenView(MinerAssistMsg_151_5 msg)
    {
        this.msg = msg;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        InitReward();
		m_title.text = string.Format(LanguageManager.GetWord("GoldMinerTip"), msg.name);
    }

    static Predicate<SysGiftVo> cue;
    /// <summary>
    /// Finds the gift entry with id 1000050 and type 5. Each of the two slots gets the first and
    /// second values of one of the first two entries in that gift's first goods group.
    /// </summary>
    private void InitReward()
    {
        SysGiftVo model = BaseDataMgr.instance.GetDataListByType<SysGiftVo>().Find((SysGiftVo g) => {
            return g.id == 1000050 && g.type == 5;
        });
        m_rewardItem1.SetItem(model.goods[0][0][0], model.goods[0][0][1], true);
        m_rewardItem2.SetItem(model.goods[0][1][0], model.goods[0][1][1], true);
    }
}
