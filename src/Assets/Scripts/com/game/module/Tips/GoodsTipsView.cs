/*
 * Covers three pieces of item-tip UI: a popup showing one item's name, level, type, description
 * and icon, a popup listing every guarder, and the row used in that list. openViewByGoodsId stores
 * its arguments in fields, and HandleAfterOpenView later reads them to fill the labels and the
 * optional function button. GuardListView builds one GuarderListItem per guarder from GuarderMode.
 * While it is registered, the view refreshes those rows in place when the model reports code 1.
 * Each row derives a state from ownership and deployment, and that state decides what its single
 * button does.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using Com.Game.Module.Tips;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using com.game.module.Role;
using com.game.Public.Message;
using com.game.vo;
using com;
using Com.Game.Module;

namespace Assets.Scripts.com.game.module.Tips
{
	/// <summary>
	/// Tip popup for one item. The item id, callback, button label and popup rule are set by
	/// openViewByGoodsId, and the view reads them again each time it opens.
	/// </summary>
	internal class GoodsTipsView : BaseView<GoodsTipsView>
	{
		private UILabel lblGoodsName;//名称
		private UILabel lblGoodsLvL;//等级
		private UILabel lblGoodsType;//类型
		protected UILabel lblGoodsTip;//描述
		private ItemContainer goodsIcon;
		/// <summary>
		/// When this is 0, HandleAfterOpenView skips filling the labels and icon, so they keep
		/// whatever the previous open showed.
		/// </summary>
		private uint currentGoodsId = 0;
		private Button btnClose;
		private Button btnFun;
		private UISprite tipsbg;

		/// <summary>
		/// Action for btnFun. When it is null, the button is hidden on open.
		/// </summary>
		private UIWidgetContainer.VoidDelegate function;
		private String label;
        /// <summary>
        /// Kept so the bind flag can be applied to the icon on open, even if SetBind ran before
        /// Init created goodsIcon.
        /// </summary>
        private byte bind;
        private UILabel label_test;
        private GameObject label_testParent;
        private UIPanel panel;
        private bool isShowUse_tips;

		public override string url
		{
			get
			{
				return "UI/Tips/GoodsTips/GoodsTipsView.assetbundle";
			}
		}
		
		public override bool IsAdaptive
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

        protected override void Init()
		{
            panel = gameObject.GetComponent<UIPanel>();
			tipsbg = FindInChild<UISprite>("background");

			lblGoodsName = this.FindInChild<UILabel>("background/lblGoodsName");
			lblGoodsLvL = this.FindInChild<UILabel>("background/lblGoodsLvL");
			lblGoodsType = this.FindInChild<UILabel>("background/lblGoodsType");
			lblGoodsTip = this.FindInChild<UILabel>("background/label_goods_tip");
			

			GameObject iconGo = FindChild("background/sprite_icon");
			goodsIcon = iconGo.AddMissingComponent<ItemContainer>();
			goodsIcon.initContainer();

			btnClose = FindInChild<Button>("background/close");
			btnClose.onClick += this.CloseView;

			btnFun = FindInChild<Button>("background/btnFun");
			// The delegate reads the function field at click time, so a later openViewByGoodsId
			// with a new callback changes the button's action without re-registering.
			btnFun.onClick = delegate(GameObject o)
			{
                
				if (function != null)
				{
					function(o);
				}
			};
			// Stays hidden until HandleAfterOpenView decides from the function field.
			btnFun.SetActive(false);

            label_test = FindInChild<UILabel>("background/label_test/label_test");
            label_testParent = FindChild("background/label_test");
            label_test.text = string.Empty;
		}

        public void SetBind(byte bind)
        {
            this.bind = bind;
            // goodsIcon is null before Init. In that case only the field is set, and the value
            // reaches the icon in HandleAfterOpenView.
            if (goodsIcon != null)
            {
                goodsIcon.SetBind(bind);
            }
        }

		protected override void HandleAfterOpenView()
		{
            // Adds 2000 to the panel depth on each open. In NGUI a higher depth draws on top.
            this.panel.depth += 2000;
			// Under the manual popup rule the close button's sprites are fully opaque. Otherwise
			// their alpha is 1/255, so they are practically invisible but the button is still
			// there.
			btnClose.FindInChild<UISprite>("highlight").color = popupRule == PopupRule.B_ManualRule ? new Color(1f, 1f, 1f, 1) : new Color(1f, 1f, 1f, 0.003921569f);
			btnClose.FindInChild<UISprite>("background").color = popupRule == PopupRule.B_ManualRule ? new Color(1f, 1f, 1f, 1) : new Color(1f, 1f, 1f, 0.003921569f);
			if (currentGoodsId != 0)
			{
				SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoodsId);
				if (item != null)
				{
					lblGoodsName.text = ColorUtils.GetGoodsColorName(item);
                        // Appends the level suffix. The type label shows the gift-pack text only
                        // when the item type equals BagConst.GoodsType.Packs, and the item text
                        // otherwise.
                        lblGoodsLvL.text = item.lvl + "级";
                    lblGoodsType.text = item.type == (byte)BagConst.GoodsType.Packs ? "礼包" : "道具";
					lblGoodsTip.text = item.desc;
					goodsIcon.setGoods(currentGoodsId, 0, true);
					goodsIcon.updateGoodsSprite();
    				// Applies the stored bind flag after setGoods, so the flag is in place once
    				// the icon has been set up.
    				goodsIcon.SetBind(this.bind);
                    goodsIcon.setGemEffect(currentGoodsId);
                    
				}
			}


           
			// The label text is assigned even when the button stays hidden.
			btnFun.SetActive(function != null);
			btnFun.label.text = label;
		}

		private void CloseView(GameObject go)
		{
			CloseView();
		}

        /// <summary>
        /// Click coordinates default to 0 and go to SetClickWorldPos before OpenView. A null
        /// function leaves btnFun hidden.
        /// </summary>
        public void openViewByGoodsId(uint goodsId, PopupRule rule, float clickX = 0, float clickY = 0,
		                              UIWidgetContainer.VoidDelegate function = null, String label = "", bool isShowUse_tips = true)
		{
            this.isShowUse_tips = isShowUse_tips;
			this.function = function;
			this.label = label;
			popupRule = rule;
			currentGoodsId = goodsId;
			SetClickWorldPos(clickX, clickY);
			
			OpenView();
		}

        /// <summary>
        /// Width and height come from the background sprite, so the tip's size follows its
        /// background.
        /// </summary>
        public override float GetPanelWidth()
        {
            return this.tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return this.tipsbg.height;
        }
	}

    /// <summary>
    /// Popup listing every guarder. Its size is read once from the bg sprite in Init.
    /// </summary>
    internal class GuardListView : BaseView<GuardListView>
    {
        private UIGrid grid;
         private UIScrollView scrollView;
         private float width;
         private float height;

        public override string url
        {
            get
            {
                return "UI/Tips/GoodsTips/GuardListView.assetbundle";
            }
        }
        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        protected override void Init()
        {
            scrollView = this.FindInChild<UIScrollView>("scrollView");
            grid = NGUITools.FindInChild<UIGrid>(scrollView.gameObject, "grid");
            UISprite bg = this.FindInChild<UISprite>("bg");
            this.width = bg.width;
            this.height = bg.height;

        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateView();
        }
        void UpdateView()
        {
            // Rows are built from the model's full list on every open. The callback fills each
            // row.
            List<SysGuarder> list = Singleton<Com.Game.Module.Guard.GuarderMode>.Instance.GetAllGuarderList();

			Assets.Scripts.com.game.utils.GameUtils.CreateItemrenders<GuarderListItem, SysGuarder>(grid, list, InitItemCallBack);
        }

        /// <summary>
        /// Besides filling the row, the first row (index 0) opens its own guard tip. This makes the
        /// first guarder's details appear together with the list.
        /// </summary>
        void InitItemCallBack(GuarderListItem item, SysGuarder data, int index)
        {
            item.UpdateData(data);
            if (index == 0)
            {
                item.OnTip();
            }
        }

        public override float GetPanelWidth()
        {
            return this.width;
        }

        public override float GetPanelHeight()
        {
            return this.height;
        }
        public void OpenView(float x, float y)
        {
            SetClickWorldPos(x, y);
            OpenView();
        }

        /// <summary>
        /// DataUpdated is subscribed here and removed in CancelUpdateHandler. The two must stay
        /// paired, or the view keeps receiving model events.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<Com.Game.Module.Guard.GuarderMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<Com.Game.Module.Guard.GuarderMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Refreshes the rows already in the grid instead of rebuilding them. Children without a
        /// GuarderListItem are skipped.
        /// </summary>
        private void UpdateGuarder()
        {
            // i holds the child count taken once, and j walks the indices from 0.
            for (int i = grid.transform.childCount, j = 0; j < i; j++)
            {
                GuarderListItem item = grid.transform.GetChild(j).gameObject.GetComponent<GuarderListItem>();
                if (item != null)
                {
                    item.Refresh();
                }
            }
        }

        /// <summary>
        /// Only code 1 sent by GuarderMode triggers a row refresh. Other senders and codes do
        /// nothing beyond the base handling.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<Com.Game.Module.Guard.GuarderMode>.Instance)
            {
                switch (code)
                {
                    case 1:
                        UpdateGuarder();
                        break;
                }
            }
        }
    }




}

/// <summary>
/// One guarder row. It shows the guarder item's icon and name, and a button whose action depends on
/// state.
/// </summary>
class GuarderListItem : ItemRender
{
    private ItemContainer item;
    private Button btn;
    private UILabel lab;

    private SysGuarder guarder;
    private byte state;//0:没获得 来源前往 1：已经够了并且未学习 为激活 2：已激活 3:已上阵 显示下阵

    /// <summary>
    /// Replays UpdateData with the last guarder. Before the first UpdateData it does nothing.
    /// </summary>
    public void Refresh()
    {
        if (guarder != null)
        {
            this.UpdateData(guarder);
        }
    }

    /// <summary>
    /// Player data for this guarder. When it is null the player does not own it, and level 1 is
    /// used for display and the tip.
    /// </summary>
    private PCustomDataType.PGuarder p;
    private SysItemVo vo;

    public override void UpdateData(object obj)
    {

        // obj must be a SysGuarder, because guarder.id is read right away.
        guarder = obj as SysGuarder;
        this.vo = Singleton<Com.Game.Module.Guard.GuarderMode>.Instance.GetItemByGuarder(guarder.id);
        lab.text = GoodsConst.GetItemColorName(this.vo.name, this.vo.color);

        p = Singleton<Com.Game.Module.Guard.GuarderMode>.Instance.GetPGurader(guarder.id);


        item.SetGuard((uint)this.vo.id, p == null ? 1 : p.lvl);
        item.updateGoodsSprite();
        // Unowned with the item in the bag gives state 1. Unowned without it gives state 0. Owned
        // with pos 0 gives state 2, and any other pos gives state 3.
        if (p == null)
        {
            uint num = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)this.vo.id, -1);
            //判断背包里是否有守护物品
            if (num > 0)
            {
                this.btn.label.text = "激活";
                this.btn.isEnabled = true;
                this.state = 1;
            }
            else
            {
                this.btn.label.text = "来源";
                this.btn.isEnabled = true;
                this.state = 0;
            }
        }
        else if (p.pos == 0)
        {
            this.btn.label.text = "出战";
            this.btn.isEnabled = true;
            this.state = 2;
        }
        else
        {
            this.btn.label.text = "休息";
            this.btn.isEnabled = true;
            this.state = 3;
        }

    }
    public override void Init()
    {
        base.Init();
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        btn = FindInChild<Button>("btn");
        lab = FindInChild<UILabel>("name");
        btn.onClick = OnFight;
    }

    /// <summary>
    /// Opens the guard tip at the icon's world position. The level shown is 1 for an unowned
    /// guarder, or the owned level.
    /// </summary>
    public void OnTip()
    {
        Singleton<Assets.Scripts.com.game.module.Tips.GuardTipsView>.Instance.openViewByGoodsId((uint)this.vo.id, PopupRule.A_AlwaysHideBeforeRule, p == null ? 1 : this.p.lvl, item.transform.position.x, item.transform.position.y, false, 0u);
    }

    /// <summary>
    /// Dispatches on state. In state 1 the bag item is used. In state 2 the wear request is sent
    /// with p.id. In state 3 it is sent with 0. Any other state opens the how-to-get view.
    /// </summary>
    void OnFight(GameObject go)
    {
        if (state == 1)
        {
            // The owned goods entry is looked up again at click time, because the bag may have
            // changed since the label was set.
            var goodsvo = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByGoodsId((uint)this.vo.id);
            if (goodsvo != null)
            {

                Singleton<Com.Game.Module.Role.GoodsControl>.Instance.UseGoods(goodsvo.id, string.Empty);
            }
            else
            {
                MessageManager.Show("道具不存在");
            }
        }
        else if (state == 2)
        {
            if (p != null)
            {
                Singleton<Com.Game.Module.GratiaGiftShop.GuarderControl>.Instance.RequestWearGuard(1, p.id);
            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView((uint)this.vo.id);
            }
        }
        else if (state == 3)
        {
            Singleton<Com.Game.Module.GratiaGiftShop.GuarderControl>.Instance.RequestWearGuard(1, 0);
        }
        else
        {
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView((uint)this.vo.id);
        }
    }
}
