/*
 * Builds the guild shop list from the SysGuildShopVo config, cloning one row per entry from a
 * hidden template and naming each row by shop id. Each row shows price, currency icon, limit and
 * remaining count from GuildShopMode's purchase records. Its button is gated by the config's
 * authority against the player's guild position and by the count left. Opening the view requests
 * shop info. That reply rebuilds all rows, a buy reply updates only the row found by id, and
 * GuildMode updates refresh fund, level and contribution.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using Proto;
using PCustomDataType;
using com.game.consts;
using com.game.Public.Rules;
using com.game.Public.Confirm;
using com.game.Public.Message;
using XLua;
namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族商店
    /// </summary>
    public class GuildShopView : BaseView<GuildShopView>
    {

        /// <summary>
        /// Config entries, one shop row each; read again on every rebuild.
        /// </summary>
        private List<SysGuildShopVo> GuildShopList;//配置读取集合
        private GameObject itemModel;
        private UIGrid items;
        private UILabel lab_lvl;
        private UILabel lab_money;
        private UILabel lab_contribution;
        private GameObject timesParent;//次数父级对象
        /// <summary>
        /// Latest guild info from GuildMode. It supplies the fund and level labels and the fund
        /// check for cost type 14.
        /// </summary>
        private GuildBasicInfoMsg_31_6 msg;//家族信息
        /// <summary>
        /// 已购买物品列表
        /// </summary>
        public List<PKeyValue> alreadyBuyList;
        private static UIWidgetContainer.VoidDelegate dad;//按钮事件
        #region 重载函数

        public override string url
        {
            get { return "UI/Guild/GuildShopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 353;
            }
        }

        protected override void Init()
        {
            //帮助按钮
            this.FindInChild<Button>("rule").onClick = delegate(GameObject e) { RulesView.instance.ShowWindow(panelID, null); };

            //关闭按钮
            this.FindInChild<Button>("btn_close").onClick = (o) => CloseView();
            items = this.FindInChild<UIGrid>("ScrollView/Items");
            itemModel = FindChild("ScrollView/Items/item");
            lab_money = this.FindInChild<UILabel>("guild/money/money");
            lab_lvl = this.FindInChild<UILabel>("guild/lvl/lvl");
            lab_contribution = this.FindInChild<UILabel>("guild/contribution/contribution");
            initShopItems();//初始化UI展示列表
            // initShopItems runs before any shop reply arrives, so rows start from whatever
            // purchase list GuildShopMode already holds. The request sent on open brings fresh
            // counts.
            UpdateGuildInfo();
        }
        #endregion
        /// <summary>
        /// 更新家族信息
        /// </summary>
        private void UpdateGuildInfo()
        {
            msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Labels change only when both the guild info and its other block exist; otherwise
            // they keep their last text.
            if (msg != null)
                if (msg.other != null)
                {
                    lab_money.text = msg.other.fund.ToString();
                    lab_lvl.text = msg.info.lvl.ToString();
                }
        }

        /// <summary>
        /// 更新兑换项
        /// </summary>
        private void UpdateShopItem(GuildShopBuyItemMsg_31_69 msg)
        {
            bool isHasTimes = true;//是否有购买次数
            SysGuildShopVo ShopItem = BaseDataMgr.instance.GetDataById<SysGuildShopVo>(msg.id);
            GameObject go = NGUITools.FindChild(items.gameObject, msg.id.ToString());
            UILabel labtimes = NGUITools.FindInChild<UILabel>(go, "times/times");
            // The remaining count is limit[1] minus times bought, so limit 5 with times 3 shows
            // 2/5. A limit[1] of 0 means no cap.
            labtimes.text = string.Format("{0}/{1}", ShopItem.limit[1] - msg.times, ShopItem.limit[1]);
            isHasTimes = (ShopItem.limit[1] - msg.times == 0) ? false : true;//已有记录数大于配置数则没限购次数了
            //次数已用完且配置次数不为0时显示禁用状态
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "btn_get/dis"), !(isHasTimes || ShopItem.limit[1] == 0));
            // The click handler built in initShopItems captured the row's earlier isHasTimes. An
            // exhausted, capped row therefore needs its handler replaced so that it shows the
            // sold-out message.
            if ((!isHasTimes) && ShopItem.limit[1] != 0)
            {
                NGUITools.FindInChild<Button>(go, "btn_get").onClick = delegate(GameObject o) { MessageManager.Show(LanguageManager.GetWord("GuildShopView_1000"), MessageManager.ShowType.NORMAL); };
            }
        }
        /// <summary>
        /// 初始化所有兑换项
        /// </summary>
        private void initShopItems()
        {
            alreadyBuyList = Singleton<GuildShopMode>.Instance.list;
            GuildShopList = BaseDataMgr.instance.GetDataListByType<SysGuildShopVo>();
            lab_contribution.text = Singleton<GuildMode>.Instance.Devotion.ToString();//贡献度
            // Walks the children backwards and removes every earlier clone while keeping the
            // template.
            for (int i = items.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = items.transform.GetChild(i);
                if (child.gameObject != itemModel)
                {
                    // Destroy waits for the frame's end; hidden, the old row is left out of the
                    // Reposition below.
                    child.gameObject.SetActive(false);
                    GameObject.Destroy(child.gameObject);
                }
            }
            // The template is active only while cloning, so each copy starts active. It is hidden
            // again after the loop.
            itemModel.SetActive(true);
            for (int j = 0; j < GuildShopList.Count; j++)
            {
                bool isHasTimes = true;//是否限制次数
                SysGuildShopVo shopItem = GuildShopList[j];
                GameObject ChildGameobject = NGUITools.AddChild(items.gameObject, itemModel);
                // Each row is named by its shop id so that UpdateShopItem and the confirm callback
                // can find the row or parse the id back.
                ChildGameobject.name = shopItem.id.ToString();
                NGUITools.FindInChild<UILabel>(ChildGameobject, "ItemName/ItemName").text = shopItem.name;
                NGUITools.FindInChild<UILabel>(ChildGameobject, "price/price").text = shopItem.cost.ToString();//价格
                NGUITools.FindInChild<UILabel>(ChildGameobject, "desc/desc").text = shopItem.desc;
                NGUITools.FindInChild<UISprite>(ChildGameobject, "permissions").spriteName = "mall_" + shopItem.tag;//标签

                Button btn = NGUITools.FindInChild<Button>(ChildGameobject, "btn_get");
                UILabel getdesc = NGUITools.FindInChild<UILabel>(ChildGameobject, "getdesc/getdesc");//兑换限制权限提示
                UISprite priceIcon = NGUITools.FindInChild<UISprite>(ChildGameobject, "price/icon");
                UILabel ItemTimes = NGUITools.FindInChild<UILabel>(ChildGameobject, "times/times");
                GameObject timesDesc = NGUITools.FindChild(ChildGameobject, "times");

                // limit[0] picks the wording: 1 labels a personal limit, and any other value
                // labels a guild limit.
                if (shopItem.limit[0] == 1)
                {
                    NGUITools.FindInChild<UILabel>(ChildGameobject, "times/desc").text = LanguageManager.GetWord("GuildShopView_800");//个人兑换限制
                    
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(ChildGameobject, "times/desc").text = LanguageManager.GetWord("GuildShopView_900");//家族兑换限制
                }
                // limit[1] is the count cap. A value of 0 hides the count area and leaves
                // purchases unrestricted by count.
                timesDesc.SetActive(shopItem.limit[1] > 0);
                // Starts at full; a matching purchase record then overwrites it. For example,
                // limit 3 with 1 bought shows 2/3. Only reaching 0 marks the row exhausted.
                ItemTimes.text = string.Format("{0}/{1}", shopItem.limit[1], shopItem.limit[1]);
                //初始化刷新已购买列表
                foreach (PKeyValue pItemV in alreadyBuyList)
                {
                    if (pItemV.key == shopItem.id)
                    {
                        ItemTimes.text = string.Format("{0}/{1}", shopItem.limit[1] - pItemV.val, shopItem.limit[1]);
                        isHasTimes = (shopItem.limit[1] - pItemV.val == 0) ? false : true;
                        break;
                    }
                }
                // authority 1 allows only the leader and vice president, and 2 allows every
                // position except KEYER. Any other value leaves the button as the template has it.
                switch (shopItem.authority)
                {
                    case 0://0属于每个人都可以
                        btn.SetActive(true);
                        NGUITools.SetActive(getdesc, false);
                        break;
                    case 1://长老及以上可以（1：族长 , 2：长老 , 3：队长 , 4：队员 , 5：备选队员）
                        if (MeVo.instance.guildPosition == (byte)GuildPosition.VICE_PRESIDENT || MeVo.instance.guildPosition == (byte)GuildPosition.LEADER)
                        {
                            btn.SetActive(true);
                            NGUITools.SetActive(getdesc, false);
                        }
                        else
                        {
                            btn.SetActive(false);
                            NGUITools.SetActive(getdesc, true);
                            getdesc.text = LanguageManager.GetWord("GuildShopView_600");//长老以上可兑换
                        }
                        break;
                    case 2://队长及队员可购买
                        if (MeVo.instance.guildPosition != (byte)GuildPosition.KEYER)
                        {
                            btn.SetActive(true);
                            NGUITools.SetActive(getdesc, false);
                        }
                        else
                        {
                            btn.SetActive(false);
                            NGUITools.SetActive(getdesc, true);
                            getdesc.text = LanguageManager.GetWord("GuildShopView_700");//队长以上可兑换
                        }
                        break;
                }
                
                // Picks the price icon by currency type; an unlisted type keeps the template's
                // icon.
                switch (shopItem.cost_type)
                {
                    case 1://钻石          // 1: 钻石 ,13 : 家族贡献
                        priceIcon.spriteName = "icon_ls_1";
                        break;
                    case 2://铜钱
                        priceIcon.spriteName = "icon_bz_1";
                        break;
                    case 13://贡献度
                        priceIcon.spriteName = "icon_yb_4";
                        break;
                    case 14://家族资金
                        priceIcon.spriteName = "icon_yb_3";
                        break;
                }

                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(ChildGameobject, "item")).initContainer();
                item.gameObject.SetActive(true);
                item.setGoods(shopItem.icon, 0, true);
                item.updateGoodsSprite();
                // The disabled overlay shows only when the count is used up and a cap exists.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn.gameObject, "dis"), !(isHasTimes || shopItem.limit[1] == 0));
                // shopItem and isHasTimes are declared inside the loop, so each closure captures
                // its own copies and a click acts on its own row.
                btn.onClick = delegate(GameObject o)
                {
                    if ((isHasTimes) || shopItem.limit[1] == 0)
                    {
                        switch (shopItem.cost_type)
                        {
                            case 1://钻石 
                                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < shopItem.cost)
                                {
                                    Singleton<GuildShopControl>.Instance.Sen_31_69(shopItem.id);
                                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_100"), MessageManager.ShowType.NORMAL);
                                    return;
                                }
                                break;
                            case 2:
                                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind) < shopItem.cost)
                                {
                                    ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildShopView_200"), shopItem.cost), "OK_CANCEL", delegate()
                                    {
                                        // Recovers the id from the name of the button's parent,
                                        // which is the row named after the shop id.
                                        Singleton<GuildShopControl>.Instance.Sen_31_69(uint.Parse(o.transform.parent.name));
                                    });
                                    return;
                                }
                                break;
                            case 13://贡献度
                                // Contribution is checked against GuildMode.Devotion, and fund
                                // against the cached msg as of the last UpdateGuildInfo.
                                if (Singleton<GuildMode>.Instance.Devotion < shopItem.cost)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_300"), MessageManager.ShowType.NORMAL);
                                    return;
                                }
                                break;
                            case 14://家族资金
                                if (msg.other.fund < shopItem.cost)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_400"), MessageManager.ShowType.NORMAL);
                                    return;
                                }
                                break;
                        }
                        // Reached once the cost checks pass. The reply comes back through
                        // GuildShopMode as UPDATE_BUYITEM.
                        Singleton<GuildShopControl>.Instance.Sen_31_69(shopItem.id);
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("GuildShopView_1000"), MessageManager.ShowType.NORMAL);
                    }
                };
            }
            itemModel.SetActive(false);
            // Laid out after the template is hidden, so only the new rows take part.
            items.Reposition();
        }
        protected override void HandleAfterOpenView()
        {
            // Each open asks the server for the shop list. The reply raises UPDATE_GUILDSHOP and
            // causes a full rebuild.
            Singleton<GuildShopControl>.Instance.Sen_31_68();
        }

        #region UI事件
        /// <summary>
        /// Handlers added here are removed in CancelUpdateHandler. Both lists must match, or a
        /// closed view keeps receiving updates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuildShopMode>.Instance.dataUpdated += updateHandler;
            Singleton<GuildShopMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GuildMode>.Instance.dataUpdated += updateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildShopMode>.Instance.dataUpdated -= updateHandler;
            Singleton<GuildShopMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GuildMode>.Instance.dataUpdated -= updateHandler;
        }

        /// <summary>
        /// 数据更新回调
        /// </summary>
        /// <param name="code"></param>
        public void updateHandler(object sender, int code)
        {
            // GuildShopMode and GuildMode both feed this handler, so the sender is checked before
            // the code.
            if (sender == Singleton<GuildShopMode>.Instance)
            {
                if (code == Singleton<GuildShopMode>.Instance.UPDATE_GUILDSHOP)
                {
                    // A full shop reply refreshes the guild labels and rebuilds every row from the
                    // new purchase list.
                    UpdateGuildInfo(); initShopItems();
                }
            }
            if (sender == Singleton<GuildMode>.Instance)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO)
                {
                    UpdateGuildInfo();
                }
                if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)//贡献度
                {
                    lab_contribution.text = Singleton<GuildMode>.Instance.Devotion.ToString();//贡献度
                }
            }
        }


        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<GuildShopMode>.Instance)
            {
                if (code == Singleton<GuildShopMode>.Instance.UPDATE_BUYITEM)
                {
                    // A buy reply changes only its own row. The whole list is rebuilt later, when
                    // the shop info requested after the purchase arrives.
                    GuildShopBuyItemMsg_31_69 tmpMsg = param as GuildShopBuyItemMsg_31_69;
                    UpdateGuildInfo();//购买成功更新兑换次数
                    UpdateShopItem(tmpMsg);
                }
            }
        }
        #endregion

    }

}
