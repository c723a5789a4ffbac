/*
 * Sends the three lord treasure requests and handles their replies. Each handler writes its result
 * into LordTreasureMode and then raises the mode's update events so views can redraw. NetListener
 * binds each reply command to its handler. The open-roulette reply is queued in GambleList for
 * later playback through GetNextReward.
 */
using System;
using System.IO;
using PCustomDataType;
using com.game;
using com.game.module.test;
using Proto;
using com.net.interfaces;
using UnityEngine;
using Com.Game.Module.LordTreasure;

namespace Com.Game.Module.LordTreasure
{
	public class LordTreasureControl : BaseControl<LordTreasureControl>
	{
		public LordTreasureControl()
		{

		}
		protected override void NetListener()
		{
			AppNet.main.addCMD(7517u, Fun_29_93);
			AppNet.main.addCMD(7518u, Fun_29_94);
			AppNet.main.addCMD(7519u, Fun_29_95);
		}

		public void SendActivityInfo()
		{
			MemoryStream stream = Module_29.write_29_93();
			AppNet.gameNet.send(stream);
		}

		private void Fun_29_93 (INetData receiveData)
		{
			GiftGambleInfoMsg_29_93 giftGamblInfoMsg = new GiftGambleInfoMsg_29_93();
			giftGamblInfoMsg.read(receiveData.GetMemoryStream());
			Singleton<LordTreasureMode>.Instance.infoList = giftGamblInfoMsg.list;
			// Sorts the same list object that is stored in the mode and passed to the event,
			// ordering entries by ascending id.
			Singleton<LordTreasureMode>.Instance.infoList.Sort(InfoListSort);
			if (giftGamblInfoMsg.list.Count>0)
			{
				for (int i = 0; i < giftGamblInfoMsg.list.Count; i++) {
					// timeExpire is only ever raised here, so it keeps the latest expire seen
					// across all replies.
					if (giftGamblInfoMsg.list [i].expire > Singleton<LordTreasureMode>.Instance.timeExpire) {
						Singleton<LordTreasureMode>.Instance.timeExpire = giftGamblInfoMsg.list [i].expire;
					}
				}
			}
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.INFO_LIST_UPDATE, giftGamblInfoMsg.list);
		}
		private int InfoListSort(PGamble p1,PGamble p2)
		{
			return (int)(p1.id-p2.id);
		}

		private void Fun_29_94 (INetData receiveData)
		{
			GiftDoGambleMsg_29_94 gambleOpen = new GiftDoGambleMsg_29_94();
			gambleOpen.read(receiveData.GetMemoryStream());
			// A nonzero code shows the error and stops, so failed openings are neither queued nor
			// announced.
			if (gambleOpen.code != 0) {
				com.game.Public.Message.ErrorCodeManager.ShowError (gambleOpen.code);
				return;
			}
			Singleton<LordTreasureMode> .Instance.GambleList.Add (gambleOpen);
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.TREASURE_OPEN,gambleOpen);
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam (LordTreasureMode.UPDATE_TREASURE_GET,null);
		}
		public void SendOpenRoulette(uint actID)
		{
			MemoryStream stream = Module_29.write_29_94(actID);
			AppNet.gameNet.send(stream);
		}
		public void GetStorageList(uint id)
		{
			MemoryStream stream = Module_29.write_29_95(id);
			AppNet.gameNet.send(stream);
		}
		private void Fun_29_95 (INetData receiveData)
		{
			GiftGambleRewardStorageMsg_29_95 waterList = new GiftGambleRewardStorageMsg_29_95();
			waterList.read(receiveData.GetMemoryStream());
			// Replaces the whole storage list rather than merging into it.
			Singleton<LordTreasureMode>.Instance.StorageList = waterList.list;
			Singleton<LordTreasureMode>.Instance.DataUpdateWithParam(LordTreasureMode.STORAGE_LIST_UPDATE,waterList.list);
		}
	}
}
