/*
 * Shows where one goods item can be obtained and, when the mall holds a limited-purchase entry for
 * it, adds a buy panel beside it. OpenTheView stores the goods id and builds voList from the
 * SysGuideProduct config before opening. When the view opens, HandleAfterOpenView builds one row
 * per source and then fills the buy panel. Each row's button is named after its source id, and
 * OnBTNClick parses that name to pick a jump: a map scene, the bag destroy page, or the guide
 * panel. The guide panel gets OpenBuyItemView as its callback, which reads the pagetype and
 * goodsId set during the click. MallMode data updates refresh only the buy panel, without
 * reopening the tips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsGuideToGetView : BaseView<GoodsGuideToGetView>
    {
        private UILabel msg;
        private GameObject mainObj;
        private GameObject showMsg;
        /// <summary>
        /// Row clones of the hidden showMsg template, sized to voList.Count; entries for skipped
        /// sources (id 1000) stay null at the end of the array.
        /// </summary>
        private GameObject[] showMsges;
        private ItemContainer ic;
		private uint goodsId;


		private GameObject go_bug;
		private UISprite sp_costIcon;
		private UILabel lab_costPrice;
		private UILabel lab_costTimes;
		private Button btn_buy;
		private GameObject root;
		private UILabel lab_num;

		/// <summary>
		/// Limited-goods entry the mall holds for goodsId, or null when there is none; a non-null
		/// value at close also triggers closing the tip views.
		/// </summary>
		private PCustomDataType.PLimitGoods cacheInfo;
		/// <summary>
		/// Shop page filled by IsMallShopLimitGoods through ref; it is the page used for
		/// ApplyBuyGoods, page 5 adds a guild check, and it is reset to 0 on close.
		/// </summary>
		private byte page;


        /// <summary>
        /// Starts empty so the count check in HandleAfterOpenView works even before GetGoodsData
        /// has run.
        /// </summary>
        private List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();

        public override String url
        {
            get { return "UI/Bag/GoodsGuideToGetView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Caches child widgets and makes a mask click close the view; showMsg is hidden here
        /// because it is only a template that ShowThisView clones per row.
        /// </summary>
        protected override void Init()
        {
			root = FindChild("root");
			FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o) { CloseView(); };
			ic =  NGUITools.AddMissingComponent<ItemContainer>(FindChild("root/icon")).initContainer();
			ic.showAccess = false;
			msg = FindInChild<UILabel>("root/msg");
            mainObj = FindChild("root/main");
            showMsg = FindChild("root/main/showMsg");
            showMsg.SetActive(false);

			go_bug = FindChild("root/go_buy");
			sp_costIcon = NGUITools.FindInChild<UISprite>(go_bug, "sp_costIcon");
			lab_costPrice = NGUITools.FindInChild<UILabel>(go_bug, "lab_price");
			lab_costTimes = NGUITools.FindInChild<UILabel>(go_bug, "lab_times");
			btn_buy = NGUITools.FindInChild<Button>(go_bug, "btn_buy");
			lab_num = FindInChild<UILabel>("root/icon/lab_num");
        }


		protected override void AfterInit()
		{
			base.AfterInit();
			btn_buy.onClick = OnBuyBtnClick;
		}

        /// <summary>
        /// An empty voList shows the "root/none" node but still runs ShowThisView (zero rows) and
        /// ShowBuyinfo(true), so the header and buy panel still appear.
        /// </summary>
        protected override void HandleAfterOpenView()
		{
            if (voList.Count <= 0)
            {
                FindChild("root/none").SetActive(true);
            }
            ShowThisView();
			ShowBuyinfo(true);
        }

		/// <summary>
		/// Tip views are closed only when cacheInfo was set, since only that path had ShowBuyinfo
		/// open goods tips; clearing page and cacheInfo forces the next open to recompute them.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			page = 0;
			if (cacheInfo != null)
			{
				Singleton<GoodsDetailView>.Instance.CloseView();
				Singleton<EquiptTipsView>.Instance.CloseView();
				Singleton<OtherEquipTipsView>.Instance.CloseView();
			}
			cacheInfo = null;
			base.HandleBeforeCloseView();

		}



        /// <summary>
        /// goodsId and voList must be set before OpenView, because HandleAfterOpenView reads both.
        /// </summary>
        public void OpenTheView(uint goodsId)
        {
            this.goodsId = goodsId;
            voList = GetGoodsData(goodsId);
            OpenView();
        }


		/// <summary>
		/// Compares the bag count of the currency item against the price and buys one unit on the
		/// cached page; for example, price 50 with 30 in the bag goes to the shortfall branch.
		/// </summary>
		private void OnBuyBtnClick(GameObject go)
		{
			if (cacheInfo != null)
			{
				uint id = VoUtils.GetMoneyId(cacheInfo.moneyType);
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(id) >= cacheInfo.price) // 代币足够
				{
					Singleton<MallMode>.Instance.ApplyBuyGoods(page, cacheInfo.id, 1);
				}
				else // 代币不足
				{
                    // For this currency id the view opens UI guide 41 and closes itself and any
                    // open GoodsDetailView; other currencies only show a message naming the
                    // currency.
                    if (id == 900001)// 钻石不足
					{
						UIGuideConst.openByUIGuideID2(41);
						CloseView();
					    if (Singleton<GoodsDetailView>.Instance.IsOpened)
					    {
                            Singleton<GoodsDetailView>.Instance.CloseView();
					    }
                    }
                    else
                    {
						MessageManager.Show(string.Format("{0}不足", VoUtils.GetMoneyName(cacheInfo.moneyType)));
					}
				}
			}
		}

		/// <summary>
		/// The show flag controls only whether goods tips are opened; DataUpdated passes false so
		/// labels refresh without reopening tips.
		/// </summary>
		private void ShowBuyinfo(bool show = true)
		{
			
			cacheInfo = Singleton<MallMode>.Instance.IsMallShopLimitGoods(goodsId, ref page);

			if (cacheInfo != null)
			{
				// Page 5 needs guild membership and a guild level at least lvlLimit; for example,
				// lvlLimit 3 with guild level 2 falls back to ShowOld and hides the buy panel.
				if (page == 5)
				{
					if (MeVo.instance.guildId == 0 || cacheInfo.lvlLimit > Singleton<GuildMode>.Instance.MyGuildInfo.info.lvl)
					{
						ShowOld();
						return;

					}
				}
				// Shifts the root 155 units right to make room for the buy panel; ShowOld moves it
				// back to zero.
				root.transform.localPosition = UnityEngine.Vector3.right * 155;
				go_bug.SetActive_EX(true);
				sp_costIcon.SetItemIcon(VoUtils.GetMoneyIcon(cacheInfo.moneyType));
				lab_costPrice.text = cacheInfo.price.ToString();
				// The stack count label reads the first item only and is shown only when that
				// count is above 1.
				lab_num.text = (cacheInfo.items[0].count > 1)? cacheInfo.items[0].count.ToString():string.Empty;
/*
				 * 限购类型:1:无限购  2:每天限购
					3:每周限购   4:终生限购    5:每月限购
				 * 
				 * */
				if (1 == cacheInfo.saleType)
				{
					lab_costTimes.text = string.Empty;
					btn_buy.isEnabled = true;
				}
				else
				{
					// For limited types this shows remaining/total, for example count 2 and sum 5
					// gives "(2/5)"; a positive count gets one color tag and zero gets the other,
					// and a count of zero disables the button.
					lab_costTimes.text = string.Format("{0}({1}/{2})", cacheInfo.count > 0 ? "[25a750]" : "[ff0000]", cacheInfo.count, cacheInfo.sum);
                    btn_buy.isEnabled = (cacheInfo.count != 0);
				}
				if(show)
					Singleton<TipsManager>.Instance.ShowGoodsTips(goodsId, ic, PopupRule.A_AutoRule, null, 0, true, false);
				ic.onClick = null;
			}
			else
			{
				ShowOld();
			}
		}


		/// <summary>
		/// Layout used when no purchasable entry applies: closes detail tips, clears the count
		/// label, recenters the root and hides the buy panel.
		/// </summary>
		private void ShowOld()
		{
		    if (Singleton<GoodsDetailView>.Instance.IsOpened)
		    {
                Singleton<GoodsDetailView>.Instance.CloseView();
		    }
			lab_num.text = string.Empty;
			ic.enabled = true;
			root.transform.localPosition = UnityEngine.Vector3.zero;
			go_bug.SetActive_EX(false);
		}


		/// <summary>
		/// Each guide_to entry is an int array: [id, star], optionally with a third value as
		/// OtherId, or five values as parm1, parm2, OtherId; for example [446,5,1,0,0] gives id
		/// 446, star 5, parm1 1, OtherId 0. Entries shorter than 2 are skipped, and lengths 4 or
		/// above 5 keep only id and star. Returns an empty list when no config row exists.
		/// </summary>
		public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
        {
			List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
            SysGuideProduct vo = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
            if (vo != null)
            {
                List<int[]> info = new List<int[]>(StringUtils.GetArrayStringToInt2(vo.guide_to));
                int len, i;
                len = info.Count;
                for (i = 0; i < len; i++)
                {
                    int[] tmpArr = info[i];
                    if (tmpArr.Length < 2)
                    {
                        continue;
                    }
                    GuideSourceItemVO iVO = new GuideSourceItemVO(tmpArr[0], tmpArr[1]);
                    if (tmpArr.Length == 3)
                    {
                        iVO.OtherId = (uint)tmpArr[2];
                    }
                    else if (tmpArr.Length == 5)
                    {
                        iVO.parm1 = tmpArr[2];
                        iVO.parm2 = tmpArr[3];
                        iVO.OtherId = (uint)tmpArr[4];
                    }
                    voList.Add(iVO);
                }
            }
            return voList;
        }


        /// <summary>
        /// Sets the header icon and colored name, then lays out rows downward from the template's
        /// position.
        /// </summary>
        private void ShowThisView()
        {
			ic.SetItem(goodsId, 0, false);

			string color_str;
			string bind_str;

			GoodsConst.GetNameColor(goodsId,out bind_str ,out color_str);
            msg.text = ColorConst.Color1Text(color_str+bind_str +"[-]");
            showMsges = new GameObject[voList.Count];
            Vector3 value = showMsg.transform.localPosition;
            int i = 0;
            
            foreach (GuideSourceItemVO iVO in voList)
            {
                int id = (int)iVO.id;
                SysGuideLimitVo iSVO = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(iVO.id);
				SysDailyActivityVo dayVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(iVO.id);
                // Id 1000 is skipped before cloning, so i does not advance and no row is created
                // for it.
                if (id == 1000)
                {
                    continue;
                }
                int parm1 = iVO.parm1;
                int parm2 = iVO.parm2;
                showMsges[i] = NGUITools.AddChild(mainObj, showMsg);
                showMsges[i].transform.localPosition = value;
                showMsges[i].SetActive(true);
                // This source with parm1 1 gets a fixed label instead of the config name.
                if (iVO.parm1 == 1 && iVO.id == 446)//(1, 0, 446)
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(showMsges[i], "name");
                    label.text = "特惠礼包";
                }
                else
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(showMsges[i], "name");
                    label.text = iSVO.name;
                }
                Button btn = NGUITools.FindInChild<Button>(showMsges[i], "btn_go");
                UISprite icon = NGUITools.FindInChild<UISprite>(showMsges[i], "icon");
                icon.SetCommon(BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(iVO.id).show_icon);
                GameObject tuijian = NGUITools.FindChild(showMsges[i], "tuiJian");
                // The recommendation marker appears only for sources with star 5 or more.
                tuijian.SetActive((iVO.star >= 5));
                // The button is renamed to the source id so that OnBTNClick can find the matching
                // entry in voList.
                btn.name = iVO.id.ToString();

                bool isActive = !CheckIsEnd(iSVO.lvl, iSVO.ID);
                // Source 484 stays active while item 100069 is in the bag, even when CheckIsEnd
                // reports it exhausted.
                if (!isActive && iSVO.ID == 484 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100069) > 0)
                {
                    isActive = !isActive;
                }

                // The level lock is checked before exhaustion; only rows passing both checks get
                // the OnBTNClick handler.
                if (iSVO.lvl > MeVo.instance.Level)
                {
                    btn.SetActive(false);
                    NGUITools.FindChild(showMsges[i], "nolvl").SetActive_EX(true);
                    UILabel label = NGUITools.FindInChild<UILabel>(showMsges[i], "nolvl");
                    label.text = string.Format("{0}级开启", iSVO.lvl);
                }
                else if (!isActive)
                {
                    btn.SetActive(false);
                    NGUITools.FindChild(showMsges[i], "nolvl").SetActive_EX(true);
                    UILabel label = NGUITools.FindInChild<UILabel>(showMsges[i], "nolvl");
                    label.text = "今日无次数";
                }
                else
                {                    
                    NGUITools.FindChild(showMsges[i], "nolvl").SetActive_EX(false);
                    btn.onClick = OnBTNClick;
                }

                // The next row moves down by the name label height plus 80; for example, a height
                // of 30 puts it 110 units lower.
                value.y -= NGUITools.FindInChild<UILabel>(showMsges[i], "name").height + 80;
                i++;
            }
        }

        /// <summary>
        /// Only ids 515, 484 and 532 are checked, with 532 looked up under 10006; the source counts
        /// as ended when count reaches totalTimes. A missing entry or any other id returns false.
        /// </summary>
        private static bool CheckIsEnd(int lvl, int id)
        {
            if (id == 515 || id == 484 || id == 532)
            {
                if (id == 532)
                    id = 10006;
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)id))
                {
                    var tmp = Singleton<ExperienceMode>.Instance.Infos[(uint)id];
                    var count = tmp.count;
                    var finishCount = tmp.value;
                    return (count >= tmp.totalTimes);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Recovers the source by parsing the button name; if an activity with that id exists and
        /// CheckTime fails, it shows a message and the view stays open.
        /// </summary>
        private void OnBTNClick(GameObject obj)
        {
            GuideSourceItemVO vo = voList.Find((GuideSourceItemVO o) => o.id == int.Parse(obj.name.ToString()));

            var tmp = Singleton<ExperienceMode>.Instance.activityList.Find((PCustomDataType.PActivityStatus o) => o.actId == vo.id);
            if (tmp != null)
            {
                if (!ExperienceMode.CheckTime((int) tmp.actId))
                {
                    MessageManager.Show("活动未开启");
                    return;
                }
            }
			// pagetype is set before any jump so the later OpenBuyItemView callback uses this
			// source's page.
			pagetype = (byte)vo.parm1;
			SysGuideLimitVo SGLVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
			// Type 2 sources change scene to jump_id; all other types go through the branches
			// below.
			if (SGLVo.type == 2)//出处类型为地图
			{
				Singleton<MapMode>.Instance.changeScene(SGLVo.jump_id, true);
			}
            else
            {
                //运营活动没地方写按钮功能 所以此处特殊处理
                if (vo.id == 10000)
                {
                    MessageManager.Show("请关注运营活动");
                    return;
                }
                if (vo.id == 451)
                {
                    Singleton<GoodsView>.Instance.OpenViewWithParam(GoodsView.BagSubPageType.Destroy,0,0);
                }
                else
                {
                    // A nonzero OtherId replaces the goodsId field itself, so OpenBuyItemView
                    // looks up that item instead. The view closes after every branch that does not
                    // return early.
                    goodsId = vo.OtherId == 0 ? goodsId : vo.OtherId;
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel((int)vo.id, OpenBuyItemView, goodsId,vo);
                }
            }
            CloseView();
        }

        /// <summary>
        /// Acts only when an entry exists and vip is strictly above vipLimit. Types 2/3 and 4/5
        /// with no remaining count show different messages, and a positive startTime adds a check
        /// of the sale window against server time.
        /// </summary>
        public void OpenShowBuyLimitView(byte openType)
        {
            PCustomDataType.PLimitGoods iPLG = Singleton<MallMode>.Instance.GetPLimitgoods(openType, goodsId);
            if (iPLG != null && MeVo.instance.vip > iPLG.vipLimit)
            {
                if (iPLG.saleType == 2 || iPLG.saleType == 3)
                {
                    if (iPLG.count <= 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GoodsGuideToGetView_600"));
                        return;
                    }
                }
                if (iPLG.saleType == 4 || iPLG.saleType == 5)
                {
                    if (iPLG.count <= 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GoodsGuideToGetView_700"));
                        return;
                    }
                }
                if (iPLG.startTime > 0)
                {
                    if (iPLG.startTime > ServerTime.Instance.Timestamp || iPLG.endTime < ServerTime.Instance.Timestamp)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GoodsGuideToGetView_800"));
                        return;
                    }
                }
                Singleton<MallPuyView>.Instance.OpenView(iPLG, openType);
            }
        }

        private byte pagetype;//打开界面页签类型
        /// <summary>
        /// Invoked as the guide panel callback; it does nothing when the mall has no entry for
        /// pagetype and goodsId.
        /// </summary>
        public void OpenBuyItemView()
        {
            PCustomDataType.PLimitGoods iPLG = Singleton<MallMode>.Instance.GetPLimitgoods(pagetype, goodsId);
            if (iPLG != null)
            {
                Singleton<MallPuyView>.Instance.OpenView(iPLG, pagetype);
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Subscribes to mall updates so purchases refresh the remaining count;
            // CancelUpdateHandler removes the same handler.
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
            
            
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
            base.CancelUpdateHandler();
        }

        /// <summary>
        /// Only the limit-info and goods-info codes from MallMode trigger a refresh, which
        /// recomputes cacheInfo and page without reopening tips.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
			if(sender ==  Singleton<MallMode>.Instance)
			{
                if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO
                    || code == Singleton<MallMode>.Instance.UPDATE_GOODSINFO)
                {
                    ShowBuyinfo(false);
                }
			}

        }
    }

    #region//数据需求vo
    /// <summary>
    /// One source entry: id and star come from the first two ints, parm1 becomes the mall page on
    /// click, and a nonzero OtherId replaces the goods id for the purchase lookup.
    /// </summary>
    public class GuideSourceItemVO
    {
        public uint id;
        public int star;
        public int parm1;
        public int parm2;
        public uint OtherId;

        public GuideSourceItemVO(int id, int star)
        {
            this.id = (uint)id;
            this.star = star;
        }
    }
    #endregion
}
