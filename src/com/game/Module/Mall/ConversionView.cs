/*
 * Hosts a tabbed exchange-store window that drives one shared StoreShopView instance. Init binds
 * that singleton to this view's StoreView child, and OpenView records which store type to show.
 * After opening, the matching tab is switched on and setTabView opens StoreShopView for the first
 * tab that is both on and active. Tab changes pass a pending goodsid along once and then reset it.
 * Closing this view closes the shared StoreShopView, and clearing or destroying it clears that
 * view too.
 */
using com.game.consts;
using com.game.manager;
using com.game.module.Store;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace com.game.module.Mall
{
	class ConversionView : BaseView<ConversionView>
	{
		public UIToggle toggle1;
		public UIToggle toggle2;
		public UIToggle toggle3;
		public UIToggle toggle4;
		public UIToggle toggle6;

		/// <summary>
		/// Item id handed to StoreShopView on the next tab switch; it is 0 once consumed.
		/// </summary>
		public uint goodsid = 0;
		public StoreShopConst.StoreType openType = StoreShopConst.StoreType.SHOPTYPE_ARENA;

		public override bool IsLazyUI{ get{ return true; } }
		public override ViewLayer layerType{get{ return ViewLayer.NoneLayer; }}
		public override bool isDestroy{ get{ return false; } }

		protected override void Init ()
		{
			toggle1 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle1");
			toggle2 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle2");
			toggle3 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle3");
			toggle4 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle4");
			toggle6 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle6");
			// Every tab starts unselected, so the tab chosen in HandleAfterOpenView is the one
			// turned on.
			toggle1.value = toggle2.value = toggle3.value = toggle4.value = toggle6.value = false;

			toggle1.onStateChange = onToggleChange;
			toggle2.onStateChange = onToggleChange;
			toggle3.onStateChange = onToggleChange;
			toggle4.onStateChange = onToggleChange;
			toggle6.onStateChange = onToggleChange;

			Singleton<StoreShopView>.Instance.gameObject = FindChild ("StoreView");
		}

		public void OpenView (StoreShopConst.StoreType shopType)
		{
			openType = shopType;
			base.OpenView ();
		}

		protected override void HandleAfterOpenView ()
		{
			// SHOPTYPE_ARENA selects toggle1; store types with no case select no tab here, and
			// toggle2 is never selected by this switch.
			switch (openType)
			{
			case StoreShopConst.StoreType.SHOPTYPE_ARENA:
				toggle1.value = true;
				break;
			case StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI:
				toggle3.value = true;
				break;
			case StoreShopConst.StoreType.SHOPTYPE_YUANZHENG:
				toggle4.value = true;
				break;
			case StoreShopConst.StoreType.SHOPTYPE_LIVENESS:
				toggle6.value = true;
				break;
			}
			setTabView ();
		}
			
		protected override void HandleBeforeCloseView ()
		{
			Singleton<StoreShopView>.Instance.CloseView ();
		}


		void onToggleChange (bool state)
		{
			if (state)
			{
				// goodsid is passed on only once and then reset, so later tab switches open
				// without a preset item.
				Singleton<StoreShopView>.Instance.goodsid = goodsid;
				goodsid = 0;
				setTabView ();
			}
		}

		void setTabView ()
		{
			// Tabs are checked in the order 1, 3, 4, 6; a tab that is on but whose GameObject is
			// inactive is skipped, and toggle2 never opens a store.
			if (toggle1.value && toggle1.gameObject.activeSelf)
			{
				Singleton<StoreShopView>.Instance.OpenView (StoreShopConst.StoreType.SHOPTYPE_ARENA);
			} else if (toggle3.value && toggle3.gameObject.activeSelf)
			{
				Singleton<StoreShopView>.Instance.OpenView (StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
			} else if (toggle4.value && toggle4.gameObject.activeSelf)
			{
				Singleton<StoreShopView>.Instance.OpenView (StoreShopConst.StoreType.SHOPTYPE_YUANZHENG);
			} else if (toggle6.value && toggle6.gameObject.activeSelf)
			{
				Singleton<StoreShopView>.Instance.OpenView (StoreShopConst.StoreType.SHOPTYPE_LIVENESS);
			}
		}

		

		public override void Clear ()
		{
			Singleton<StoreShopView>.Instance.Clear ();
			base.Clear ();
		}

		public override void Destroy ()
		{
			Singleton<StoreShopView>.Instance.Clear ();
			base.Destroy();
		}

	}
}
