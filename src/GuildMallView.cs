/*
 * Shows the guild shop, where limited goods are bought with guild devotion. UpdateInfo builds one
 * grid row for each limited good that MallMode holds for the guild type. Each row's toggle copies
 * its good into limit, pg and vo, then calls UpdatebuyInfo to fill the side panel. The purchase
 * count lives in CurBuyCount and changes through the +/- buttons, through held presses stepped by
 * Update and UpdateNum, or through the number keyboard; onBuy sends it to MallMode. A MallMode
 * dataUpdated event for limit or goods info rebuilds the whole list.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.main;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Guild;
using Com.Game.Module.KeyBoard;
using com.game.utils;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;


[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuildMallView : BaseView<GuildMallView>
{
    public override int panelID
    {
        get { return 353; }
    }

    UIGrid gri_griItem;
    UILabel lab_lvl;
    PCustomDataType.PGoodsSimple pg;
    SysItemVo vo;
    PCustomDataType.PLimitGoods limit;

    UILabel BuyCount;
    UILabel AllPrice;
    UILabel lab_name;
    UILabel lab_limit;
    UILabel lab_desc;
    UILabel lab_num;
    UILabel lab_price;

    UILabel lab_hav;
    UILabel lab_none;

    int curCanUseMaxCount = 999;
 
    Button btn_add;//加
    Button btn_sub;//减
    Button btn_buy;

    UnityEngine.GameObject icon;//获取框

    /// <summary>
    /// Hold-to-repeat flags for the decrease (stater) and increase (statea) buttons. Both share
    /// nextTime, the earliest Time.time at which the next repeated step may fire.
    /// </summary>
    private bool statea;
    private bool stater;
    private float nextTime;

    int _curBuyCount = 1;
    /// <summary>
    /// Accepts only values from 1 to limit.count; anything else is dropped and the labels keep
    /// their old text. For example, with limit.count 5 and price 20, setting 6 changes nothing,
    /// while setting 3 shows "3" and a total of 60, coloured by comparing it with the current
    /// devotion.
    /// </summary>
    int CurBuyCount
    {
        get { return _curBuyCount; }
        set
        {
            if (value > limit.count)
            {
            }
            else 
            {
                if (value > 0)
                {
                    _curBuyCount = value;
                    BuyCount.text = CurBuyCount.ToString();
                    AllPrice.text = (CurBuyCount * limit.price).ToString();
                    VoUtils.SetLabelColorByEnough(AllPrice, (uint)CurBuyCount * limit.price, Singleton<GuildMode>.Instance.Devotion);
                }
            }
        }
    }

    protected override void Init()
    {
        gri_griItem = this.FindInChild<UIGrid>("scrollview/grid");
        lab_lvl = this.FindInChild<UILabel>("lvl");
        lab_hav = this.FindInChild<UILabel>("buyView/info/hav/num");
        lab_desc = this.FindInChild<UILabel>("buyView/info/desc/desc");
        lab_name = this.FindInChild<UILabel>("buyView/info/itemName");
        // Opens the shared number keyboard with the current count filled in; the typed text comes
        // back through UpdateKeyBoardNum.
        this.FindInChild<Button>("buyView/info/numSelect/use_count/Background").onClick = (o) =>
        {
            Singleton<KeyBoardView>.Instance.OpenView(CurBuyCount.ToString(), gameObject, new Vector3(205, 0, 0), UpdateKeyBoardNum);
        };
        lab_limit = this.FindInChild<UILabel>("buyView/info/num");
        BuyCount = this.FindInChild<UILabel>("buyView/info/numSelect/use_count/Label");
        AllPrice = this.FindInChild<UILabel>("buyView/info/price/price");
        btn_add = this.FindInChild<Button>("buyView/info/numSelect/btn_increase");
        btn_sub = this.FindInChild<Button>("buyView/info/numSelect/btn_decrease");
        btn_sub.onClick = this.onDecreaseCount;
        btn_add.onClick = this.onIncreaseCount;
        // onPress reports a press (true) and a release (false), which start or stop the repeat
        // that UpdateNum performs each frame.
        btn_sub.onPress = (o, b) =>
        {
            ReductionNum(o,b);
        };
        btn_add.onPress = (o, b) =>
        {
            AddNum(o, b);
        };
        icon = FindChild("buyView/info/item");
        btn_buy = FindInChild<Button>("buyView/info/btn_buy");
        btn_buy.onClick = onBuy;
        lab_none = this.FindInChild<UILabel>("buyView/info/none");
    }
    private void UpdateKeyBoardNum(string str)
    {
        int count = int.Parse(str);
        // Clamps to limit.count before the setter, so typing 12 with 5 left gives 5 instead of
        // being dropped. Zero or negative input is still ignored by the setter.
        CurBuyCount = count > limit.count ? (int)limit.count : count;
    }

    void UpdateInfo()
    {
        // VoUtils supplies as many grid rows as there are goods, so list and data share indexes.
        List<PCustomDataType.PLimitGoods> data = Singleton<MallMode>.Instance.limit[(byte)LimitType.GuildDePoints];   
        List<UnityEngine.GameObject> list = VoUtils.GetGameObjList(gri_griItem, data.Count);

        for (int i = 0; i < list.Count; i++)
        {
            PCustomDataType.PLimitGoods limitGoods = data[i];

            // Only the first item of each limited good is shown in the row and in the buy panel.
            PCustomDataType.PGoodsSimple guideItemGoods = limitGoods.items[0];
            var guideItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(guideItemGoods.id);
     
            list[i].FindInChild<UILabel>("name").text = guideItemVo.name;
            list[i].FindInChild<UILabel>("price").text = limitGoods.price.ToString();
            list[i].FindInChild<UISprite>("iocn").SetItemIcon(VoUtils.GetMoneyIcon(limitGoods.moneyType));
            // For rows below the required guild level, the remaining/total count is hidden and the
            // level requirement is shown instead.
            if (Singleton<GuildMode>.Instance.MyGuildInfo.info.lvl >= limitGoods.lvlLimit)
            {
                list[i].FindInChild<UILabel>("num").SetActive(true);
                list[i].FindInChild<UILabel>("num").text = limitGoods.count + "/" + limitGoods.sum;
                list[i].FindInChild<UILabel>("lvl").text = string.Empty;
            }
            else
            {
                list[i].FindInChild<UILabel>("lvl").text = string.Format("家族达到{0}级购买", limitGoods.lvlLimit);
                list[i].FindInChild<UILabel>("num").SetActive(false);
            }
            //点击事件
            list[i].FindInChild<UIToggle>("btn").onStateChange = (o) =>
            {
                // limitGoods and the item are declared inside the loop, so each row's handler
                // captures its own good. This handler is the only code that sets limit, pg and vo.
                if (o)
                {
                    limit = limitGoods;
                    pg = guideItemGoods;
                    vo = guideItemVo;             
                    UpdatebuyInfo();
                }
            };

            // Marks the row as sold out when no purchases remain.
            list[i].FindChild("over").SetActive(limitGoods.count == 0);
            ItemContainer ic = list[i].FindChild("0").AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(guideItemGoods.id, 0, true);
            ic.setItemCount(guideItemGoods.count, true, false, false, 1);
            ic.updateGoodsSprite();
 
        }

        if (list.Count > 0)
        {
            list[0].FindInChild<UIToggle>("btn").ForceSetValueTrue();//默认选中第一个
        }

    }

    public override void Update()
    {
        UpdateNum();
    }

    void onBuy(GameObject go)
    {

        // The total is checked against the bag count of this money item.
        uint moneyId = VoUtils.GetMoneyId(13);//使用货币的物品id

        // The total is price times count; for example, price 20 and count 3 need 60. If the bag
        // holds less, the guide view for getting that item opens and no request is sent.
        if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(moneyId) < limit.price * CurBuyCount)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(moneyId);
            return;
        }

        Singleton<MallMode>.Instance.ApplyBuyGoods((byte)LimitType.GuildDePoints, limit.id, (uint)CurBuyCount);

    }

    void UpdatebuyInfo()
    {
        lab_desc.text = vo.desc;
        lab_name.text = vo.name;
        lab_limit.text = limit.count + "/" + limit.sum;
        ItemContainer ic = icon.AddMissingComponent<ItemContainer>().initContainer();
        ic.setGoods((uint)vo.id, 0, true);
        ic.updateGoodsSprite();
        lab_hav.text = Singleton<GuildMode>.Instance.Devotion.ToString();
        // The buy button and the "none" label are exclusive: the button shows only when the guild
        // level reaches lvlLimit.
        btn_buy.SetActive(limit.lvlLimit <= Singleton<GuildMode>.Instance.MyGuildInfo.info.lvl);
        lab_none.SetActive(limit.lvlLimit > Singleton<GuildMode>.Instance.MyGuildInfo.info.lvl);
        // Resets the count to 1 for each newly selected good, which also refreshes the total and
        // its colour.
        CurBuyCount = 1;
        UpdateNum();
    }

    protected override void HandleAfterOpenView()
    {
        // Asks MallMode for the guild limit list; the grid itself is built only in
        // UpateDateHandle. The money bar switches to devotion while the shop is open.
        Singleton<MallMode>.Instance.ApplyLimitInfo((byte)LimitType.GuildDePoints, true);
        Singleton<GuildMode>.Instance.RedPoints.Remove(4);
        Singleton<MoneyView>.Instance.ShowDevotion();
    }

    public override void CloseView()
    {
        // Restores the gold display that HandleAfterOpenView swapped for devotion.
        Singleton<MoneyView>.Instance.ShowGold(); 
        base.CloseView();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<MallMode>.Instance.dataUpdated += UpateDateHandle;
    }

    public override void CancelUpdateHandler()
    {
        // Removes the same handler that RegisterUpdateHandler added.
        Singleton<MallMode>.Instance.dataUpdated -= UpateDateHandle;
    }

    private void UpateDateHandle(object sender, int code)
    {
        // Either code rebuilds every row and then force-selects the first row again.
        if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO || code == Singleton<MallMode>.Instance.UPDATE_GOODSINFO)
        {
            UpdateInfo();
        }
    }

    void onDecreaseCount(GameObject go)
    {
        // Single steps go through the setter, so they stop at 1 and at limit.count.
        CurBuyCount--;
        UpdateNum();
    }

    void onIncreaseCount(GameObject go)
    {
        CurBuyCount++;
        UpdateNum();
    }

    void AddNum(GameObject obj,bool state)
    {
        if (state)
        {
            // A press waits half a second before repeating. A release only clears the flag, so
            // nextTime keeps its last value.
            nextTime = Time.time + 0.5f;
        }
        statea = state;
    }

    void ReductionNum(GameObject obj, bool state)
    {
        if (state)
        {
            nextTime = Time.time + 0.5f;
        }
        stater = state;
    }

    public void UpdateNum()
    {
        if (stater)
        {
            // After the first delay, steps repeat every 0.065 seconds. A press at Time.time 10.0
            // gives the first repeat just after 10.5, then about 15 steps per second.
            if(Time.time>nextTime)
            {
                CurBuyCount--;
                nextTime = Time.time + 0.065f;
            }
        }
        if (statea)
        {
            if (Time.time > nextTime)
            {
                CurBuyCount++;
                nextTime = Time.time + 0.065f;
            }
        }
        // limit stays null until a row is selected, so the total is skipped before the first
        // selection.
        if (AllPrice != null && limit != null)
        {
            AllPrice.text = (CurBuyCount * limit.price).ToString();
            VoUtils.SetLabelColorByEnough(AllPrice, (uint)CurBuyCount * limit.price, Singleton<GuildMode>.Instance.Devotion);
        }
    }

    public void OpenTheView(bool isPower)
    {
        // isPower is not used, so the view opens the same way for either value.
        OpenView();
    }
}
