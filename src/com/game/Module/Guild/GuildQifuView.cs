/*
 * Shows three guild prayer options, each with a price, a contribution reward and the number of
 * prayers left, and sends the chosen prayer to GuildMode. Init builds the panels info/1 to info/3
 * from two price table rows. Each button's handler reads the prayer type from its parent's name
 * and may ask for confirmation before calling ConfirmPray. ConfirmPray sends the request and hands
 * the button to WaitingView. When GuildMode raises UPDATE_QIFU, UpdateInfo refreshes button states
 * and counts.
 */
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.module.SystemData;
using com.game.Public.LocalVar;
using com.game.vo;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.CActivity;
using com.game.Public.Confirm;

namespace Com.Game.Module.Guild
{
	public class GuildQifuView : BaseView<GuildQifuView>
	{
		private UILabel labLevel;
		private UILabel labGold;
		private UILabel labFund;
		private Button btnUpgrade;
		private Button btnClose;

		private GameObject qifuObj;
		/// <summary>
		/// prayType and btnPray are shared by the click handlers and ConfirmPray, so a delayed
		/// confirm uses the values of the last button clicked.
		/// </summary>
		private byte prayType = 0;
		private Button btnPray;
		private List<Button> prayButtons;
		private List<UILabel> qifuTips;

		public override string url
		{
			get { return "UI/Guild/GuildQifu.assetbundle"; }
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

		/// <summary>
		/// Builds the label with NGUI color tags: the word, the value, then a bonus of value/5. The
		/// bonus is bright with a monthly card and grey without one. Integer division turns 100
		/// into "(+20)" and 7 into "(+1)".
		/// </summary>
		private string labContriText(uint value)
		{
			return string.Format("[96612d]{0}[-]", LanguageManager.GetWord("GuildView_500")) + string.Format("[62432b]{0}[-]", value) + string.Format(Singleton<CActivityMode>.Instance.doIHaveMonthlyCard ? "[32e1d3]{0}[-]":"[7c7c7c]{0}[-]", "(+" + value / 5 + ")");
		}

		protected override void Init()
		{
			prayButtons = new List<Button>();
			qifuTips = new List<UILabel>();

			// i runs from 1 to 3, matching the children "info/1" to "info/3" and the diam indices
			// i-1. The lists built here are later read at index i-1 for type i.
			for (int i = 1; i <= 3; ++i)
			{
				GameObject part = FindChild("info/" + i);
				UILabel level = NGUITools.FindInChild<UILabel>(part, "name");
				UILabel tip = NGUITools.FindInChild<UILabel>(part, "tip");
				UILabel contribute = NGUITools.FindInChild<UILabel>(part, "contribute");
				Button prayButton = NGUITools.FindInChild<Button>(part, "btn_ok");
				UISprite value = NGUITools.FindInChild<UISprite>(part, "icon1");
				GameObject item = NGUITools.FindChild(part, "item");
				ItemContainer ic = item.AddMissingComponent<ItemContainer>();
				ic.initContainer();
				Singleton<ItemManager>.Instance.InitItem(ic, 900013, ItemType.BaseGoods);
				ic.setGoods(900013, 0, true);

				// Both rows are looked up on every pass. The click handler captures qifuConsumeVo
				// to check the type-1 price.
				SysPriceVo qifuConsumeVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4605);
				SysPriceVo qifuContribute = BaseDataMgr.instance.GetDataById<SysPriceVo>(4606);
				prayButton.label.text = qifuConsumeVo.diam[i - 1].ToString();
				FindInChild<UILabel>("title/tip").text = "月卡特权：加成20%(" + (Singleton<CActivityMode>.Instance.doIHaveMonthlyCard ? "生效中)" : "未生效)");
				contribute.text = labContriText(qifuContribute.diam[i - 1]);

				if (i == 1)
				{
					contribute.text = labContriText(qifuContribute.diam[i - 1]);
					value.spriteName = "icon_yb_1";
				}
				else if (i == 2)
				{
					value.spriteName = "icon_bz_1";
				}
				else
				{
					value.spriteName = "icon_ls_1";
				}
				prayButtons.Add(prayButton);
				qifuTips.Add(tip);

				prayButton.onClick = (GameObject btnObj) =>
				{
					// The type comes from the panel's name, so a button under "info/2" sets
					// prayType to 2.
					prayType = byte.Parse(btnObj.transform.parent.gameObject.name);
					btnPray = btnObj.GetComponent<Button>();
					if (prayType == 1)
					{
						uint val = qifuConsumeVo.diam[prayType - 1];
						// For type 1, if gold is below the price but valuableGold covers it, the
						// player confirms first. Otherwise ConfirmPray runs directly.
						if (MeVo.instance.gold < val && MeVo.instance.valuableGold >= val)
						{
							string word = LanguageManager.GetWord("CostGold");
							ConfirmMgr.Instance.ShowCommonAlert2(word, "COSTVALUABLEGOLD", ()=> ConfirmPray(), string.Empty, null, string.Empty);
						}
						else
						{
							ConfirmPray();
						}
					}
					else if (prayType == 2)
					{
						// Type 2 always asks first and shows the button's price text in the
						// message.
						ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("GuildQifuView_100"), btnPray.label.text), "SHENSHOU_QIFU", ConfirmPray, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
					}
					else
					{
						ConfirmPray();
					}
				};
			}

			FindInChild<Button>("mask").onClick = (GameObject go) => { CloseView(); };
		}

		private void ConfirmPray()
		{
			Singleton<GuildMode>.Instance.Pray(prayType);
			// The clicked button is passed to WaitingView.DelayOpenView together with the pray
			// request.
			Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnPray });
		}

		protected override void HandleAfterOpenView()
		{
			UpdateInfo();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateQifuInfoHandle;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateQifuInfoHandle;
		}

		private void UpdateQifuInfoHandle(object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_QIFU == type)
			{
				UpdateInfo();
			}
		}

		private void UpdateInfo()
		{
			for (int i = 0; i < prayButtons.Count; ++i)
			{
				NGUITools.SetButtonEnabled(prayButtons[i], Singleton<GuildMode>.Instance.CanPrayByType(i + 1));

				PCustomDataType.PPrayInfo info = Singleton<GuildMode>.Instance.GetPrayInfoByType(i + 1);
				// Missing pray info shows "0/0". With 3 maximum prayers and 1 used, the tip reads
				// "2/3".
				int left = 0;
				int maxTime = 0;
				if (info != null)
				{
					maxTime = info.maxPrayTimes;
					left = maxTime - info.prayTimes;
				}
				qifuTips[i].text = string.Format(LanguageManager.GetWord("GuildQifuView_200") + "[d2ceb3]{0}/{1}[-]", left, maxTime);
			}
		}
	}
}
