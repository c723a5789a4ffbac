/*
 * Shows the recharge window. It builds a grid of SysPay offers for the pay mode chosen in
 * MallMainView, ordered by diamond count, and starts a payment through PayUtils when an offer is
 * clicked. A second panel lists reward tiers from MallMode's pay-gift info with claim buttons and
 * scrolls to the first tier that can be claimed. MallMode and VIPModel notifications rebuild the
 * grid or the reward panel and toggle the hhhd markers. OpenView(99) makes the window open the
 * reward panel right after opening. In TW_CHECK mode the VIP block is hidden and the PayNum
 * amounts are added as extra offers, identified by their amount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Assets.Scripts.com.game.module.Mall;

using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.vo;

using Com.Game.Module.Manager;


using PCustomDataType;

using UnityEngine;

namespace com.game.module.Mall
{
    class PayView : BaseView<PayView>
    {

        #region 成员变量
        public string PayChannel = string.Empty;
        #endregion

        #region UI成员变量
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;

        private UILabel lblRechargeTips;
        private UILabel recharge_tips1;

        private UILabel lblExpProgressValue;
        private UISlider vipExpSplider;

        private Button btnVip;
        private Button btnVipNext;
        private GameObject hhhd_vip;

        private GameObject hhhd_payReturn;
        private Button btn_PayReturn;
        private Button btn_PayReturnClose;


        private GameObject PayReturnView;
        private UIScrollView PayReturnScrollView;
        private UIGrid PayReturnGrid;
        private GameObject PayReturnItemMode;


        private List<GameObject> itemList = new List<GameObject>();
        private UIPanel payPanel;

        private UILabel vipTips;

        /// <summary>
        /// The SysPay table keyed by id. It is loaded once in Init, and GetPayList walks its values
        /// on every rebuild.
        /// </summary>
        private  Dictionary<uint, object> dic;        //数据字典
        #endregion

        #region 常量
        /// <summary>
        /// Set by OpenView(int). The value 99 opens the reward panel once the window is shown.
        /// HandleAfterOpenView and HandleBeforeCloseView reset it to 0, so a later plain open does
        /// not reopen the panel.
        /// </summary>
        private int subView;

        /// <summary>
        /// Each pair is {amount, icon}. SetNewSysPay turns the amount into the id and money, with
        /// diamonds equal to amount×10, and uses the second value as the icon. CheckIsPayNum
        /// matches on the amount only.
        /// </summary>
        private int[][] PayNum = new[]
        {
            new []{1,900001},
            new []{3,900001},
            new []{8,900001},
            new []{18,900001},
            new []{60,900102},
            new []{93,900103},
            new []{588,900104}
        };

        /// <summary>
        /// The first claimable reward row from the last UpdatePayRewardView, or null if there is
        /// none. AutoRePosition reads its name as a row index.
        /// </summary>
        private GameObject curSelectPayReward;
        /// <summary>
        /// Compared against reward values divided by 10. Tiers above 5000 are cut off while the
        /// player's own total divided by 10 is still below 5000.
        /// </summary>
        const int n = 5000;
        #endregion

        #region 初始化
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            dic = BaseDataMgr.instance.GetDicByType<SysPay>();  //数据

            this.payPanel = NGUITools.FindInChild<UIPanel>(this.gameObject , "scrollView");
            this.scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
            this.grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
            this.baseGridItem = NGUITools.FindChild(gameObject, "scrollView/grid/0");

            lblRechargeTips = this.FindInChild<UILabel>("vip/recharge_tips");
            recharge_tips1 = this.FindInChild<UILabel>("vip/recharge_tips1");


            lblExpProgressValue = this.FindInChild<UILabel>("vip/exp_progress_bar/progress_value");

            vipExpSplider = this.FindInChild<UISlider>("vip/exp_progress_bar");

            this.btnVip = this.FindInChild<Button>("vip/btn_vip");

            hhhd_vip = this.btnVip.FindChild("hhhd");

            this.btnVipNext = this.FindInChild<Button>("vip/btn_vipnext");

            vipTips = this.FindInChild<UILabel>("vip/vipTips");


            this.btnVip.onClick = this.onBtnVipClick;
            this.btnVipNext.onClick = this.onBtnVipClick;

            // After each grid rebuild the scroll view resets its position, so the new list starts
            // from its beginning.
            this.grid.onReposition = this.scrollView.ResetPosition;

            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.FindChild("vip").SetActive(false);
            }

            this.PayReturnView = this.FindChild("payReturn");
            this.PayReturnScrollView = this.FindInChild<UIScrollView>("payReturn/scrollView");
            this.PayReturnGrid = this.FindInChild<UIGrid>("payReturn/scrollView/grid");
            this.PayReturnItemMode = this.FindChild("payReturn/scrollView/grid/0");

            this.btn_PayReturn = this.FindInChild<Button>("desc/btn_back");
            hhhd_payReturn = this.btn_PayReturn.FindChild("hhhd");
            // Each open rebuilds the reward rows from MallMode's current data instead of reusing
            // the old rows.
            this.btn_PayReturn.onClick = (o) =>
            {
                PayReturnView.SetActive(true);
                UpdatePayRewardView();
            };
            this.btn_PayReturnClose = this.FindInChild<Button>("payReturn/btn_close");
            this.btn_PayReturnClose.onClick = (o) =>
            {
                PayReturnView.SetActive(false);
            };

        }
        #endregion

        protected override void HandleAfterOpenView()
        {
            // Sends request 29_14, then draws at once from whatever MallMode already holds. Later
            // MallMode notifications redraw the grid through DataUpdated.
            Singleton<MallControl>.Instance.Request_29_14();
            updateView();

            // Reached only after OpenView(99). The value is cleared right away so that it takes
            // effect once.
            if (subView == 99)
            {
                PayReturnView.SetActive(true);
                UpdatePayRewardView();

                subView = 0;
            }
        }

        #region 监听
        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.dataUpdated -= DataUpdated;
        }
        #endregion

        protected override void HandleBeforeCloseView()
        {
            subView = 0;
        }


        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MallMode>.Instance)
            {
                if(code == Singleton<MallMode>.Instance.UPDATE_PAY_INFO)  //充值列表数据更新
                {
                    // Rebuilds now, then again through the Reset coroutine once the window is
                    // active in the hierarchy.
                    updateView();
                    CoroutineManager.StartCoroutine(Reset(), true);
                }
                else if(code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)//首冲列表
                {
                    resetGrid();
                }
                else if (code == Singleton<MallMode>.Instance.UPDATE_INITAL_INFO)//盈盈乐priceId列表
                {
                    resetGrid();
                }
                else if (code == Singleton<MallMode>.Instance.UPDATE_PAYREWARDAWARD)
                {
                    // Rows are redrawn before the marker is refreshed, and both read the same
                    // MallMode state.
                    UpdatePayRewardView();  //重新渲染
                    SetPayReturnHHHD();
                }
            }
            else if (sender == Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance)
            {
                // VIPModel codes 1, 12 and 999 all just refresh the VIP button's marker.
                if(code == 1)//VIP礼包
                {
                    SetPayHHHD();
                }
                else if(code == 999 || code == 12)
                {
                    SetPayHHHD();
                }
            }
        }

        // 充值界面的红红火火 VIP礼包的红红火火
        void SetPayHHHD()
        {
            hhhd_vip.SetActive_EX(Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.IsShowHHHD);
        }

        // 充值界面的红红火火，全民回馈
        void SetPayReturnHHHD()
        {
            hhhd_payReturn.SetActive_EX(Singleton<MallMode>.Instance.ShowGetAwardTips);
        }

        /// <summary>
        /// Checks every 0.01 seconds and rebuilds the grid on the first check that finds the window
        /// active, then stops. While the window stays inactive it keeps polling.
        /// </summary>
        IEnumerator Reset()
        {
            while (true)
            {
                if(gameObject.activeInHierarchy)
                {
                    resetGrid();
                    yield break;
                }
                yield return new WaitForSeconds(0.01f);
            }
        }

        /// <summary>
        /// Stores the sub-view code before the base open, because HandleAfterOpenView reads it.
        /// </summary>
        public void OpenView(int subView)
        {
            this.subView = subView;
            base.OpenView();
        }

        public void updateView()
        {
            resetGrid();          //充值界面显示用

            SetPayHHHD();
            SetPayReturnHHHD();
        }

        void updateVipInfo()
        {
            // The top level is taken as the VIP table's entry count minus one.
            int maxVipLevel = BaseDataMgr.instance.GetDicByType<SysVipInfoVo>().Values.Count - 1;
            uint vipLevel = Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.vipLevel;
            uint exp = Singleton<Assets.Scripts.com.game.module.VIP.VIPModel>.Instance.exp;

            btnVip.label.text = "VIP" + vipLevel.ToString();

            // At level 12 there is no next-level button to show.
            if (vipLevel == 12)   // 满级
            {
                btnVipNext.SetActive(false);
            }
            else
            {
                btnVipNext.label.text = (vipLevel + 1).ToString();
                btnVipNext.SetActive(true);

            }
            vipTips.SetActive(!GameConfig.IS_BANSHU);//banShu屏蔽vip钻石加成
           
            string pinkStr = "[ee7474]" + LanguageManager.GetWord("PayView_500");
            if (MeVo.instance.vip == maxVipLevel) // VIP满级
            {
                this.lblRechargeTips.text = LanguageManager.GetWord("PayView_2500");
            
                vipExpSplider.value = 1;
                lblExpProgressValue.text = null;

                SysVipInfoVo curvip = BaseDataMgr.instance.GetVIPInfoVo(MeVo.instance.vip);
                if(curvip.diam_bonus == 0)
                {
                    vipTips.text = null;
                    return;
                }
          
                // The bonus becomes a multiplier: a diam_bonus of 500 gives (10000+500)×0.0001 =
                // 1.05. It is formatted after the pink-colour prefix.
                vipTips.text = string.Format(pinkStr, MeVo.instance.vip, (10000 + curvip.diam_bonus) * 0.0001f);
            }
            else
            {        
                SysVipInfoVo nextVip   = BaseDataMgr.instance.GetVIPInfoVo(vipLevel+1);
                // The gap to the next level is next exp minus current exp. With 1000 needed and
                // 250 held, the gap is 750, and the tip shows 750.
                uint unexp = (uint)nextVip.exp - exp;
                uint rechargeNumByZhuanShi = unexp * 20;
                uint rechargeNumByUSD = unexp;

                // Fraction of the way to the next level. For example, 250/1000 sets the slider to
                // 0.25, and the label reads "250/1000".
                float num = ((float)exp / nextVip.exp)!=0? ((float)exp / nextVip.exp):0;

                this.lblRechargeTips.text = string.Format(LanguageManager.GetWord("PayView_101"), rechargeNumByUSD);   
                this.recharge_tips1.text = "VIP" + (vipLevel + 1);
                vipExpSplider.value = num;
                lblExpProgressValue.text = string.Format("{0}/{1}",exp, nextVip.exp);
          

                // From level 10 up the tip shows the next level's bonus. Below 10 it shows level
                // 10's bonus. A bonus of 0 clears the tip instead.
                if (vipLevel >= 10)  // VIP10时钻石加成
                {
                    SysVipInfoVo curvip = BaseDataMgr.instance.GetVIPInfoVo(vipLevel+1);
                    if (curvip.diam_bonus == 0)
                    {
                        vipTips.text = null;
                        return;
                    }
                    vipTips.text = string.Format(pinkStr, vipLevel + 1, (10000 + curvip.diam_bonus) * 0.0001f);
                }
                else
                {
                    SysVipInfoVo curvip = BaseDataMgr.instance.GetVIPInfoVo(10);

                    if (curvip.diam_bonus == 0)
                    {
                        vipTips.text = null;
                        return;
                    }
                   

                    vipTips.text = string.Format(pinkStr ,10, (10000 + curvip.diam_bonus) * 0.0001f);
                }
            }
        }



        /// <summary>
        /// Rebuilds the reward panel from MallMode.GetPayGiftInfo and does nothing when that is
        /// null. All rows are hidden first, then each tier reuses the child named by its index or
        /// clones the template. Because of this, rows from an earlier, longer list stay hidden.
        /// Values are shown divided by 10, so 680 displays as ￥68.
        /// </summary>
        void UpdatePayRewardView()
        {
            curSelectPayReward = null;
            PPayActivityInfo info = Singleton<MallMode>.Instance.GetPayGiftInfo();
            if (info != null)
            {
                foreach (Transform row in PayReturnGrid.transform)
                {
                    row.gameObject.SetActive(false);
                }
                for (int i = 0; i < info.data.Count; i++)
                {
                    var data = info.data[i];
                    // Stops at the first tier above the threshold while the player is below it.
                    // With a player value of 30000 (3000) and a tier of 60000 (6000), that tier
                    // and all later ones are left hidden.
                    if (data.value / 10 > n && info.value / 10 < n)
                    {
                        break;
                    }
                    GameObject gmItem = PayReturnGrid.gameObject.FindChild(i.ToString());
                    if (gmItem == null)
                    {
                        gmItem = PayReturnGrid.gameObject.AddChild(PayReturnItemMode);
                        gmItem.name = i.ToString();
                    }
                    gmItem.SetActive(true);

                    gmItem.FindChild("btn_get/hhhd").SetActive(false);
                    gmItem.FindInChild<UILabel>("price").text = "￥" + data.value / 10;
                    // State 1 means the tier can be claimed, and state 2 means it is already
                    // claimed. Both show a green count, and anything else is red. State 2 hides
                    // the button and shows the isGet mark.
                    var CanGet = data.state == 1;
                    string colorStr = (CanGet || data.state == 2) ? "[25a050]" : "[ff0000]";
                    gmItem.FindInChild<UILabel>("count").text = colorStr + info.value / 10 + "/" + data.value / 10;

                    var btnGet = gmItem.FindInChild<Button>("btn_get");
                    gmItem.FindChild("isGet").SetActive(data.state == 2);
                    btnGet.SetActive(data.state != 2);

                    if (CanGet)
                    {
                        // Only the first claimable tier is kept, and AutoRePosition scrolls to it.
                        if (curSelectPayReward == null)
                        {
                            this.curSelectPayReward = gmItem;
                        }

                        btnGet.isEnabled = true;
                        btnGet.label.text = "领取";
                        btnGet.label.effectColor = new Color32(108, 38, 13, 255);
                    }
                    else
                    {
                        btnGet.label.text = "未达成";
                        btnGet.isEnabled = false;
                        btnGet.label.effectColor = new Color32(48, 48, 48, 255);
                    }

                    btnGet.label.color = Color.white;

                    // CanGet and data are declared inside the loop body, so each button's handler
                    // keeps its own tier's values. Clicking sends the activity id and that tier's
                    // index.
                    btnGet.onClick = (obj) =>
                    {
                        if (CanGet)
                        {
                            Singleton<MallControl>.Instance.Request_29_16(info.id, data.index);
                        }
                        else
                        {
                            MessageManager.Show("不满足领取条件", MessageManager.ShowType.NORMAL);
                        }
                    };

                    UIGrid grid = gmItem.FindInChild<UIGrid>("reward");
                    GameObject gm_item = gmItem.FindChild("reward/0");
                    // Reward icons follow the same reuse pattern: hide all, then reuse or clone
                    // "reward/0" per reward, fill its ItemContainer, and scale it to 0.85.
                    foreach (Transform icon in grid.transform)
                    {
                        icon.gameObject.SetActive(false);
                    }

                    for (int j = 0; j < data.reward.Count; j++)
                    {
                        GameObject item = grid.gameObject.FindChild(j.ToString());
                        if (item == null)
                        {
                            item = grid.gameObject.AddChild(gm_item);
                            item.name = j.ToString();
                        }
                        item.SetActive(true);

                        ItemContainer itemContainer = item.AddMissingComponent<ItemContainer>().initContainer();
                        itemContainer.setGoods(data.reward[j].id, 0u, true);
                        itemContainer.setItemCount(data.reward[j].count, true, false, false, 1u);
                        itemContainer.updateGoodsSprite();

                        itemContainer.transform.localScale = Vector3.one * 0.85f;
                    }

                    grid.Reposition();
                }

                // The outer grid is laid out after every row is filled, so the scroll target below
                // sees the final row positions.
                PayReturnGrid.Reposition();
                AutoRePosition();
            }
        }

        /// <summary>  
        /// 显示当前领取奖励条目 
        /// </summary>  
        void AutoRePosition()
        {
            if (curSelectPayReward != null)
            {
                const int item_hight = 78;
                //该变scrollview的y轴  
                float wid = PayReturnScrollView.transform.localPosition.x;
                float high = 0;

                // The two negatives cancel, so the target is index×78 + 92. Row "3" gives 3×78 +
                // 92 = 326.
                high = -int.Parse(curSelectPayReward.transform.name) * -item_hight + 92;
                if (high < 0)
                {
                    high=0;
                }
                else
                {
                    // The upper limit is 78 × the grid's child count (hidden rows included), minus
                    // the panel's view height, plus 92. With 10 children and a 400-high view that
                    // is 780 - 400 + 92 = 472, so 326 is kept.
                    float endHigh = item_hight * PayReturnGrid.transform.childCount - PayReturnScrollView.gameObject.GetComponent<UIPanel>().GetViewSize().y + 92;
                    if (high > endHigh)
                    {
                        high = endHigh;
                    }
                }

                // Moves the scroll view to the computed y and keeps its x.
                ExtendUtils._MoveTo(this.PayReturnScrollView, new Vector3(wid, high, 0), 8);
            }
        }

        #region 刷新
        private void resetGrid()
        {
            List<SysPay> listNum = GetPayList();
            // OrderBy keeps items with equal diamonds in their earlier order, so in TW_CHECK mode
            // the money sort from GetPayList only decides ties.
            listNum = listNum.OrderBy(i => i.diamond).ToList();

            // The loop indexes listNum by the returned list's positions, so it relies on getting
            // one GameObject per offer.
            List<GameObject> currGridBaseList = VoUtils.GetGameObjList(this.grid, this.baseGridItem, listNum.Count, true);

            for (int i = 0; i < currGridBaseList.Count; i++)
            {
                SysPay info = listNum[i];
                int index = i;
                initGridItem(currGridBaseList[i], info, index);
            }
        }

        //判断是否是台湾渠道数字
        private bool CheckIsPayNum(int num)
        {
            // Matches on the amount column only: 60 is found, 61 is not.
            return Array.FindIndex(PayNum, (p) => p[0] == num) >= 0;
        }

        private List<SysPay> GetPayList()    //返回充值列表
        {
            List<SysPay> listNum = new List<SysPay>();


            SysPay yueka = null;
            // Keeps only offers for the pay mode chosen in MallMainView. A monthly card (type 2)
            // is held back while days remain on it and is appended after the other offers.
            foreach (SysPay item in dic.Values)
            { 
                int currSelectPayMode = Mall.MallMainView.currSelectPayMode;
                if (item.pay_mode != currSelectPayMode) continue;
                if (item.type == 2 && Singleton<MallMode>.Instance.mouthCardLeftDay > 0)
                {
                    yueka = item;
                }
                else
                {
                    listNum.Add(item);
                }
            }

            if(yueka != null)       //将月卡放在最后
            {
                listNum.Add(yueka);
            }

            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                for (int i = 0; i < PayNum.Length; i++)
                {
                    // Each PayNum pair becomes a built SysPay that is not in the table. The
                    // combined list is then sorted by money.
                    SysPay s = SetNewSysPay(PayNum[i][0], PayNum[i][1]);
                    listNum.Add(s);
                }

                listNum.Sort((a,b) => a.money.CompareTo(b.money));
            }

            return listNum;
        }

        private SysPay SetNewSysPay(int num, int icon)
        {
            SysPay sysPayMonth = new SysPay();

            sysPayMonth.unikey = (uint)num;
            sysPayMonth.type = 1;
            // For num 18 this gives id 18, money 18, 180 diamonds, name "180贝利", and the mode
            // currently selected.
            sysPayMonth.name = (num * 10).ToString() + "贝利";
            sysPayMonth.money = num;
            sysPayMonth.diamond = num * 10;
            sysPayMonth.icon = icon;
            sysPayMonth.hot = 1;
            sysPayMonth.doublebonus = 0;
            sysPayMonth.bonus = 0;
            sysPayMonth.pay_mode = Mall.MallMainView.currSelectPayMode;
            return sysPayMonth;
        }

        private void initGridItem(GameObject item, SysPay info, int index1)
        {
            bool isPayGiveVo = Singleton<MallMode>.Instance.moneyList != null && Singleton<MallMode>.Instance.moneyList.Contains(uint.Parse(info.money.ToString()));
            if (Singleton<MallMode>.Instance.IsFirstPay((uint)info.money))
            {
                // On a first-pay amount both the bonus badge and the flag are hidden. Otherwise
                // the badge shows only when the bonus is above 0. The flag is hidden in every
                // case.
                item.FindChild("GameObject/go_give").gameObject.SetActive(false);
                item.FindInChild<UISprite>("GameObject/bg/flag").gameObject.SetActive(false);
            }
            else
            {
                item.FindInChild<UISprite>("GameObject/bg/flag").gameObject.SetActive(false);
                if(info.bonus > 0)
                {
                    item.FindChild("GameObject/go_give").gameObject.SetActive(true);
                    item.FindInChild<UILabel>("GameObject/go_give/song").text = info.bonus.ToString();
                }
                else
                {
                    item.FindChild("GameObject/go_give").gameObject.SetActive(false);
                }
            }

            UISprite icon_1 = item.FindInChild<UISprite>("GameObject/bg/moneyicon_left");
            icon_1.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon_1.spriteName = "900001";
            icon_1.MakePixelPerfect();
            
            UISprite icon_2 = item.FindInChild<UISprite>("GameObject/bg/moneyicon_center");
            // Icons are picked by position and capped at the sixth: index 0 uses cz_icon_1, and
            // index 7 uses cz_icon_6.
            if (index1 > 5)
            {
                index1 = 5;
            }
            icon_2.spriteName = "cz_icon_" + (index1 + 1);
            icon_2.MakePixelPerfect();
            // Enlarged 1.5× after the pixel-perfect size, so a 40×40 sprite becomes 60×60.
            icon_2.SetDimensions((int)(icon_2.width*1.5f), (int)(icon_2.height * 1.5f));
            item.FindInChild<UILabel>("GameObject/bg/pay").text = info.money + "元";
            item.FindInChild<UILabel>("GameObject/price").text = info.diamond.ToString();//价格
            // The handler keeps this row's info, so a click passes the id of the offer drawn in
            // this row.
            item.GetComponent<Button>().onClick = (GameObject obj) => { onItemClick(info.unikey); };
        }



        private void onBtnVipClick(GameObject go)
        {
            Singleton<Assets.Scripts.com.game.module.VIP.VIPInfoView>.Instance.OpenView();
            Singleton<MallShopView>.Instance.CloseView();
        }

        /// <summary>
        /// The offer id handed to confirmCallBack. It is set right before each call.
        /// </summary>
        private uint idTemp; 
        private void onItemClick(uint id)
        {
            // The step log is sent before the payment-open check, so a click is logged even when
            // payment is refused.
            AppStart.StepPayLog(GameConst.LOAD_STEP_URL, id.ToString(), MeVo.instance.serverId.ToString(),
                MeVo.instance.accountName, MeVo.instance.Name, MeVo.instance.Id.ToString(), MeVo.instance.Level.ToString(), MeVo.instance.vip.ToString());

            if (!Singleton<com.game.module.login.LoginMode>.Instance.PaymentOpened)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PayView_3000"));
                return;
            }
            // PayNum amounts skip the table lookup and go straight to payment.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && CheckIsPayNum((int)id))
            {
                idTemp = id;
                confirmCallBack();
                return;
            }
            SysPay info = BaseDataMgr.instance.GetDataById<SysPay>(id);
            // A monthly card is refused while more than 3 days remain on the current one.
            if (info.type == 2 && Singleton<MallMode>.Instance.mouthCardLeftDay > 3)             //处理月卡 相差3天以上的情况
            {
                MessageManager.Show(LanguageManager.GetWord("PayView_1500"), MessageManager.ShowType.NORMAL);
                return;
            }

            int MONEY = info.money; //出售金额

            int num = info.diamond;//钻石数量

            string str = string.Empty;
            if (info.type == 2)
            {
                str = string.Format(LanguageManager.GetWord("PayView_1601"), MONEY);//月卡
            }
            else
            {
                str = string.Format(LanguageManager.GetWord("PayView_1600"), MONEY, num);//钻石充值
            }

            idTemp = id;
            confirmCallBack();
        }

        private void confirmCallBack()
        {
            int payType = Mall.MallMainView.currSelectPayMode;

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && CheckIsPayNum((int)idTemp))
            {
                // A PayNum amount is used as the money directly, with 10× as the diamond text and
                // name. For 93 these are 930 and "930贝利".
                PayUtils.GoToPay(payType, (int)idTemp, (idTemp * 10).ToString(), (idTemp * 10).ToString() + "贝利", false);
                return;
            }
            SysPay info = BaseDataMgr.instance.GetDataById<SysPay>(idTemp);

            // Table offers pay their money, diamond count and name under the selected pay mode.
            PayUtils.GoToPay(payType, info.money, info.diamond.ToString(), info.name, false);
        }
        #endregion

        void SaveLogFile(string msg)
        {
            // Appends the UTF-8 text to log.txt under the persistent data path.
            FileStream outFile = null;
            string persistentDataPath = AssetManager.persistentDataPath;
            string newFileName = persistentDataPath + "/" + "log.txt";
            System.Text.Encoding encode = System.Text.Encoding.UTF8;
            byte[] bytData = encode.GetBytes(msg);
            try
            {
                outFile = File.OpenWrite(newFileName);
                // OpenWrite starts at the beginning of an existing file, so moving to its length
                // turns the write into an append.
                outFile.Position = outFile.Length;
                outFile.Write(bytData, 0, bytData.Length);
            }
            catch (Exception ex)
            {
                // Errors are caught and written to the console. The finally block still closes any
                // file that was opened.
                Console.WriteLine(LanguageManager.GetWord("PayView_2400"), ex.ToString());
            }
            finally
            {
                if (outFile != null)
                {
                    outFile.Close();
                }
            }
        }
    }
}
