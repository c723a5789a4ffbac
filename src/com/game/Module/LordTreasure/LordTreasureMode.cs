/*
 * Holds lord treasure state filled by LordTreasureControl: the activity list, the latest expire
 * time, the pool of storage ids and a queue of roulette results. Views read this state through
 * IsOpen, the random storage pick, the reward queue and the trimmed log of the current activity.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using Proto;
using com.game.vo;
using com.game.utils;
using com.game.module.core;
using com.game;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.SystemData;

namespace Com.Game.Module.LordTreasure
{
	public class LordTreasureMode : BaseMode<LordTreasureMode>
	{
		public int timeExpire = 0;//紀錄最大的expire

		private int index;
		public const int INFO_LIST_UPDATE = 1;	//列表更新
		public const int TREASURE_OPEN = 2;	//進行轉盤
		public const byte UPDATE_TREASURE_GET = 3;	//更新轉盤
		public const int STORAGE_LIST_UPDATE = 4;

		public const int Iiamond = 1;
		public const int BindIiamond = 2;
		
		public bool IsOpen{
			get{
				// Open only when the level check for 331 passes, the activity list has entries,
				// and timeExpire is not earlier than server time.
				return OpenLevelLimitManager.CheckOpenState(331,false)
					&& infoList!=null&&infoList.Count>0
					&&!(timeExpire < ServerTime.Instance.Timestamp);
			}
		}
		
		public int ActivityNum{
			get{
				if (infoList!=null) {
					return infoList.Count;
				}
				return 0;
			}
		}
		
		public PGamble currGambleVO;
		
		public List<PGamble> infoList = new List<PGamble>();
		
		public List<uint> StorageList = new List<uint>();
		
		public Proto.GiftDoGambleMsg_29_94 currGamble;
		
		public List<Proto.GiftDoGambleMsg_29_94> GambleList = new List<Proto.GiftDoGambleMsg_29_94>();
		

		public uint RandomStorageDataId()
		{
			if (StorageList.Count>0)
			{
				// Random.Range with ints excludes the upper bound, so the index can land on every
				// element. An empty pool returns 0.
				index = UnityEngine.Random.Range(0,StorageList.Count);
				return StorageList[index];
			}
			return 0;
		}

		public uint DefaultID()
		{
			// Assumes infoList has at least one entry.
			return infoList[0].id;
		}

		public Proto.GiftDoGambleMsg_29_94 GetNextReward()
		{
			if (GambleList.Count>0)
			{
				// Takes results oldest first and keeps the one taken in currGamble.
				currGamble = GambleList[0];
				GambleList.RemoveAt(0);
				return currGamble;
			}
			return null;
		}
		public const int LOG_NUM_MAX = 3;

		public List<PGambleLog> Curlog ()
		{
			for (int i = 0; i < infoList.Count; i++) {
				// currGambleVO must be set before this is called. The matching entry's log is
				// trimmed in place, so a log of 5 entries becomes its first 3. Returns null when
				// no entry matches.
				if(infoList[i].id == currGambleVO.id)
				{
					if(infoList[i].log.Count>LOG_NUM_MAX)
					{
						infoList[i].log.RemoveRange(LOG_NUM_MAX, infoList[i].log.Count-LOG_NUM_MAX);
					}
					return infoList[i].log;
				}
			}
			return null;
		}
		
	}
	
	public class GambleLogVO
	{
		public string playerName;
		
		public uint goodsID;
		
		public uint num;
	}
}
