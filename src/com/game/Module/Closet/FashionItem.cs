/*
 * Drives one wardrobe entry in the closet grid: its icon, quality frame, worn and activatable
 * markers, and a countdown to expiry. Start caches the child widgets and draws the data if it was
 * assigned earlier; InitData returns without drawing until Start has run. FixedUpdate compares the
 * expiry with server time on each physics step and asks ClosetMode to refresh when time runs out.
 * Selection uses a frame and a flag owned by ClosetView, which are moved under whichever item is
 * selected, so at most one item shows each at a time.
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
	public class FashionItem : MonoBehaviour
	{
		UISprite icon;
		UISprite bg;
		UISprite bgEff;
		bool isInited;
		public SysWardrobe data;
		GameObject hhhd;
		Button btn;
		UILabel expireTime;
		UILabel name;
		public WardrobeState state;
		/// <summary>
		/// Expiry as a server timestamp; 0 means no countdown.
		/// </summary>
		public uint deadLine = 0;
		bool isShowTime;
		public bool IsSelected;           //到底是选中哪一个显示特效的

		void Start()
		{
			isInited = true;
			icon = NGUITools.FindInChild<UISprite>(gameObject,"icon");
			bgEff = NGUITools.FindInChild<UISprite>(gameObject,"backEff");
			bg = NGUITools.FindInChild<UISprite>(gameObject,"background");
			btn = NGUITools.FindInChild<Button>(gameObject,"tog");
			expireTime = NGUITools.FindInChild<UILabel>(gameObject,"expire");
			name = NGUITools.FindInChild<UILabel>(gameObject,"name");
			NGUITools.SetActive(expireTime,false);
			isShowTime = false;
			btn.onClick = OnSelected;
			hhhd = NGUITools.FindChild(gameObject,"hhhd");
			hhhd.SetActive(false);

			if(data != null)
			{
				InitData(data);
			}
		}

		void FixedUpdate()
		{
			if(deadLine > 0)
			{
				// Seconds left: a deadline 5400 s ahead is 3600 or more and is shown as days and
				// hours, while 1800 s is shown as minutes and seconds.
				int timeOffset = (int)deadLine - com.game.module.SystemData.ServerTime.Instance.Timestamp;
				if(timeOffset > 0)
				{
					if(!isShowTime)
					{
						isShowTime = true;
						NGUITools.SetActive(expireTime,true);
					}
					if(timeOffset >= 3600)
					{
						expireTime.text = TimeUtil.GetTimeDdHh(timeOffset);
					}
					else
					{
						expireTime.text = TimeUtil.GetTimeMmss(timeOffset);
					}
				}
				else if(isShowTime)
				{
					isShowTime = false;
					NGUITools.SetActive(expireTime,false);
					Singleton<ClosetMode>.Instance.DelayClientUpdate();
				}
			}
			else if(isShowTime)
			{
				NGUITools.SetActive(expireTime,false);
				isShowTime = false;
			}
			
		}

		public void OnSelected(GameObject go)
		{
			// ClosetView is told first, with false; the shared frame is then moved here only if
			// Start has already run.
			Singleton<ClosetView>.Instance.OnSelectedItem(this, false);
			IsSelected = true;
			if (isInited)
			{
				ShowFrame();
			}
		}

		public void CancelSelect()
		{
			IsSelected = false;
			GameObject frame =  Singleton<ClosetView>.Instance.selectFrame;
			frame.SetActive(false);
			Singleton<ClosetView>.Instance.selectFlag.SetActive(false);
		}

		private void ShowFrame()
		{
			GameObject frame =  Singleton<ClosetView>.Instance.selectFrame;
			// Reparenting and resetting local position and scale centres the shared frame on this
			// item's button.
			frame.transform.parent = btn.gameObject.transform;
			frame.transform.localPosition = Vector3.zero;
			frame.transform.localScale = Vector3.one;
			frame.SetActive(true);
			OnThisFashion();
		}


		public void OffThisFashion()
		{
			Singleton<ClosetView>.Instance.selectFlag.SetActive(false);
		}

		public void OnThisFashion()
		{
			if(isInited)
			{
				GameObject selectFlag = Singleton<ClosetView>.Instance.selectFlag;
				selectFlag.transform.parent = btn.transform;
				selectFlag.transform.localPosition = new Vector3(-4,19.72f,0);
				selectFlag.transform.localScale = Vector3.one;
				selectFlag.SetActive(true);
			}
		}

		public void ActivateThisFashion()
		{
			if(isInited)
			{
				icon.IsGray = false;
				hhhd.SetActive(false);
			}
		}
		public void InitData(SysWardrobe data)
		{
			this.data = data;
			if(!isInited)
			{
				return;
			}
			bg.SetCommon(UIUtils.getItemFrameBorder((int)data.quality));
			bgEff.SetCommon(UIUtils.getItemFrameBg((int)data.quality));
			icon.SetItemIcon(data.icon.ToString());
			state = Singleton<ClosetMode>.Instance.GetState(data.id,Singleton<ClosetView>.Instance.GetPreSaveSuit());
			this.deadLine = Singleton<ClosetMode>.Instance.GetExpireTime(data.id);
			if (state == WardrobeState.worn)
			{
	
				OnThisFashion();
			}
			
			// Grey when the state is none or canActive, or when the item is not in the wardrobe.
			icon.IsGray = (state == WardrobeState.none || state == WardrobeState.canActive)
					|| !Singleton<ClosetMode>.Instance.IsInWardrobe(data.id);
			hhhd.SetActive(state == WardrobeState.canActive);
			// Keeps the text before the first full-width parenthesis; a name without one is kept
			// whole.
			name.text = data.name.Split('（')[0];
			// A selected item redraws its frame and reports to ClosetView with true after its data
			// changes.
			if (IsSelected)
			{
				ShowFrame();
				Singleton<ClosetView>.Instance.OnSelectedItem(this,true);
			}

		}

		public void UpdateData()
		{
			// Refreshes state and expiry only; widgets change on the next InitData, while
			// FixedUpdate picks up the new deadline on its next step.
			this.state = Singleton<ClosetMode>.Instance.GetState(data.id,Singleton<ClosetView>.Instance.GetPreSaveSuit());
			this.deadLine = Singleton<ClosetMode>.Instance.GetExpireTime(data.id);
		}
	}

}
