/*
 * Builds a payment request from the player's state and hands it to the SDK. The SDK's result comes
 * back to PayComplete, which does two things on success. For YingYongBao builds it appends the
 * order to two local '#'-joined lists and resends them. For the listed English SDK types it
 * forwards receipt fields to the server. The two lists are parallel, so index i in each describes
 * the same purchase, and ClearTencentOrder removes one such pair. GetOrderList queries outstanding
 * purchases and routes them through PayComplete.
 */
using static com.game.AppNet;
using Assets.Plugins.SDKManager;
using com.game.Public.Message;
using com.game.vo;
using LitJson;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.Public.LocalVar;
using com.game.module.SystemData;
using com.game.Main;
using com.game.module.login;
using com.game;
using com.game.start;
using com.game.consts;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.Mall
{
	public class PayUtils
	{
		//书写规则，后台也要修改10000-19999作为游戏礼包。paymode=1
		public const int PAY_INVESTEMENT = 1;//投资计划
		public const int PAY_DAILY_GIFT = 2; //日礼包
		public const int PAY_MONTH_CARD = 3; //月卡
		/// <summary>
		/// Debug builds and platforms other than Android and iPhone stop with a localized error and
		/// send nothing. IsTouzi is only read for IdPlayTw builds.
		/// </summary>
		public static void GoToPay(int payMode, int money, string productNum, string productName, bool IsTouzi = false)
		{
			if (AppStart.IsDebug())
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_1900"));
				return;
			}

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				SDKPayData mSDKPayData = new SDKPayData();					

				mSDKPayData.amount = money;	
				// Format "N" gives 32 hex digits without hyphens, and every call gets a fresh id.
				mSDKPayData.orderId = System.Guid.NewGuid().ToString("N"); 
				mSDKPayData.serverId = MeVo.instance.serverId.ToString();	//当前游戏的服务器ID
				mSDKPayData.serverName = LoginMode.instance.serverName; // 服务器名称 充值时候传送
				// MallMode derives the product code from both the amount and payMode.
				mSDKPayData.productId = MallMode.instance.GetGoodsCode(money, payMode);
				mSDKPayData.zoneId = MeVo.instance.qqZoneId.ToString();
				mSDKPayData.roleId = MeVo.instance.Id.ToString();
				mSDKPayData.roleLevel = MeVo.instance.Level.ToString();
				mSDKPayData.roleName = MeVo.instance.Name;
				mSDKPayData.productNum = productNum;
				mSDKPayData.productName = productName;
				mSDKPayData.extInfo = LoginMode.instance.PayExtentInfo;
				mSDKPayData.extInfo2 = MeVo.instance.accountName;
				// For IdPlayTw builds, extInfo3 flags level 30 or more: level 29 gives "0" and
				// level 30 gives "1". extInfo2 is replaced by "True" or "False" instead of the
				// account name.
				if (GameConst.IsIdPlayTw())
				{
					mSDKPayData.extInfo3 = MeVo.instance.Level >= 30 ? "1" : "0";
					mSDKPayData.extInfo2 = IsTouzi.ToString();
				}

				mSDKPayData.payMode = payMode; 
				mSDKPayData.sandboxMode = GameConfig.SandboxPayMode;
				
				#region 渠道专用
				mSDKPayData.channel = PayView.instance.PayChannel;
				mSDKPayData.itemType = payMode;

				// This must stay after the extInfo assignment above, because it overwrites
				// PayExtentInfo with the currency text.
				if(GameConst.IsEngMob())
				{
					mSDKPayData.extInfo = "USD";
				}
				
				#endregion
				// The callback is set before SDKPay so the result reaches PayComplete.
				MySDKManager.payCallback = PayComplete;

				MySDKManager.SDKPay(mSDKPayData);
			}
			else
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_2200"));
				return;
			}
		}
		
		/// <summary>
		/// Only retCode "0" counts as success. Any other code is ignored without feedback, so
		/// nothing is recorded or sent.
		/// </summary>
		public static void PayComplete(JsonData data)
		{
			string retCode = data["retCode"].ToString();
			string saveNum = data["saveNum"].ToString();
			if (retCode == "0")
			{
				if (GameConst.IsYingYongBao() == true)
				{
					// The id is "pay-", the role id, "-", then the server time as yyyyMMddHHmmss.
					string orderId = string.Format("pay-{0}-{1:yyyyMMddHHmmss}", MeVo.instance.Id, TimeUtil.GetTime(ServerTime.Instance.Timestamp));
					string s = LocalVarManager.GetString("Tencent_Pay_Order_List");
					// The '#' separator is added only when the list already holds entries, so "a"
					// plus "b" gives "a#b" with no leading '#'. The money list below is extended
					// the same way, which keeps both lists index-aligned.
					s = s + ((s == string.Empty) ? string.Empty : "#") + orderId;
					LocalVarManager.SetString("Tencent_Pay_Order_List", s);

					s = LocalVarManager.GetString("Tencent_Pay_Money_List");
					s = s + ((s == string.Empty) ? string.Empty : "#") + saveNum;
					LocalVarManager.SetString("Tencent_Pay_Money_List", s);
					// This resends every stored order, including earlier ones not yet cleared, not
					// only the new one.
					CheckTencentConfirmOrder();
				}
			
				if (MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH
				    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2
				    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3
				    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4
				    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5
                    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD)
				{
					// Receipt fields go to message 45_31 in the fixed order extdata, productid,
					// token, and only for that one channel value.
					string channel = data["channel"].ToString();
					if (channel == "google")
					{
						List<string> list = new List<string>();
						list.Add(data["extdata"].ToString());
						list.Add(data["productid"].ToString());
						list.Add(data["token"].ToString());
						MemoryStream ms = Module_45.write_45_31(list);
						gameNet.send(ms);
					}
				}
			}

		}
		
		/// <summary>
		/// 检查腾讯平台完成订单处理
		/// </summary>
		public static void CheckTencentConfirmOrder()
		{
			// Entries are sent again on every call and stay stored until ClearTencentOrder removes
			// them. RemoveEmptyEntries makes an empty stored string produce no iterations.
			char[] ch = new char[1] { '#' };
			if (GameConst.IsYingYongBao() == false)
				return;
			string orderList = LocalVarManager.GetString("Tencent_Pay_Order_List");
			string moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List");
			string[] list1 = orderList.Split(ch, StringSplitOptions.RemoveEmptyEntries);
			string[] list2 = moneyList.Split(ch, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < list1.Length; i++)
			{
				Debug.LogWarning("CheckTencentConfirmOrder:" + list1[i] + "," + list2[i]);
				// The amount is parsed as uint, so each stored money entry must be non-negative
				// integer text.
				MemoryStream ms = Module_45.write_45_30(list1[i], uint.Parse(list2[i]));
				gameNet.send(ms);
			}

		}
		/// <summary>
		/// 清除订单
		/// </summary>
		/// <param name="orderId">Order identifier.</param>
		public static void ClearTencentOrder(string orderId)
		{
			char[] ch = new char[1] { '#' };
			string orderList = LocalVarManager.GetString("Tencent_Pay_Order_List");
			string moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List");
			string[] id = orderList.Split(ch, StringSplitOptions.RemoveEmptyEntries);
			string[] money = moneyList.Split(ch, StringSplitOptions.RemoveEmptyEntries);

			List<string> list1 = new List<string>(id);
			List<string> list2 = new List<string>(money);

			// Only the first matching id is removed, together with the money entry at the same
			// index. If nothing matches, both lists are rewritten unchanged.
			for (int i = 0; i < list1.Count; i++)
			{
				if (list1[i] == orderId)
				{
					list1.RemoveAt(i);
					list2.RemoveAt(i);
					break;
				}
			}
			id = list1.ToArray();
			money = list2.ToArray();
			// Join restores the '#' format. An emptied list is stored as an empty string, which is
			// what PayComplete checks before adding a separator.
			string orderList2 = string.Join("#", id);
			string moneyList2 = string.Join("#", money);
			LocalVarManager.SetString("Tencent_Pay_Order_List", orderList2);
			LocalVarManager.SetString("Tencent_Pay_Money_List", moneyList2);
		}
		
		/// <summary>
		/// 得到平台的未完成的订单
		/// </summary>
		public static void GetOrderList()
		{
			// The condition reads both SDKType.GetValue() and MySDKManager.SDKType.
			if (SDKType.GetValue()== "001003"
				|| SDKType.GetValue()== "001001"
			    || SDKType.GetValue()== GameConst.SDK_OFFICIAL_ENGLISH2
			    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3
			    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4
			    || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5)
			{
				// Assigning PayComplete first means queried purchases get the same success
				// handling as new payments.
				EngAndroidSDKManager.GetInstance().payCallback = PayComplete;
				EngAndroidSDKManager.GetInstance().QueryInventory();	
			}
		}
	}
}
