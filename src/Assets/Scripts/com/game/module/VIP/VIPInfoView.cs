/*
 * Draws the VIP panel. The left column has one toggle row per configured VIP level, the middle
 * block shows progress toward the next level, and the right block shows the selected level's
 * privileges and gift. Selecting a row fires OnSelect, which records the click in VIPModel and
 * redraws the right side with either the SysVipGiftVo gift or the matching mall package and its
 * prices, depending on the level's reward state. Changes in VIPModel or MallMode reach
 * DataUpdated, which redraws everything and picks a row again unless the change came from a click
 * record. OpenViewByVipLvl stores a level to preselect at the next opening.
 */
using System;
using System.Collections.Generic;
using com.game;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.consts;
using com.game.vo;
using com.game.utils;
using com.game.module.fight.vo;
using Assets.Scripts.com.game.module.main;
using com.game.module.map;
using com.game.Public.Message;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPInfoView : BaseView<VIPInfoView>
    {
        public override string url
        {
            get { return "UI/VIP/VipInfoView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        private SysVipInfoVo lastSelectInfo;
        private SysVipInfoVo curInfo;
        private Button btnClose;
        private Button btnPay;
        private Button btnGet;
        private UIGrid grid;
        private UIGrid itemGrid;
        private UIGrid itemGrid2;
        private GameObject getHHHD;
        private GameObject template;
        private GameObject giftTemplate;
		private GameObject giftTemplate2;
		private GameObject price1Go;
		private GameObject price2Go;
        private UILabel desc;
        private UILabel descTitle;
        private UILabel vipDesc;
        private UILabel vipLvl;
        private UILabel vipgiftTitle;
		private UILabel price1;
		private UILabel price2;
        private UILabel vipProgress;
        private UISlider slider;
		private UIScrollView scrollView;
		private UIScrollView scrollView2;
		private UIDragScrollView drag;
        /// <summary>
        /// Holds the level to preselect when the view opens. 0 means none, and the value is cleared
        /// once a matching row is found.
        /// </summary>
        private int initOpenVipLvl = 0;
        /// <summary>
        /// True only while OnSelect records a click, so DataUpdated can tell that update apart from
        /// others.
        /// </summary>
        private bool recordingClick = false;

        protected override void Init()
        {
			drag = FindInChild<UIDragScrollView> ("panel/right/bg");
			btnGet = FindInChild<Button>("panel/right/btn_get");
            btnGet.onClick = OnGetAward;
			// Badge on the get button, shown for a claimable gift or for a package whose badge has
			// not yet been seen.
			getHHHD = btnGet.transform.Find("hhhd").gameObject;

			btnPay = FindInChild<Button>("btn_charge");
            btnPay.onClick = onPayClick;

			grid = FindInChild<UIGrid>("panel/left/scrollView/grid");
            // Row 0 of each grid is the template for the other rows.
            template = grid.FindChild("0");

			scrollView = FindInChild<UIScrollView>("panel/right/scrollView");
			scrollView2 = FindInChild<UIScrollView>("panel/right/scrollView2");
			itemGrid = FindInChild<UIGrid>("panel/right/scrollView/grid");
			itemGrid2 = FindInChild<UIGrid>("panel/right/scrollView2/grid");
            giftTemplate = itemGrid.FindChild("0");
			giftTemplate2 = itemGrid2.FindChild("0");

			desc = FindInChild<UILabel>("panel/mid/txt");
			descTitle = FindInChild<UILabel>("panel/mid/title/value");
			vipDesc = FindInChild<UILabel>("panel/mid/tip");
			vipLvl = FindInChild<UILabel>("panel/mid/vip");
			vipgiftTitle = FindInChild<UILabel>("panel/right/title/value");

			price1Go = FindChild ("panel/right/price1");
			price2Go = FindChild ("panel/right/price2");

			price1 = NGUITools.FindInChild<UILabel>(price1Go , "value");
			price2 = NGUITools.FindInChild<UILabel>(price2Go , "value");

			slider = FindInChild<UISlider>("panel/mid/slider");
			vipProgress = slider.FindInChild<UILabel>("label");
        }

        private void OnGetAward(GameObject go)
        {
            // The button acts only on the selected level. A claimable level sends a reward
            // request, and a buyable one buys the mall package tied to that level.
            VIPRewardState state = Singleton<VIPModel>.Instance.GetVipRewardState(curInfo.id);
			if (state == VIPRewardState.canGet)
			{
				Singleton<VIPControl>.Instance.getReward ((byte)curInfo.id);
			}
			else if(state == VIPRewardState.canBuy)
			{
                // Every package on this mall page whose vipLimit equals the level is bought, one
                // unit each.
                var list = Singleton<MallMode>.Instance.GetMallGoodsByPageAndSaleType(3, 10);
				foreach (var item in list) 
				{
					if(item.vipLimit == curInfo.id)
					{
						Singleton<MallMode>.Instance.ApplyBuyGoods(3 , item.id , 1);
					}
				}
			}
        }

        public void OpenViewByVipLvl(int lvl = 0)
        {
            // Kept until UpdateView(false) in HandleAfterOpenView uses it.
            initOpenVipLvl = lvl;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // auto is false only here, so the preselect rules apply only when the view opens.
            // Later data updates use the reward-priority rules.
            UpdateView(false);
        }

		public override void CancelUpdateHandler()
		{
			Singleton<VIPModel>.Instance.dataUpdated -= DataUpdated;
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<VIPModel>.Instance.dataUpdated += DataUpdated;
			Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
		}

        /// <summary>
        /// Updates from both VIPModel and MallMode redraw every row and select a row again, except
        /// the update raised by a click record, which refreshes the row badges only.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
			if (recordingClick)
			{
				UpdateLeftHHHD();
				return;
			}
			UpdateView();
        }

        /// <summary>
        /// Rebuilds each row from config, sets its badge, selects one row and redraws the progress
        /// block. With auto false, the row is the requested level; if there is none, it is the
        /// level above the player's (id = vipLevel + 1); failing that, the last row. With auto
        /// true, the row is the first claimable level, then the first buyable one, then the next
        /// level, then the last.
        /// </summary>
        private void UpdateView(bool auto=true)
        {
            var vipsConfig = BaseDataMgr.instance.GetDataListByType<SysVipInfoVo>();
            var itemObjs = VoUtils.GetGameObjList(grid, template, vipsConfig.Count, true);
            bool sel = false;
            for (int i = 0; i < itemObjs.Count; i++)
            {
                var go = itemObjs[i];
                var item = NGUITools.AddMissingComponent<LeftItem>(go);
                item.Init(go, vipsConfig[i], OnSelect);
                // Only the first match selects a row. OnSelect runs right after it so that curInfo
                // and the right side follow the selection.
                if(!auto && !sel)
                {
                    if(initOpenVipLvl != 0)
                    {
                        if(vipsConfig[i].vip == initOpenVipLvl)
                        {
                            item.SelectItem();
                            OnSelect(vipsConfig[i]);
                            sel = true;
                            // Cleared so that a later opening without a level falls back to the
                            // next-level rule.
                            initOpenVipLvl = 0;
                        }
                    }
                    else
                    {
                        // For a player at VIP 3, this picks the row with id 4.
                        if (vipsConfig[i].id == Singleton<VIPModel>.Instance.vipLevel + 1)
                        {
                            item.SelectItem();
                            OnSelect(vipsConfig[i]);
                            sel = true;
                        }
                    }
                }

                switch (Singleton<VIPModel>.Instance.GetVipRewardState(vipsConfig[i].id))
                {
                    case VIPRewardState.canGet:
                        item.SetHHHDState(true);
                        break;

                    case VIPRewardState.canBuy:
                        // A buyable level shows its badge until the player has selected that level
                        // once.
                        item.SetHHHDState(!Singleton<VIPModel>.Instance.IsRecordBuyVipClick(vipsConfig[i].id));
                        break;
                    //因为自动刷新有可能会刷新多页VIP,所以显示可以导致上一情况的HHHD不显示,所以同种情况需要显示一个Cannot情况
                    default:
                        item.SetHHHDState(false);
                        break;
                }
            }

            //如果不是自动刷新还没有找到可显示的项，直接显示最后一项
            if(!auto)
            {
                if(!sel)
                {
                    // Reached when neither rule matched, for example when no row has id vipLevel +
                    // 1.
                    itemObjs[vipsConfig.Count - 1].GetComponent<LeftItem>().SelectItem();
                    OnSelect(vipsConfig[vipsConfig.Count - 1]);
                }
            }
            else
            {
                SysVipInfoVo firstSel = vipsConfig.Find(x => Singleton<VIPModel>.Instance.GetVipRewardState(x.id) == VIPRewardState.canGet);
                if (firstSel == null)
                    firstSel = vipsConfig.Find(x => Singleton<VIPModel>.Instance.GetVipRewardState(x.id) == VIPRewardState.canBuy);
                if (firstSel == null)
                    firstSel = vipsConfig.Find(x => x.id == Singleton<VIPModel>.Instance.vipLevel + 1);
                if (firstSel == null)
                    firstSel = vipsConfig[vipsConfig.Count - 1];

                // The row is found by id, so this relies on config ids running 1, 2, 3 in list
                // order. Id 4 maps to index 3.
                itemObjs[firstSel.id - 1].GetComponent<LeftItem>().SelectItem();
                OnSelect(firstSel);
            }

            UpdateVipExp();
        }

        /// <summary>
        /// Runs the same row and badge pass as UpdateView but makes no selection, so the row the
        /// player clicked stays selected. The progress block is redrawn as well.
        /// </summary>
        private void UpdateLeftHHHD()
        {
            var vipsConfig = BaseDataMgr.instance.GetDataListByType<SysVipInfoVo>();
            var itemObjs = VoUtils.GetGameObjList(grid, template, vipsConfig.Count, true);
            for (int i = 0; i < itemObjs.Count; i++)
            {
                GameObject go = itemObjs[i];
                var item = NGUITools.AddMissingComponent<LeftItem>(go);
                item.Init(go, vipsConfig[i], OnSelect);
                switch (Singleton<VIPModel>.Instance.GetVipRewardState(vipsConfig[i].id))
                {
                    case VIPRewardState.canGet:
                        item.SetHHHDState(true);
                        break;

                    case VIPRewardState.canBuy:
                        item.SetHHHDState(!Singleton<VIPModel>.Instance.IsRecordBuyVipClick(vipsConfig[i].id));
                        break;
                    //因为自动刷新有可能会刷新多页VIP,所以显示可以导致上一情况的HHHD不显示,所以同种情况需要显示一个Cannot情况
                    default:
                        item.SetHHHDState(false);
                        break;
                }
            }
            UpdateVipExp();
        }

        /// <summary>
        /// Fills the progress block. At level 12 the bar is full and shows that level's exp on both
        /// sides. Below 12, progress is exp over the next level's exp, and the amount shown is the
        /// missing exp divided by 10, rounded up: with 355 of 1000, 645 missing gives 64.5, shown
        /// as 65.
        /// </summary>
        public void UpdateVipExp()
        {
            uint curvip = Singleton<VIPModel>.Instance.vipLevel;
            if (curvip == 12)
            {
                var t = BaseDataMgr.instance.GetVIPInfoVo(curvip);
                vipDesc.text = "[62432b]你当前已经是最高等级：[-]";
                vipLvl.text = "VIP" + 12;
                slider.value = 1f;
                vipProgress.text = t.exp + "/" + t.exp;
            }
            else
            {
                uint nowexp = Singleton<VIPModel>.Instance.exp;
                SysVipInfoVo nexvip = BaseDataMgr.instance.GetVIPInfoVo(curvip + 1);
                uint subexp = (uint)nexvip.exp - nowexp;
                float perc = nowexp * 1f / nexvip.exp;
                slider.value = perc;
                vipDesc.text = string.Format("[62432b]再充值[ee7474]{0}[-]元,即可成为[-]",Mathf.CeilToInt(subexp/10f));
                vipProgress.text = nowexp + "/" + nexvip.exp;
                vipLvl.text = "VIP" + (curvip + 1);
            }
        }

        /// <summary>
        /// Reads curInfo, so it must run after OnSelect has set it.
        /// </summary>
        public void UpdateRightInfo()
        {
            desc.text = curInfo.describe;
            descTitle.text = string.Format("冒险VIP{0}特权", curInfo.id);
            vipgiftTitle.text = string.Format("冒险VIP{0}特权礼包", curInfo.id);
            UpdateCurVipAwardState();
        }

		/// <summary>
		/// Fills the gift list from id and count pairs. Claimable or not-yet-reached levels show
		/// the SysVipGiftVo reward in the first scroll view with prices hidden. Buyable or bought
		/// levels show, in the second scroll view, the items and prices of the mall package whose
		/// vipLimit equals the level.
		/// </summary>
		public void UpdateGiftInfo(VIPRewardState state)
		{
			List<int> list = new List<int> ();
			List<GameObject> itemsGos = null;
			if (state == VIPRewardState.cannotGet || state == VIPRewardState.canGet) 
			{
				var info = BaseDataMgr.instance.GetDataById<SysVipGiftVo>((uint)curInfo.id);
				// reward holds id, count, id, count. Four entries give two gifts, and an odd
				// trailing entry is left out.
				int dataLength = info.reward.Length / 2;
				for (int i = 0; i < dataLength; i++) 
				{
					uint thisId = info.reward[i * 2];
					int thisNum = (int)info.reward[i * 2 + 1];
					// Equipment ids go through ConvertEquipBySelf before display; other ids are
					// used as they are.
					if (GoodsConst.IsEquip (thisId)) 
					{
						list.Add ((int)GoodsConst.ConvertEquipBySelf(thisId));
						list.Add (thisNum);
					}
					else 
					{
						list.Add ((int)thisId);
						list.Add (thisNum);
					}
				}
				price1Go.SetActive (false);
				price2Go.SetActive (false);
				scrollView.gameObject.SetActive (true);
				scrollView2.gameObject.SetActive (false);
				// The background drag area is pointed at whichever scroll view is visible, so
				// dragging it scrolls the list on screen.
				drag.scrollView = scrollView;
				itemsGos = VoUtils.GetGameObjList (itemGrid, giftTemplate, list.Count /2, true);
				itemGrid.Reposition ();
				scrollView.ResetPosition ();
			} 
			else 
			{
				var mallGoodsList = Singleton<MallMode>.Instance.GetMallGoodsByPageAndSaleType(3, 10);
				foreach (var mallInfo in mallGoodsList) 
				{
					if(mallInfo.vipLimit == curInfo.id )
					{
						foreach (var item in mallInfo.items) 
						{
							list.Add ((int)item.id);
							list.Add ((int)item.count);
						}
						price1.text = mallInfo.value.ToString();
						price2.text = mallInfo.price.ToString();
						// Only the first matching package is shown. If none matches, the list
						// stays empty and the price labels keep their previous text.
						break;
					}
				}
				price1Go.SetActive (true);
				price2Go.SetActive (true);
				scrollView.gameObject.SetActive (false);
				scrollView2.gameObject.SetActive (true);
				drag.scrollView = scrollView2;
				itemsGos = VoUtils.GetGameObjList (itemGrid2, giftTemplate2, list.Count /2, true);
				itemGrid2.Reposition ();
				scrollView2.ResetPosition ();
			}
			// Object i shows pair i: the id at list[2i] and the count at list[2i+1].
			for (int i = 0; i < itemsGos.Count; i++) 
			{
				var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(itemsGos[i]).initContainer();
				itemContainer.setGoods((uint)list[i*2] , 0 , true);
				itemContainer.setItemCount((uint)list[i*2+1],true,false,false , 1);
				itemContainer.updateGoodsSprite ();
			}
		}

        public void UpdateCurVipAwardState()
        {
            // Turned off first, so each state below only has to switch it on.
            getHHHD.SetActive_EX(false);
            VIPRewardState state = Singleton<VIPModel>.Instance.GetVipRewardState(curInfo.id);
            switch (state)
            {
                case VIPRewardState.cannotGet:
					btnGet.label.text = "领取";
                    btnGet.isEnabled = false;
                    break;

                case VIPRewardState.canGet:
                    btnGet.label.text = "领取";
                    btnGet.isEnabled = true;
                    getHHHD.SetActive_EX(true);
                    break;

                case VIPRewardState.canBuy:
                    btnGet.label.text = "购买";
                    btnGet.isEnabled = true;
                    // Uses the same seen-check as the row badge, so the button badge clears once
                    // the level has been selected.
                    if(!Singleton<VIPModel>.Instance.IsRecordBuyVipClick(curInfo.id))
                    {
                        getHHHD.SetActive_EX(true);
                    }
                    break;

                case VIPRewardState.cannotBuy:
                    btnGet.label.text = "已购买";
                    btnGet.isEnabled = false;
                    break;

                default:
                    break;
            }
            // The gift list follows the same state, so it is drawn after the button.
            UpdateGiftInfo(state);
        }

        private void OnSelect(SysVipInfoVo data)
        {
            curInfo = data;
            // Recording happens before UpdateRightInfo, so the right-hand badge of a canBuy level
            // is already off when drawn. A new record raises a model update that refreshes the row
            // badges. The Contains check in the model stops it repeating for the same level.
            recordingClick = true;
            // Model handlers run inside this call. A full UpdateView at that point would move the
            // selection to the first claimable or buyable row instead of the clicked one. The
            // finally block clears the flag even if the call throws.
            try
            {
                Singleton<VIPModel>.Instance.AddBuyVipHHHDClickRecord(data.id);
            }
            finally
            {
                recordingClick = false;
            }
            UpdateRightInfo();
        }

        void onPayClick(GameObject go)
        {
            ViewManager.CloseAllView(false, null);
            // Closes every view before opening the mall on its pay page.
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
        }
    }

    /// <summary>
    /// One left-column row: two labels for the toggle's states, a badge, and the toggle that
    /// reports selection.
    /// </summary>
    class LeftItem : MonoBehaviour
    {
        SysVipInfoVo data;
        UIToggle tog;
        GameObject hhhd;

        public void Init(GameObject go, SysVipInfoVo data, Action<SysVipInfoVo> action)
        {
            this.data = data;
            UILabel select = NGUITools.FindInChild<UILabel>(go, "tog/hightlight/label");
            UILabel normal = NGUITools.FindInChild<UILabel>(go, "tog/background/label");
            hhhd = NGUITools.FindChild(go, "hhhd");
			select.text = normal.text = "冒险VIP" + data.id;
            tog = NGUITools.FindInChild<UIToggle>(go, "tog");
            // Assigning replaces the handler, so repeated Init calls on a reused row do not stack
            // callbacks. Only turning the toggle on calls back.
            tog.onStateChange = state => { if (state) action(data); };
        }

        public void SelectItem()
        {
            tog.value = true;
        }

        public void SetHHHDState(bool state)
        {
            hhhd.SetActive_EX(state);
        }
    }
}
