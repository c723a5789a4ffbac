/*
 * Lets the player pick a quantity of one guild goods entry and then donate it (open type 1) or
 * exchange it (open type 2). It shows the storage score for the chosen amount. InitOpenView sets
 * the goods, the mode and a starting count of 1 before opening, and HandleAfterOpenView relabels
 * the panel for that mode. The add and reduce buttons move selectNum within 0 to the goods count,
 * and confirm sends a one-entry key/value list to GuildMode or GuildControl. In exchange mode a
 * permitted user can open GuildDestroyView for the whole stack, and this view closes when a
 * depot-delete update arrives.
 */
using System.Collections.Generic;
using Com.Game.Module.Guild;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.sound;
using com.game.vo;
using com.game.vo;
using PCustomDataType;
using com.game.utils;
using com.game.manager;
using com.game.data;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class GuildDonateView : BaseView<GuildDonateView>
{
    private UILabel m_titleName;
    private Button m_btnAdd;
    private Button m_btnReduce;
    private Button m_btnConfirm;
    private Button m_btnCancel;
    private Button m_btnMax;
    private UILabel m_selectNum;
    private UILabel m_needScore;
    private UILabel m_tip;
    private ItemContainer m_itemContainer;


    private const int DONATE_TYPE = 1;
    private const int EXCHANGE_TYPE = 2;


    public override string url
    {
        get
        {
            return "UI/Guild/GuildDonateView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    /// <summary>
    /// Chosen quantity; ChangeSelectItem keeps it between 0 and m_thisGoods.count.
    /// </summary>
    private int selectNum = 0;
    private PGoods m_thisGoods;
    private Button m_btnDelect;
    /// <summary>
    /// Holds DONATE_TYPE or EXCHANGE_TYPE. Every check compares against DONATE_TYPE only, so any
    /// other value behaves like exchange.
    /// </summary>
    private int m_openType = DONATE_TYPE;

    protected override void Init()
    {
        base.Init();
        m_titleName = FindInChild<UILabel>("title/title");
        m_btnAdd = FindInChild<Button>("select/btn_add");
        m_btnReduce = FindInChild<Button>("select/btn_reduce");
        m_btnReduce.onClick = delegate(GameObject o) { ChangeSelectItem(-1); };
        m_selectNum = FindInChild<UILabel>("select/num");
        m_btnAdd.onClick = delegate(GameObject o) { ChangeSelectItem(1); };
        m_needScore = FindInChild<UILabel>("need/num");
        m_tip = FindInChild<UILabel>("need/tip");
        m_btnCancel = FindInChild<Button>("btn_cancel");
        m_btnCancel.onClick = delegate(GameObject o) {

            CloseView();
        };
        m_btnConfirm = FindInChild<Button>("btn_confirm");
        m_btnConfirm.onClick = OnConfirmClick;
        m_btnDelect = FindInChild<Button>("select/btn_delect");
        // Hidden by default. HandleAfterOpenView shows it only in exchange mode and only when
        // CheckPermission passes.
        m_btnDelect.SetActive(false);
        m_btnDelect.onClick = OnDelectClick;
        m_itemContainer = FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
        m_btnMax = FindInChild<Button>("select/btn_max");
        m_btnMax.onClick = OnMaxClick;
    }
    // 选择道具最大数量
    void OnMaxClick(GameObject go)
    {
        // Sets the quantity to the whole stack, then refreshes the score and count labels.
        selectNum = m_thisGoods.count;
        UpdateNeedScore();
    }

    void OnDelectClick(GameObject go)
    {
        // Sends the entry id with the full stack count, so the destroy dialog covers the whole
        // entry whatever selectNum is.
        List<PKeyValue> keyValueList = GetKVList(m_thisGoods.id, m_thisGoods.count);
        Singleton<GuildDestroyView>.Instance.InitOpenView(keyValueList);
    }
    public override void RegisterUpdateHandler()
    {
        Singleton<GuildMode>.Instance.dataUpdated += UpdateDepotInfoHander;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateDepotInfoHander;
    }

    private void UpdateDepotInfoHander(object sender, int code)
    {
        // A deleted depot item may be the one shown here, so the dialog closes.
        if (code == Singleton<GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)
        {
           CloseView();
        }
    }

    private void ChangeSelectItem(int i)
    {
        if (m_openType == DONATE_TYPE)
        {
            // Example: with count 3 and selectNum 3, adding 1 gives 4 and is rejected. With
            // selectNum 0, subtracting 1 gives -1 and is rejected.
            if (selectNum + i >= 0 && selectNum + i <= m_thisGoods.count)
            {
                selectNum += i;
                UpdateNeedScore();
            }
        }
        else
        {
            // Exchange mode also passes the goods id and the new total to GuildMode.CheckCanBuy. A
            // false answer leaves selectNum unchanged.
            if (selectNum + i >= 0 && selectNum + i <= m_thisGoods.count && Singleton<GuildMode>.Instance.CheckCanBuy(m_thisGoods.goodsId, (uint)(selectNum + i)))
            {
                selectNum += i;
                UpdateNeedScore();
            }
        }
    }
    // openType 1 为捐献 2 为兑换
    public void InitOpenView(int openType, PGoods goods)
    {
        m_thisGoods = goods;
        // Starting at 1 lets confirm work at once; a 0 here would make OnConfirmClick show an
        // error.
        selectNum = 1;
        m_openType = openType;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        // Interim value, overwritten by UpdateNeedScore at the end of this method.
        m_needScore.text = 0.ToString();
        m_titleName.text = m_openType == DONATE_TYPE ? "捐献材料" : "兑换材料";
        m_tip.text = m_openType == DONATE_TYPE ? "捐献获得积分" : "兑换所需积分";
        m_btnConfirm.label.text = m_openType == DONATE_TYPE ? "捐献" : "兑换";
        m_btnDelect.SetActive(!(m_openType == DONATE_TYPE) && Singleton<GuildMode>.Instance.CheckPermission());
        m_itemContainer.setGoods(m_thisGoods.goodsId);
        m_itemContainer.updateGoodsSprite();
        UpdateNeedScore();
        base.HandleAfterOpenView();
    }

    private void OnConfirmClick(GameObject obj)
    {
        // A zero quantity, reachable through the reduce button, shows a mode-specific prompt and
        // sends nothing.
        if (selectNum == 0)
        {
            string exhchangWord = m_openType == DONATE_TYPE ? "请选择捐献数量" : "请选择兑换数量";
            ErrorCodeManager.ShowError(exhchangWord);
            return;
        }
        if (m_openType == DONATE_TYPE)
        {
            // Donations go through GuildMode and exchanges through GuildControl. Both receive the
            // one-entry list built by GetKVList.
            Singleton<GuildMode>.Instance.ContributeItems(GetKVList(m_thisGoods.id, selectNum));
        }
        else
        {
            Singleton<GuildControl>.Instance.GuildStorageExchange(GetKVList(m_thisGoods.id, selectNum));
        }
        CloseView();
    }
                      
    /// <summary>
    /// Wraps an entry id and a count into the single-element key/value list the guild requests
    /// take. The count is cast to uint, so it must not be negative.
    /// </summary>
    List<PKeyValue> GetKVList(uint id, int num)
    {
        PKeyValue keyValue = new PKeyValue();
        keyValue.key = id;
        keyValue.val = (uint)num;
        List<PKeyValue> resultList = new List<PKeyValue> {
            keyValue
        };
        return resultList;
    }

    void UpdateNeedScore()
    {
       // Score is the per-unit storage score times the quantity; for example, 15 per unit with 4
       // selected shows 60.
       m_needScore.text = (Singleton<GuildMode>.Instance.GetStorageScoreById(m_thisGoods.goodsId) * selectNum).ToString();
       m_selectNum.text = selectNum.ToString();
    }
}
