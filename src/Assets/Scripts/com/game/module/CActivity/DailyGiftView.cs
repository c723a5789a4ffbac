/*
 * Drives the daily gift panel: a treasure box with a claim button for the free gift, and up to
 * three gift slots filled from CActivityMode.DailyGiftlist. Init binds the widgets once. The view
 * redraws on open, on UPDATE_DAILYGIFT or UPDATE_DAILYGIFT_TREASUREBOX from the activity mode, and
 * on code 2 from the experience mode. While the free gift is claimable, Update shakes the box
 * sprite in a repeating cycle. Each slot starts a payment, claims a liveness gift, or sends the
 * player to the experience view when liveness is too low.
 */
using System;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.CActivity;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.module.Mall;
using com.game.module.Experience;
using Com.Game.Module.Activity;

namespace Assets.Scripts.com.game.module.CActivity
{
	public class DailyGiftView : BaseView<DailyGiftView>
	{
		public override bool				IsLazyUI						{ get { return true; } }
		public override int 				panelID							{ get { return 519; } }
		public override ViewLayer 			layerType 						{ get { return ViewLayer.NoneLayer; } }

		private GameObject					gifts;
		private GameObject					gift_0;
		private UIGrid						grid_gifts;

		private UISprite					treasureBox;
		private UIWidgetContainer			btn_claim;

		// play claimer image animation.
		private float originalX 											= 318.9f;
		private float originalY 											= 207.99f;
		/// <summary>
		/// A negative value stops the animation; SetDailyGiftTip sets 0 to start it or -1 to stop
		/// it.
		/// </summary>
		private float time 													= -1;
		/// <summary>
		/// Each 2-second cycle shakes during its first second, then rests at the original position.
		/// </summary>
		private float period 												= 2;
		private float activePeriod 											= 1;
		/// <summary>
		/// The x offset is A * sin(frequency * time), so the box moves at most 5 units either side.
		/// </summary>
		private float A 													= 5;
		private float frequency 											= 59;

		/// <summary>
		/// Three fixed slots bound to the children named 0, 1 and 2 under gift.
		/// </summary>
		private Gift[]						giftList						= new Gift[3];

		protected override void Init ()
		{
			btn_claim = FindInChild<UIWidgetContainer>("claim");
			btn_claim.onClick = OnClaim;
			treasureBox = FindInChild<UISprite>("background/baoxiang");

			gifts = FindChild ("gift");
			grid_gifts = NGUITools.FindInChild<UIGrid> (gifts);
			gift_0 = NGUITools.FindChild (gifts, "0");
			for (int i = 0; i < 3; ++i) {
				giftList [i] = new Gift ();
				giftList [i].InitGift (NGUITools.FindChild (gifts, i.ToString ()));
			}
		}

		/// <summary>
		/// Slot i shows the i-th list entry, and slots past the list length are hidden; entries
		/// past the third are never shown. DailyGiftlist must already be set.
		/// </summary>
		private void UpdateGift()
		{
			SetDailyGiftTip ();
			int count = Singleton<CActivityMode>.Instance.DailyGiftlist.Count;
			for (int i = 0; i < giftList.Length; ++i) {
				if (i < count) {
					giftList [i].SetGift (Singleton<CActivityMode>.Instance.DailyGiftlist [i]);
					giftList [i].SetActive (true);
				} else {
					giftList [i].SetActive (false);
				}
			}
			// Repositions after hiding, so the visible slots close up.
			grid_gifts.Reposition ();
		}

		private void OnClaim(GameObject go)
		{
			// This button always claims the free gift id, not a slot's gift.
			Singleton<CActivityControl>.Instance.GetFreeDailyGift (CActivityMode.freeDailyGiftId);
		}

		protected override void HandleAfterOpenView ()
		{
			UpdateGift ();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<CActivityMode>.Instance.dataUpdated += DataUpdate;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<CActivityMode>.Instance.dataUpdated -= DataUpdate;
		}

		private void SetDailyGiftTip(){
			if (Singleton<CActivityMode>.Instance.freeDailyGiftTip) {
				treasureBox.spriteName = "icon_baoxiang";
				time = 0;
				btn_claim.SetActive(true);
			} else {
				treasureBox.spriteName = "icon_baoxiang_2"; 
				time = -1;
				btn_claim.SetActive(false);
			}
		}

		private void DataUpdate(object sender, int code)
		{
			if (sender == Singleton<CActivityMode>.Instance) {
				switch (code) {
				case CActivityMode.UPDATE_DAILYGIFT:
					UpdateGift ();
					break;
				case CActivityMode.UPDATE_DAILYGIFT_TREASUREBOX:
					UpdateGift ();
					break;
				default:
					break;
				}
			}else if (sender == Singleton<ExperienceMode>.Instance) {
				if (code == 2) {
					UpdateGift ();
				}
			}
		}

