/*
 * Confirmation dialog for composing YuLing items. It shows the summed destroy value of the given
 * goods ids, and confirming resolves the items currently selected in the forge view's bag. Open it
 * through InitOpenView, because HandleAfterOpenView reads the id list stored there.
 */
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class YuLingComposeView : BaseView<YuLingComposeView>
{
    List<uint> m_goodsID;
    UILabel m_money;

    #region 基类override
    public override string url
    {
        get
        {
            return "UI/YuLingView/YuLingCompose.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override bool IsShowMoney
    {
        get { return false; }
    }

    protected override void Init()
    {
        base.Init();

        m_money = FindInChild<UILabel>("money");
        FindInChild<Button>("btn_cancel").onClick = delegate(GameObject go)
        {
            this.CloseView();
            // Cancelling also takes the forge view out of its compose state.
            Singleton<YuLingView>.Instance.m_daZaoView.CancelComposeState();
        };

        FindInChild<Button>("btn_confirm").onClick = delegate(GameObject go)
        {
            this.CloseView();
            // The selection is read from the forge view at confirm time, not from the ids passed
            // to InitOpenView.
            Singleton<YuLingControl>.Instance.ResolveItem(Singleton<YuLingModel>.Instance.GetSelComposeItem(Singleton<YuLingView>.Instance.m_daZaoView.m_ylBagItems));
        };
    }
    #endregion

    public void InitOpenView(List<uint> goodsID)
    {
        this.m_goodsID = goodsID;
        OpenView();
    }

    /// <summary>
    /// Sums SysEleSoul.destroy over all ids, e.g. values 50 and 30 show 80. An empty list shows 0,
    /// and every id must exist in the config.
    /// </summary>
    private void InitComposeInfo()
    {
        uint destoryNum = 0;
        for (int i = 0; i < m_goodsID.Count; i++)
        {
            SysEleSoul yulingData = BaseDataMgr.instance.GetDataById<SysEleSoul>(m_goodsID[i]);
            destoryNum += yulingData.destroy;
        }

        this.m_money.text = destoryNum.ToString();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        InitComposeInfo();
    }
}
