/*
 * Wraps one equipment-part slot of the closet: a toggle that selects the part type, an item frame
 * and a button that takes the item off. The slot's type is parsed from its GameObject name, so
 * that name must be an integer. UpdateData shows either an empty placeholder for id 0, or the
 * wardrobe item's name, quality frame and icon, greyed while not activated.
 */
using System;
using System.Reflection;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module;
using UnityEngine;
using Com.Game;
using Com.Game.Module.Closet;
using com.game.module.effect;
using com.game.utils;
using com.game.data;
using com.game.vo;
using Object = UnityEngine.Object;
using com.game;

namespace Com.Game.Module.Closet
{
	public class PartItem
	{
		public UILabel tip;
		public UILabel name1;
		public UILabel name2;
		public Button off;
		UISprite icon;
		UISprite bg;
		UISprite bgEff;
		uint id;
		public UIToggle tog;
		private bool isActived;
		int type;
		bool isFirst = true;		

		public bool IsActived
		{
			get
			{
				// An empty slot counts as activated.
				return GetId() == 0 || isActived;
			}
		}
		
		public PartItem(GameObject go)
		{
			Init(go);
		}

		public uint GetId()
		{
			return id;
		}

		private void Init(GameObject go)
		{
			tip = NGUITools.FindInChild<UILabel>(go,"tip");
			name1 = NGUITools.FindInChild<UILabel>(go,"tog/hightlight/label");
			name2 = NGUITools.FindInChild<UILabel>(go,"tog/background/label");
			off = NGUITools.FindInChild<Button>(go,"btn_off");
			icon = NGUITools.FindInChild<UISprite>(go,"item/icon");
			bgEff = NGUITools.FindInChild<UISprite>(go,"item/bgEff");
			bg = NGUITools.FindInChild<UISprite>(go,"item/background");
			off.SetActive(false);
			off.onClick = OnOff;
			tog = NGUITools.FindInChild<UIToggle>(go,"tog");
			
			// int.Parse throws if the GameObject name is not a number.
			type = int.Parse(go.name);
			tog.onStateChange = OnStateChange;
		}


		public void Select()
		{
			tog.value = true;
		}
		private void OnStateChange(bool state)
		{
			if(state)
			{
				// The first state change only selects the type, without cancelling the selection
				// or reinitialising the view; isFirst is cleared after the first call, whether the
				// state is true or false.
				if(!isFirst)
				{
					Singleton<ClosetView>.Instance.CancelSelected();
					Singleton<ClosetView>.Instance.InitAfterSwitch();
				}
				Singleton<ClosetView>.Instance.SelectByType(type);
			}
			isFirst = false;
		}

		private void OnOff(GameObject go)
		{
			// Clears the slot, then tells ClosetView to preview nothing, and drops the selection
			// only if this part type is the current one.
			UpdateData(0,false);
			Singleton<ClosetView>.Instance.PreWear(0, false);//off
			if(Singleton<ClosetView>.Instance.curType == type)
			{
				Singleton<ClosetView>.Instance.CancelSelected();
			}
		}
		


		public void UpdateData(uint id,bool actived)
		{
			isActived = actived;
			this.id = id;
			if(id == 0)
			{
				NGUITools.SetActive(tip, true);
				string word = Singleton<ClosetMode>.Instance.GetPartName(type);
				name2.text = name1.text = word;
				off.SetActive(false);
				bg.spriteName = "frame_item";
				icon.SetCommon(Singleton<ClosetMode>.Instance.GetPartIcon(type));
				icon.IsGray = false;
			}
			else
			{
				NGUITools.SetActive(tip, false);
				off.SetActive(true);
				// A non-zero id must exist in SysWardrobe; the name is cut at the first full-width
				// parenthesis, as in FashionItem.
				SysWardrobe data = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
				string word = data.name.Split('（')[0];
				name2.text = name1.text = word;
				bg.SetCommon(UIUtils.getItemFrameBorder((int)data.quality));
				bgEff.SetCommon(UIUtils.getItemFrameBg((int)data.quality));
				icon.atlas = Singleton<Com.Game.Module.Manager.ItemManager>.Instance.GetAtlasFromeIconId(data.icon);
				icon.spriteName = data.icon.ToString();
				icon.IsGray = !actived;
			}
		}

	}
	
}
