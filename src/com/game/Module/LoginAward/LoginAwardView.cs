/*
 * Shows the monthly sign-in panel: a grid of per-day SignItem cells and a row of cumulative
 * rewards placed along a progress slider. On open it hides the reward tip, asks LoginAwardMode for
 * sign data and draws the day count and reward row from what the mode holds. Each dataUpdated
 * event from the mode redraws those two parts; an UPDATE_SIGN event also rebuilds the day grid,
 * highlights the current day and, only on the first such event after opening, scrolls the grid to
 * the current row. Clicking a reward either asks LoginAwardControl to claim it or shows a popup
 * listing its goods. Both the reward row and that popup reuse existing child objects, create more
 * from a template when needed and hide the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine; 
using com.game.module.test;
using Proto;
using com.game.consts;
using com.game.vo;
using com.u3d.bases.display.character; 
using com.game.manager;
using com.game.utils;
using com.game.data; 


using com.game.module.effect;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.utils;



namespace com.game.module.LoginAward
{
    public class LoginAwardView : BaseView<LoginAwardView>
    {
        public const byte signAwardDayMax = 28;
        UILabel currentMonthLabel;//当前月份
        UILabel petName;//坐骑名称
        UIScrollView scrollView; //滚动视图
        UIGrid signItemGrid;//签到列表格子
        GameObject signItem;//模板物件
        UISprite spriteOutGlow;
        UISlider slider;
        UILabel txtSlider;
        bool isFirst;
        UILabel lab_dayDesc;
        UILabel lab_restDesc;
        List<SignItem> signItemList;
        /// <summary>
        /// Copied from the status field of the sign data on every UPDATE_SIGN event.
        /// </summary>
        public int currentState;//1表示可签到 否则不能签到
        /// <summary>
        /// Set by SignItem.OnSign just before it asks the mode to grant that day's award.
        /// </summary>
        public SignItem currentSignItem;
        private SpinWithMouse modelSpin;
        private SysItemVo sysPetItem;//获取坐骑配置表
        private PetVo trumpModelVo;//获取模型
        private PetDisplay petDisplay;//宠物
        public GameObject m_chongzhitip;//充值提示

        private GameObject go_dayAward;
        private UISlider slider_dayAward;
        private GameObject temp_gift;
        private UIGrid grid_dayAward;
        /// <summary>
        /// Width of the slider's first child widget, read once in Init. ShowDayAward divides it by
        /// the reward count to get the reward row's cell width.
        /// </summary>
        private float silderWidth;

        private GameObject go_tips;
        private Button btn_tipClose;
        private GameObject temp_tipsGoods;

        private UIScrollView sv_tips;
        private UIGrid grid_tips;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }

        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Caches widgets and wires the recharge popup. Both of its buttons hide it; the confirm
        /// button also closes ExperienceView and opens the mall in pay-only mode. The popup starts
        /// hidden.
        /// </summary>
        protected override void Init()
        {
            lab_dayDesc = FindInChild<UILabel>("lab_dayDesc");
            lab_restDesc = FindInChild<UILabel>("go_rest/lab_restDesc");
            m_chongzhitip = FindChild("chongzhitip");
            m_chongzhitip.SetActive(false);
            NGUITools.FindInChild<Button>(m_chongzhitip, "btn_close").onClick = delegate(GameObject o)
            {
                m_chongzhitip.SetActive(false);
            };
            NGUITools.FindInChild<Button>(m_chongzhitip, "btn_queding").onClick = delegate(GameObject o)
            {
                m_chongzhitip.SetActive(false);
                Singleton<ExperienceView>.Instance.CloseView();//体验版
                Singleton<Mall.MallMainView>.Instance.OpenView(Mall.MallMainView.OpenType.onlyPay);
            };
            go_dayAward = FindChild("go_dayAward");
            slider_dayAward = go_dayAward.FindInChild<UISlider>("slider_dayAward");
            silderWidth = slider_dayAward.transform.GetChild(0).GetComponent<UIWidget>().width;
            temp_gift = go_dayAward.FindChild("temp_gift");
            grid_dayAward = go_dayAward.FindInChild<UIGrid>("grid_dayAward");

            go_tips = go_dayAward.FindChild("go_tips");
            btn_tipClose = go_tips.FindInChild<Button>("btn_tipClose");
            temp_tipsGoods = go_tips.FindChild("temp_tipsGoods");
            sv_tips = go_tips.FindInChild<UIScrollView>("list/sv_tips");
            grid_tips = go_tips.FindInChild<UIGrid>("list/sv_tips/grid_tips");
            initView();
        }
        /// <summary>
        /// item_0 stays hidden and serves only as the template that setEverySignItemInfo copies for
        /// each day cell.
        /// </summary>
        private void initView()
        {
            scrollView = FindInChild<UIScrollView>("content");
            signItemGrid = FindInChild<UIGrid>("content/grid");
            signItemList = new List<SignItem>();
            signItem = FindChild("content/grid/item_0");
            signItem.SetActive(false);
        }

        /// <summary>
        /// The tips list scrolls vertically, and its close button only hides the popup.
        /// </summary>
        protected override void AfterInit()
        {
            base.AfterInit();
            sv_tips.movement = UIScrollView.Movement.Vertical;
            btn_tipClose.onClick = OnTipsCloseBtnClick;
        }
        protected override void DisposeLangText()
        {
            base.DisposeLangText();
            lab_restDesc.text = "[925d3c]每日[129f31]0点[-]刷新签到次数";
        }
        /// <summary>
        /// isFirst is set before the sign data is requested, so the next UPDATE_SIGN event scrolls
        /// the grid exactly once. The day count and reward row are drawn right away from the mode's
        /// current data and again by updateSignHandler on each dataUpdated event.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            go_tips.SetActive_EX(false);
            isFirst = true;
            Singleton<LoginAwardMode>.Instance.ApplySignInfo();
           
            ShowDaysNum();
            ShowDayAward();
        }

        private void ShowDaysNum()
        {
            lab_dayDesc.text = string.Format("[925d3c]当前签到天数:[402d27]{0}天", Singleton<LoginAwardMode>.Instance.GetSignDays());
        }
        /// <summary>
        /// Closing the view releases the pet display, just as Clear does.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            destoryMode();
        }

        private void OnTipsCloseBtnClick(GameObject go)
        {
            go_tips.SetActive_EX(false);
        }
        /// <summary>
        /// Each goods entry is read as goods id at index 0 and count at index 1. Rows are reused by
        /// child index, a new one is made from temp_tipsGoods when there are not enough, and
        /// surplus rows are hidden. A null goods array hides every row.
        /// </summary>
        private void ShowAwardTips(uint[][] goods,Vector3 pos)
        {
            // The popup's scroll position is reset first so each popup starts at the top of its
            // list.
            sv_tips._Reset_();
            go_tips.SetActive_EX(true);
            go_tips.transform.localPosition = pos;

            int num = 0;
            if (goods != null)
            {
                foreach(uint[] goodData in goods)
                {
                    Transform trans;
                    if (num < grid_tips.transform.childCount)
                    {
                        trans = grid_tips.transform.GetChild(num);
                        trans.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go= MonoBehaviour.Instantiate(temp_tipsGoods);
                        trans = go.transform;
                        grid_tips.transform.AddChild(trans,true);
                    }
                    num++;
                    trans.gameObject.FindInChild<UILabel>("name").text = GoodsConst.GetGoodsName(goodData[0]);
                    // AddMissingComponent lets a reused row keep its existing ItemContainer
                    // instead of stacking another one.
                    ItemContainer container = trans.Find("icon").gameObject.AddMissingComponent<ItemContainer>();                   
                    container.initContainer();
                    container.setGoods(goodData[0], 0, true);
                    container.SetBind(0);
                    container.updateGoodsSprite();
                    container.setTipsActive(true);
                    container.labelNumber.text = goodData[1].ToString();
                    trans.Find("icon").localScale = Vector3.one * 0.9f;
                }
            }
            // Hides rows from the last child down to index num. With 5 children and 2 goods,
            // children 4, 3 and 2 are hidden.
            for(int i=grid_tips.transform.childCount;num<i;i--)
            {
                grid_tips.transform.GetChild(i - 1).gameObject.SetActive_EX(false);
            }
            grid_tips.Reposition();
        }
        /// <summary>
        /// ShowDayAward names each reward object after its day, so parsing the name gives the
        /// reward's config id. The claim request goes out only when the reward is unclaimed and the
        /// signed-day count has reached its day; in every other case the goods popup opens 30 units
        /// above the item. Example: with 12 signed days, an unclaimed day-10 reward sends a
        /// request, while a day-20 reward opens the popup.
        /// </summary>
        private void OnDayAwardItemBtnClick(GameObject go)
        {
            uint day = 0;
            if (uint.TryParse(go.name, out day))
            {
                SysSignReward reward = BaseDataMgr.instance.GetDataById<SysSignReward>(day);
                if (reward != null)
                {
                    bool get = Singleton<LoginAwardMode>.Instance.IsGetDayAward((ushort)day);
                    if (get)
                    {
                        ShowAwardTips(reward.reward, go.transform.localPosition + Vector3.up * 30);
                    }
                    else
                    {
                        int signNum = Singleton<LoginAwardMode>.Instance.GetSignDays();
                        if (signNum >= day)
                        {
                            Singleton<LoginAwardControl>.Instance.Request_29_4_2((ushort)day);
                        }
                        else
                        {
                            ShowAwardTips(reward.reward, go.transform.localPosition + Vector3.up * 30);
                        }
                    }                   
                }
            }
        }
        /// <summary>
        /// 最大签到天数
        /// </summary>
        private int GetMaxDays()
        {
            // Returns the day of the last config entry, so it depends on the list being in
            // ascending day order.
            List<SysSignReward> cfg = BaseDataMgr.instance.GetDataListByType<SysSignReward>();
            return cfg != null?(int)cfg[cfg.Count-1].day:0;
        }
   
        /// <summary>
        /// Maps a signed-day count to a slider value. Each config entry owns an equal share of the
        /// bar, and the value is interpolated inside the segment that ends at the first entry whose
        /// day is not below the count. Example: with rewards at days 5, 10, 20 and 28, each share
        /// is 0.25; 15 days falls in the day-20 segment at index 2 after day 10, giving 0.5 + (0.25
        /// / 10) * 5 = 0.625.
        /// </summary>
        private float GetDaysExp(int day)
        {
            List<SysSignReward> cfgList = BaseDataMgr.instance.GetDataListByType<SysSignReward>();
            if (cfgList != null && cfgList.Count > 0)
            {
                float unit = 1.0f / cfgList.Count;
                // Finding no such entry means the count is past the last reward day, so the bar is
                // full.
                SysSignReward cfg = cfgList.Find(x => x.day >= day);

                if (cfg == null)
                {
                    return 1;
                }

                int cfgIndex = cfgList.FindIndex(x => x == cfg);

                // The first segment starts at zero days rather than at a previous entry's day.
                if (cfgIndex == 0)
                {
                    return (unit / cfg.day) * day;
                }

                SysSignReward preCfg = cfgList[cfgIndex-1];
                return unit * cfgIndex + (unit / (cfg.day - preCfg.day)) * (day - preCfg.day);
            }
            return 1;
        }

        /// <summary>
        /// Lays out one reward item per config entry, led by a blank item that marks the slider's
        /// zero point. Each item's icon, claimed mark and glow effect depend on whether its reward
        /// was claimed and whether the signed-day count has reached its day. After the layout, the
        /// slider is set from the signed-day count.
        /// </summary>
        private void ShowDayAward()
        {
            List<SysSignReward> signAwardList = BaseDataMgr.instance.GetDataListByType<SysSignReward>();
            int num = 0;
            if (signAwardList != null)
            {
                // The cell width is computed before the blank entry is inserted, so N rewards
                // split the slider width N ways. Item k then sits at k/N of the width, which is
                // where GetDaysExp places the slider when exactly that reward's day is reached.
                grid_dayAward.cellWidth = silderWidth / signAwardList.Count;


                // The blank entry at index 0 is hidden and disabled, so it can never be clicked.
                signAwardList.Insert(0, new SysSignReward());
                for (int i = 0; i < signAwardList.Count; i++)
                {
                    Transform item;
                    if (num < grid_dayAward.transform.childCount)
                    {
                        item = grid_dayAward.transform.GetChild(num);
                        item.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject newItem = UnityEngine.Object.Instantiate(temp_gift);
                        item = newItem.transform;
                        grid_dayAward.transform.AddChild(item, true);
                        // The click handler is attached only when an item is created; reused items
                        // keep the handler they already have.
                        newItem.GetComponent<Button>().onClick = OnDayAwardItemBtnClick;
                    }
                    num++;
                   
                    if (i == 0)
                    {
                        item.Find("root").gameObject.SetActive_EX(false);
                        item.GetComponent<Button>().isEnabled = false;
                    }
                    else
                    {
                        item.Find("root").gameObject.SetActive_EX(true);
                        item.GetComponent<Button>().isEnabled = true;

                        // The day is stored as the object name so OnDayAwardItemBtnClick can parse
                        // it back.
                        item.name = signAwardList[i].day.ToString();
                        item.gameObject.FindInChild<UILabel>("root/txt").text = string.Format("[d2c1af]月签{0}次", signAwardList[i].day);
                        item.gameObject.FindInChild<UISprite>("root/get").gameObject.SetActive_EX(false);


                        // The background sprite variant is chosen by the item's position through
                        // GetDituName, not by its day.
                        item.gameObject.FindInChild<UISprite>("root/bg").spriteName = "rc_ditu" + GetDituName(i);
                        // A claimed reward shows icon[1] with the claimed mark and no effect. An
                        // unclaimed one shows icon[0], and the glow effect appears only once its
                        // day has been reached.
                        bool get = Singleton<LoginAwardMode>.Instance.IsGetDayAward((ushort)signAwardList[i].day);
                        Transform transEff = item.Find("go_eff");//特效
                        if (get)
                        {
                            
                            if (transEff != null)
                            {
                                transEff.gameObject.SetActive_EX(false);
                            }
                            item.gameObject.FindInChild<UISprite>("root/icon").SetItemIcon(signAwardList[i].icon[1].ToString());//设置物品图标
                            item.Find("root/get").gameObject.SetActive_EX(true);//设置已领取
                        }
                        else
                        {
                            item.Find("root/get").gameObject.SetActive_EX(false);//设置已领取
                            item.gameObject.FindInChild<UISprite>("root/icon").SetItemIcon(signAwardList[i].icon[0].ToString());//设置物品图标

                            int signNum = Singleton<LoginAwardMode>.Instance.GetSignDays();
                            if (signNum >= signAwardList[i].day)
                            {
                                if (transEff != null)
                                {
                                    transEff.gameObject.SetActive_EX(true);
                                }
                                else
                                {
                                    // The effect is created asynchronously. The callback throws it
                                    // away if the view has closed meanwhile, and it removes any
                                    // go_eff already present so that overlapping callbacks do not
                                    // stack two effects on one item.
                                    EffectMgr.Instance.CreateUIEffect("10034", item.transform.position, null, false, child =>
                                    {
                                        if (child != null)
                                        {
                                            if (!IsOpened)
                                            {
                                                UnityEngine.Object.Destroy(child);
                                                return;
                                            }
                                            if (item.Find("go_eff") != null)
                                            {
                                                UnityEngine.Object.Destroy(item.Find("go_eff").gameObject);
                                            }
                                            child.FindInChild<EffectControler>().SetLoop(true);
                                            item.transform.AddChild(child.transform, true);
                                            child.name = "go_eff";
                                            child.transform.localScale = Vector3.one * 1.5f;
                                            EffectDepth depth = child.AddMissingComponent<EffectDepth>();
                                            // Registers the icon widget with EffectDepth so the
                                            // effect is layered relative to that NGUI widget.
                                            depth.AddLayer(item.gameObject.FindInChild<UIWidget>("root/icon"), "NGUI", true);
                                        }
                                    }, false, false, false, Priority.UIObj);
                                }
                            }
                            else
                            {
                                if (transEff != null)
                                {
                                    transEff.gameObject.SetActive_EX(false);
                                }
                            }
                        }
                    }
                    item.localScale = Vector3.one * 0.9f;
                }
            }
            // Hides the reward objects left over from a longer earlier layout.
            for (int i = grid_dayAward.transform.childCount; num < i; i--)
            {
                grid_dayAward.transform.GetChild(i - 1).gameObject.SetActive_EX(false);
            }
            grid_dayAward.Reposition();

            // Zero days gives an empty bar, and reaching the last reward day gives a full one;
            // only counts in between go through GetDaysExp.
            int signDay = Singleton<LoginAwardMode>.Instance.GetSignDays();
            if (signDay == 0)
            {
                slider_dayAward.value = 0;
            }
            else if (signDay >= GetMaxDays())
            {
                slider_dayAward.value = 1;
            }
            else
            {
                slider_dayAward.value = GetDaysExp(signDay);
            }
        }
        /// <summary>
        /// 背景颜色
        /// </summary>
        private string GetDituName(int num)
        {
            switch (num)
            {
                case 1:
                    return "1";
                case 2:
                    return "2";
                case 3:
                case 4:
                    return "3";
                case 5:
                case 6:
                    return string.Empty;
                default:
                    return "1";
            }
        }
        /// <summary>
        /// 初始化回调
        /// </summary>
        private void InitCallBack(SignItem item, int data, int index)
        {
            item.go.name = string.Format("{0:D2}", index);
            SysSignVo vo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)(index + 1));
            if (vo != null)
                item.UpdateData(vo);
            else                
                item.SetActive(false);
                
        }

        /// <summary>
        /// 设置签到列表
        /// </summary>
        private void setEverySignItemInfo(uint totalDay)
        {     
            GameUtils.CreateItemrenders<SignItem,int>(signItemGrid, new List<int>(), InitCallBack, signItem, 6, 30);
        }
        /// <summary>
        /// 设置物品上vip标记
        /// </summary>
        private void setItemDoubleTag(ItemContainer itemContainer)
        {
            Transform vipTag = NGUITools.FindInChild<Transform>(itemContainer.gameObject, "vipTag");
            UILabel vipNum = NGUITools.FindInChild<UILabel>(itemContainer.gameObject, "vipTag/vipNum");
            NGUITools.FindInChild<UISprite>(itemContainer.gameObject, "vipTag/background").spriteName = "zailingyici";
            vipTag.gameObject.SetActive(true);           
            vipNum.text = string.Empty;
        }
        /// <summary>
        /// 点击签到按钮
        /// </summary>
        private void getOnClick(int day)
        {
            Singleton<LoginAwardMode>.Instance.ApplyGetSignAward((ushort)day);
        }
        /// <summary>
        /// 设置当前可领取的签到物品
        /// </summary>
        private void setCurrentNextItem()
        {
            int day = Singleton<LoginAwardMode>.Instance.SignDay;
            if (day > 0 && signItemList.Count >= day)
            {
                if (Singleton<LoginAwardMode>.Instance.SignStatus == 1)
                {
                    SignItem item = signItemList[day - 1];
                    setTagState(item, !Singleton<LoginAwardMode>.Instance.IsSigned(day));
                }
                else
                {
                    SignItem item = signItemList[day - 1];
                    setTagState(item, false);

                }
            }
        }
        /// <summary>
        /// Passes the view's open state through to the cell.
        /// </summary>
        private void setTagState(SignItem item ,bool state)
        {
            item.setTagState(state,IsOpened);
        }
        /// <summary>
        /// Paired with CancelUpdateHandler, which removes the same delegate.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateSignHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateSignHandler;
        }
        /// <summary>
        /// Every update code redraws the day count and reward row. Only UPDATE_SIGN also rebuilds
        /// the day grid, stores the status, refreshes the current-day glow and, on the first such
        /// event after opening, repositions the grid and scrolls to the current row.
        /// UPDATE_GETSIGNREAWARD needs nothing beyond the common redraw.
        /// </summary>
        private void updateSignHandler(object sender, int code)
        {
            ShowDaysNum();
            ShowDayAward();
            if (code == Singleton<LoginAwardMode>.Instance.UPDATE_SIGN)
            {
                GiftSignInfoMsg_29_3 signData = Singleton<LoginAwardMode>.Instance.signInfo;              
                setEverySignItemInfo(signData.fatalism);
                currentState = signData.status;
                setCurrentNextItem();
                if (isFirst)
                {
                    signItemGrid.Reposition();
                    scrollView.ResetPosition();
                    SetScrollViewPos();
                }
                isFirst = false;
            }
            else if (code == Singleton<LoginAwardMode>.Instance.UPDATE_GETSIGNREAWARD)
            { }
        }

        /// <summary>
        /// 设置签到位置
        /// </summary>
        private void SetScrollViewPos()
        {
            int linenum = signItemGrid.maxPerLine;
            int count = (Singleton<LoginAwardMode>.Instance.SignDay + linenum - 1) / signItemGrid.maxPerLine;
            if (count > 3)
            {
                int moveDis = (int)((count - 3) * signItemGrid.cellHeight);
                Vector2 clipOffset = scrollView.panel.clipOffset;
                Vector3 viewPos = scrollView.transform.localPosition;

                viewPos.y += moveDis;
                clipOffset.y -= moveDis;

                scrollView.panel.clipOffset = clipOffset;
                scrollView.transform.localPosition = viewPos;
            }
        }
        /// <summary>
        /// Releases the pet display before the base class clears the view.
        /// </summary>
        public override void Clear()
        {
            destoryMode();
            base.Clear();
        }
        /// <summary>
        /// The null check and reset let both close and Clear call this without disposing twice.
        /// </summary>
        private void destoryMode()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
        }
    }
}