		/// <summary>
		/// Trace: at time 0.5 the offset is 5 * sin(29.5). Past 1 s the box snaps back once, and
		/// after 2 s time resets to 0 and the shake repeats.
		/// </summary>
		public override void Update ()
		{
			if (time < 0)
				return;
			time += Time.deltaTime;
			if (time < activePeriod) {
				treasureBox.transform.localPosition = new Vector3( A * Mathf.Sin(frequency * time) + originalX, originalY, 0 );
			}else if(time > period)
			{
				time = 0;
				return;
			}else if(treasureBox.transform.localPosition.x != originalX)
			{
				treasureBox.transform.localPosition = new Vector3(originalX,  originalY, 0 );
			}
		}

		/// <summary>
		/// One gift slot: it binds its widgets from a slot object, shows one PDailyGiftItem, and
		/// routes its buy button by gift type.
		/// </summary>
		private class Gift
		{
			public UIGrid	grid_rewards;
			private GameObject	rewards;
			private GameObject	reward_0;
			public UILabel oldPrice;	
			public UILabel newPrice;

			private int index;
			private Button buy;
			private bool canBuy;

			public GameObject gameObject;

			private PDailyGiftItem data;
			private UILabel lab_name;
			private GameObject hhhd;
			
			public Gift(){}

			public void InitGift(GameObject go)
			{
				gameObject = go;
				// The slot index comes from the object name, so slot children must be named with
				// integers.
				index = int.Parse (go.name);
				grid_rewards = NGUITools.FindInChild<UIGrid> (go, "reward");
				rewards = NGUITools.FindChild (go, "reward");
				reward_0 = NGUITools.FindChild (go, "reward/0");
				oldPrice = NGUITools.FindInChild<UILabel> (go, "oldPrice");
				newPrice = NGUITools.FindInChild<UILabel> (go, "buy/label");
				buy = NGUITools.FindInChild<Button> (go, "buy");
				buy.onClick = OnBuy;
				hhhd = buy.FindChild("hhhd");
				lab_name = NGUITools.FindInChild<UILabel> (go, "name");
			}

			public void SetActive(bool isActive)
			{
				gameObject.SetActive (isActive);
			}

			private void OnBuy(GameObject go)
			{
				// Type 0 gifts go to payment only while canBuy (state 0). Other types claim when
				// liveness reaches val; otherwise the activity view closes and the experience view
				// opens.
				if (data != null) {
					if(data.type == 0)
					{
						if(canBuy == true){
							int money = GameUtils.GetMoney(data.reward);
							PayUtils.GoToPay(2, data.val, money.ToString(), "每日礼包", true);
						}
					}
					else
					{
						if(Singleton<ExperienceMode>.Instance.CurLivenessValue >= data.val)
						{
							Singleton<CActivityControl>.Instance.GetFreeDailyGift(data.id);
						}else
						{
							Singleton<ActivityView>.Instance.CloseView();
							Singleton<ExperienceView>.Instance.OpenView();
						}
					}
				}
			}

			public void SetGift(PDailyGiftItem item)
			{
				data = item;
				if(item.type == 1){
					// Liveness gifts show current/needed liveness, in the first colour when
					// reached and the second otherwise; hhhd marks one that can be claimed now.
					oldPrice.text = "[925d3c]本日活跃度达到" + (Singleton<ExperienceMode>.Instance.CurLivenessValue >= item.val ? "[25a750]" : "[ff0000]") + Singleton<ExperienceMode>.Instance.CurLivenessValue + "/" + item.val;
					hhhd.SetActive_EX(item.state == 0 && Singleton<ExperienceMode>.Instance.CurLivenessValue >= item.val);
				}else{
					hhhd.SetActive_EX(false);
					oldPrice.text = "[925d3c]原价:[402d27]" + item.desc + "元";
				}
				// State 0 means not yet taken; any other state shows the bought label and blocks
				// buying.
				if(item.state == 0)
				{
					if(item.type == 0)
					{
						newPrice.text = item.val + "元购买";
					}else if(item.type == 1)
					{
						if(item.state == 0 && Singleton<ExperienceMode>.Instance.CurLivenessValue >= item.val){
							newPrice.text = "免费";
						}else{
							newPrice.text = "前往获取";
						}
					}
					canBuy = true;
				}else
				{
					newPrice.text = "已购买";
					canBuy = false;
				}
				// Runs to the larger of the reward count and the existing child count, reusing
				// child 0 and named clones and cloning reward_0 as needed. For example, 2 rewards
				// with 4 children show children 0 and 1 and hide 2 and 3.
				for(int i = 0; i < item.showReward.Count || i < rewards.transform.childCount; i ++)
				{
					GameObject goItem;
					if(i == 0)
					{
						goItem = reward_0;
					}else{
						goItem = NGUITools.FindChild(rewards, i.ToString());
						if(!goItem)
						{
							goItem = NGUITools.AddChild(rewards, reward_0);
							goItem.name = i.ToString();
						}
					}
					if(i < item.showReward.Count){
						ItemContainer container = goItem.AddMissingComponent<ItemContainer>().initContainer();
						container.SetItem(item.showReward[i].id, item.showReward[i].count);
						goItem.SetActive(true);
					}else{
						goItem.SetActive(false);
					}
				}
				grid_rewards.Reposition ();
			}
		}
	}
}
