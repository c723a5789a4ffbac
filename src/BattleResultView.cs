/*
 * BattleResultViewVO carries a result code, a description, optional rewards and label/value rows.
 * BattlelResultView displays that data. Callers must use OpenViewByVO, which stores the VO and an
 * optional close callback before opening; plain OpenView throws. Init locates the labels, hides
 * the reward template, and attaches a countdown whose callback closes the view.
 * HandleAfterOpenView then fills three rows, sets the title from the result code, and clones the
 * template once per reward.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using com.game.manager;
using com.game.module.test;
using System.Security.AccessControl;


/// <summary>
/// 战斗结算界面
/// </summary>
///
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BattleResultViewVO
{
    public string desc;

    /// <summary>
    /// Codes 1, 2 and 3 select a title text and colour; any other value leaves the title as it was.
    /// </summary>
    public int result;

    public List<PCustomDataType.PKeyValue> reward;

    /// <summary>
    /// Each entry is a two-element array holding a label and a value. HandleAfterOpenView reads
    /// exactly the first three entries, so a VO needs at least three addVal calls.
    /// </summary>
    public List<string[]> valList = new List<string[]>();

    /// <summary>
    /// When false, the title label is hidden regardless of result.
    /// </summary>
    public bool isShowResult = true;

    public BattleResultViewVO(int result, string desc)
    {
        this.result = result;
        this.desc = desc;
    }

    public void addVal(string label, string val)
    {
        valList.Add(new string[] { label, val });
    }
}
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BattlelResultView : BaseView<BattlelResultView>
{
    public UILabel lab_1;
    public UILabel lab_val1;

    public UILabel lab_2;
    public UILabel lab_val2;

    public UILabel lab_3;
    public UILabel lab_val3;

    public UILabel title;
    public UILabel desc;

    public BattleResultViewVO resultVO;

    private UIGrid grid;

    private GameObject rewardTemp;

    /// <summary>
    /// Invoked before CloseView, whether closing comes from the countdown or from its back button.
    /// </summary>
    public Action closeCallBack;

    BattleResultAutoGoCity autoGoCity;

    public override string url
    {
        get { return "UI/GuildBattle/BattlelResultView.assetbundle"; }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.BattleView;
        }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool IsFullUI
    {
        get { return false; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    protected override void Init()
    {
        lab_1 = FindInChild<UILabel>("lab_1");
        lab_val1 = FindInChild<UILabel>("lab_val1");

        lab_2 = FindInChild<UILabel>("lab_2");
        lab_val2 = FindInChild<UILabel>("lab_val2");

        lab_3 = FindInChild<UILabel>("lab_3");
        lab_val3 = FindInChild<UILabel>("lab_val3");

        title = FindInChild<UILabel>("title");
        desc = FindInChild<UILabel>("desc");
        grid = FindInChild<UIGrid>("grid");
        rewardTemp = FindChild("grid/item");
        // The template stays inactive; each clone is activated on its own.
        rewardTemp.SetActive(false);
        autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
        // Routes both the timeout and the back button through the same closing path.
        autoGoCity.callBack = OnCloseBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Throws if valList has fewer than three rows.
        lab_1.text = resultVO.valList[0][0];
        lab_val1.text = resultVO.valList[0][1];

        lab_2.text = resultVO.valList[1][0];
        lab_val2.text = resultVO.valList[1][1];

        lab_3.text = resultVO.valList[2][0];
        lab_val3.text = resultVO.valList[2][1];

        desc.text = resultVO.desc;
        switch (resultVO.result)
        {
            case 1: // win
                title.text = LanguageManager.GetWord("PvPDuelResultView_100");
                title.color = Color.yellow;
                break;
            case 2:
                title.text = LanguageManager.GetWord("PvPDuelResultView_200");
                title.color = Color.white;
                break;
            case 3: //out of round
                title.text = LanguageManager.GetWord("PvPDuelResultView_300");
                title.color = new Color(243f/255f,152f/255f,0);
                break;
        }
        NGUITools.SetActive(title, resultVO.isShowResult);

        PCustomDataType.PKeyValue val;
        if (resultVO.reward != null)
        {
            for (int i = 0; i < resultVO.reward.Count; i++)
            {
                val = resultVO.reward[i];
                // Each reward gets its own clone of the hidden template under the grid.
                GameObject item = NGUITools.AddChild(grid.gameObject, rewardTemp);
                item.SetActive(true);
                ItemContainer reward = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                reward.setGoods(val.key);
                reward.setItemCount(val.val, true);
                reward.updateGoodsSprite();
            }
        }
        grid.Reposition();

        if (resultVO.reward != null && resultVO.reward.Count != 0)
        {
            // Shifts the grid left by 45 for each reward beyond the first. For example, 1 reward
            // gives x = 0 and 3 rewards give x = -90; y is kept.
            grid.transform.localPosition = new Vector3((resultVO.reward.Count - 1) * (-45), grid.transform.localPosition.y, 0);
        }
    }


    public override void OpenView()
    {
        // Forces callers through OpenViewByVO so that resultVO is never missing.
        throw new Exception(LanguageManager.GetWord("BattlelResultView_100"));
    }

    public void OpenViewByVO(BattleResultViewVO vo, Action closeCallBack = null)
    {
        // These must be set before base.OpenView, because HandleAfterOpenView reads resultVO.
        resultVO = vo;
        this.closeCallBack = closeCallBack;
        base.OpenView();
    }

    void OnCloseBtnClick()
    {
        if (closeCallBack != null)
        {
            // The caller's callback runs before the view closes.
            closeCallBack();
        }
        CloseView();
    }
}
