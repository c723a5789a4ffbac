/*
 * Connects the VIP server messages to the VIP model. NetListener registers two reply handlers by
 * command number. getVipInfo and getReward write request streams and send them, and the replies
 * arrive in Fun_32_1 and Fun_32_2. The info reply overwrites level and exp in VIPModel and MeVo,
 * then refreshes the mall and the function-open checks. The reward reply records the level as
 * claimed or shows the error code. OpenVipConfirm offers a jump to VIPView.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.game.module.map;
using Assets.Scripts.com.game.module.main;
using Proto;
using com.game.utils;
using com.game.module.Chat;
using com.game.module.Mall;
using com.game.Public.Confirm;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.VIP
{
	public class VIPControl : BaseControl<VIPControl>
	{
		public VIPControl()
		{

		}

		override protected void NetListener ()
		{
			AppNet.main.addCMD (8193u, Fun_32_1);
			AppNet.main.addCMD (8194u, Fun_32_2);
		}

		public void getVipInfo()
		{
			MemoryStream stream = Module_32.write_32_1 ();
			AppNet.gameNet.send (stream);
		}
		public void getReward(byte vipLevel)
		{
			MemoryStream stream = Module_32.write_32_2 (vipLevel);
			AppNet.gameNet.send (stream);
		}

		private void Fun_32_1(INetData data)
		{
			VipInfoMsg_32_1 msg = new VipInfoMsg_32_1 ();
			msg.read (data.GetMemoryStream ());

			//记录vip礼包领取状态
			Singleton<VIPModel>.Instance.UpdateVipReward (msg.lvl);
			// The gain message needs a nonzero stored exp. The first reply, which arrives while
			// exp is still 0, shows nothing. With 100 stored and 150 in the reply, it shows 50.
			if (Singleton<VIPModel>.Instance.exp > 0 && msg.exp > Singleton<VIPModel>.Instance.exp)
            {
				if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
				{
					// In TW_CHECK mode an exp gain shows no message; level, exp, mall and
					// function checks are still updated by this reply.
				}
				else
					MessageManager.Show(LanguageManager.GetWord("VIPControl_100") + (msg.exp - Singleton<VIPModel>.Instance.exp).ToString(), MessageManager.ShowType.FAST);
			}

			// This compares against the old level, so it must run before vipLevel is overwritten
			// below; after the assignment it could never see a change.
			if (Singleton<VIPModel>.Instance.vipLevel != msg.vip)
				Singleton<MallMode>.Instance.ApplyLimitInfo (2, true);

			Singleton<VIPModel>.Instance.vipLevel = msg.vip;
			Singleton<VIPModel>.Instance.exp = msg.exp;

			//最新等级刷一遍
			MeVo.instance.vip = msg.vip;
            // This must follow the MeVo assignment, because UpdateVipInfo passes MeVo.instance.vip
            // to the player's map object.
            Singleton<VIPModel>.Instance.UpdateVipInfo ();

			//刷新商城界面
			Singleton<MallMode>.Instance.VipUp();

			FunOpenMgr.Instance.CheckNeedOpen();
		}

		void Fun_32_2(INetData data)
		{
			VipGetRewardMsg_32_2 msg = new VipGetRewardMsg_32_2 ();
			msg.read (data.GetMemoryStream ());
			// Code 0 is success. The claimed level is then added to the reward list and its buy
			// badge marked as seen, though the model only records that while the level is buyable.
			if (msg.code == 0)
			{
				Singleton<VIPModel>.Instance.AddVipReward (msg.vip);
				Singleton<VIPModel>.Instance.AddBuyVipHHHDClickRecord(msg.vip);
			}
			else global::com.game.Public.Message.ErrorCodeManager.ShowError (msg.code);
		}


		public void OpenVipConfirm(int needVip)
		{
			ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("VIPControl_200") + needVip + LanguageManager.GetWord("VIPControl_300"), "BUY_VIGOUR",
			                                                          vipConfirmCallBack, LanguageManager.GetWord("VIPControl_400"), null, LanguageManager.GetWord("ConfirmView.Cancel"), 0);
		}

		void vipConfirmCallBack()
		{
			// Every open view is closed before VIPView opens.
			ViewManager.CloseAllView (false, null);
			Singleton<VIPView>.Instance.OpenView ();
		}
	}
}
