/*
 * Holds the client state of the mining war and mirrors server replies into it. Each Update method
 * copies fields from a decoded message into info, the miner and pillage lists or the result
 * fields, then passes one of the UPDATE_ constants to DataUpdate. Miners are also shown on the map
 * as monster displays placed on positions from a pool loaded from client config. The local player
 * stands on the pool's first position, while each other miner takes the second one and removes it,
 * recorded in usePosDic so deletion can return it. A pillage and a seize-back share targetId and
 * the result fields, with isPillage telling which flow is active.
 */
using System.Collections.Generic;
using Com.Game.Module.Arena;
using com.game;
using com.game.module.test;
using com.game.vo;
using Proto;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.manager;
using com.game.data;

public class MiningWarMode : BaseMode<MiningWarMode>
{
	/// <summary>
	/// Event codes passed to DataUpdate; one update can raise more than one, e.g. UpdateDisTimes
	/// raises UPDATE_LVL and then UPDATE_UP_LVL.
	/// </summary>
	public const int UPDATE_INFO = 1;
	public const int UPDATE_LVL = 2;
	public const int UPDATE_DIG = 3;
	public const int UPDATE_MINER_LIST = 4;
	public const int UPDATE_REWARD = 5;
	public const int UPDATE_PILLAGE_LOG = 6;
	public const int UPDATE_PILLAGE_RESULT = 7;
	public const int UPDATE_UP_LVL = 8;
	public const int UPDATE_STATE = 9;
	public const int UPDATE_BUY = 10;

	public bool IsMaxQuality;	//是否进入了最大次数拿稀有宝石
	/// <summary>
	/// Starts at minerLevel 1 until the first 160_1 reply replaces the whole object.
	/// </summary>
	public MiningWarInfoMsg_160_1 info = new MiningWarInfoMsg_160_1(){minerLevel = 1};
	public List<PCustomDataType.PMiningWarMiner> minerList = new List<PCustomDataType.PMiningWarMiner>();
	public List<PCustomDataType.PMiningPillageLog> pillageList = new List<PCustomDataType.PMiningPillageLog>();
	private PlayerVo _vsPlayerAttr = new PlayerVo();
	public PlayerVo vsPlayerAttr{get{return _vsPlayerAttr;}}
	public ulong targetId;		//掠夺目标ID
	/// <summary>
	/// Set only by the seize-back entry reply; a pillage leaves the previous value.
	/// </summary>
	public ulong replayId;
	/// <summary>
	/// True after a pillage entry reply, false after a seize-back entry reply.
	/// </summary>
	public bool isPillage;
	public MiningWarRewardMsg_160_9 rewardInfo = new MiningWarRewardMsg_160_9();
	public MiningWarPillageResultMsg_160_6 pillageResult = new MiningWarPillageResultMsg_160_6();
	public MiningWarSeizeBackResultMsg_160_8 sizeBack = new MiningWarSeizeBackResultMsg_160_8();
	/// <summary>
	/// Set by dig and state replies, reset to 0 by a reward reply with opType 1.
	/// </summary>
	public uint finishTime;
	private List<PCustomDataType.PKvt> posList = new List<PCustomDataType.PKvt>();
	/// <summary>
	/// Only other players' miners are keyed here; the local player's position is never taken out of
	/// the pool.
	/// </summary>
	private Dictionary<ulong, PCustomDataType.PKvt> usePosDic = new Dictionary<ulong, PCustomDataType.PKvt>();	//role坐标记录

	private uint index;

	public void UpdateInfo(MiningWarInfoMsg_160_1 msg)
	{
		info = msg;
		DataUpdate(UPDATE_INFO);
	}

	/// <summary>
	/// Copies only the dig and buy counters, leaving the rest of info unchanged.
	/// </summary>
	public void UpdateBuyTimes(MiningWarBuyTimesMsg_160_16 msg)
	{
		info.digMaxTimes = msg.digMaxTimes;
		info.digRemainTimes = msg.digRemainTimes;
		info.buyTimes = msg.buyTimes;
		DataUpdate(UPDATE_BUY);
	}

	public void UpdateDisTimes(MiningWarUpMinerMsg_160_2 msg)
	{
		info.minerLevel = msg.minerLevel;
		info.minerWish = msg.minerWish;
		DataUpdate(UPDATE_LVL);
		if(msg.isSucc == 1)
		{
			DataUpdate(UPDATE_UP_LVL);
		}
	}

	public void UpdateDig(MiningWarDigMsg_160_3 msg)
	{
		info.digRemainTimes = msg.digRemainTimes;
		finishTime = msg.finishTime;
		// SetJiantou(false) is called on every NPC display before UPDATE_DIG is raised.
		for(int i = 0; i < AppMap.Instance.NpcDisplayList.Count;i++)
		{
			AppMap.Instance.NpcDisplayList[i].SetJiantou(false);
		}
		DataUpdate(UPDATE_DIG);
	}
	public void UpdateMiningWarCount(MiningWarAssistInfoMsg_160_17 msg)
	{
		// Stored in the msg field declared below; no event is raised.
		this.msg = msg;
	}

	public void UpdateState(MiningWarStateMsg_160_15 msg)
	{
		finishTime = msg.finishTime;
		DataUpdate(UPDATE_STATE);
	}

	public MiningWarAssistInfoMsg_160_17 msg = new MiningWarAssistInfoMsg_160_17();
	public void UpdateMinerList(MiningWarMinerListMsg_160_4 msg)
	{
		// The reply's list replaces minerList, and each entry is spawned through AddMonster, which
		// draws from the position pool.
		minerList = msg.list;
		for(int i = 0; i < minerList.Count; i++)
		{
			AddMonster(minerList[i]);	
		}
		DataUpdate(UPDATE_MINER_LIST);
	}

	public void UpdatePillageInfo(MiningWarPillageMsg_160_5 msg)
	{
		// vsInfo must hold at least one entry; only the first is handed to ArenaMode as the
		// opponent.
		Singleton<ArenaMode>.Instance.UdpateMiningVserAttr(msg.vsInfo[0]);
		targetId = msg.targetId;
		isPillage = true;
	}

	public void UpdatePillageResult(MiningWarPillageResultMsg_160_6 msg)
	{
		info.pillageRemainTimes = msg.pillageRemainTimes;
		// Keeping pillageResult and nulling sizeBack, and the reverse in UpdateSeizeBackResult,
		// lets a listener of UPDATE_PILLAGE_RESULT tell the two flows apart by which field is
		// null.
		pillageResult = msg;
		UpdateReward(msg);
		sizeBack = null;
		DataUpdate(UPDATE_PILLAGE_RESULT);
	}

	public List<PCustomDataType.PKeyValue> rewards = new List<PCustomDataType.PKeyValue>();
	/// <summary>
	/// Expands each key/count pair into that many entries of count 1, e.g. {5,3},{7,1} becomes
	/// 5,5,5,7; a count of 0 adds nothing.
	/// </summary>
	private void UpdateReward(MiningWarPillageResultMsg_160_6 msg)
	{
		rewards.Clear();
		for(int i = 0 ; i < msg.rewards.Count; i++)
		{
			for(int j = 0; j < msg.rewards[i].val;j++)
			{
				PCustomDataType.PKeyValue reward = new PCustomDataType.PKeyValue();
				reward.key = msg.rewards[i].key;
				reward.val = 1;
				rewards.Add(reward);
			}
		}
	}

	public void UpateSeizeBack(MiningWarSeizeBackMsg_160_7 msg)
	{
		Singleton<ArenaMode>.Instance.UdpateMiningVserAttr(msg.vsInfo[0]);
		targetId = msg.targetId;
		replayId = msg.replayId;
		isPillage = false;
	}

	public void UpdateSeizeBackResult(MiningWarSeizeBackResultMsg_160_8 msg)
	{
		sizeBack = msg;
		pillageResult = null;
		rewards.Clear();
		DataUpdate(UPDATE_PILLAGE_RESULT);
	}

	public void UdpateRewardInfo(MiningWarRewardMsg_160_9 msg)
	{
		rewardInfo = msg;
		if(msg.opType == 1)
		{
			finishTime = 0;
		}
		DataUpdate(UPDATE_REWARD);
	}

	public void UpdatePillageLog(MiningWarPillagedLogMsg_160_10 msg)
	{
		pillageList = msg.list;
		DataUpdate(UPDATE_PILLAGE_LOG);
	}

	public void UpdateReplay(MiningWarReplayMsg_160_11 msg)
	{
	}

	public void UpdateAddMinerList(List<PCustomDataType.PMiningWarMiner> list)
	{
		for(int i = 0; i < list.Count; i++)
		{
			minerList.Add(list[i]);
			AddMonster(list[i]);
		}
		DataUpdate(UPDATE_MINER_LIST);
	}
	public void UpdateDelMinerList(List<ulong> del)
	{
		for(int i = 0; i < del.Count;i++)
		{
			// Ids not found in minerList are ignored; a found miner's position returns to the pool
			// only when its map display exists and it is not the local player.
			var role = minerList.Find(o => o.minerId == del[i]);
			if(role != null)
			{
				minerList.Remove(role);
				var view = AppMap.Instance.GetMonster(role.minerId.ToString());
				if(view != null)
				{
					view.Dispose();
					if(role.minerId != MeVo.instance.Id) EmptPosList.Add(usePosDic[role.minerId]);
					if(role.minerId != MeVo.instance.Id) usePosDic.Remove(role.minerId);
				}
			}
		}
		DataUpdate(UPDATE_MINER_LIST);
	}

	private void AddMonster(PCustomDataType.PMiningWarMiner miner)
	{
		// Spawning needs at least two pool entries, since index 0 is kept for the local player and
		// others take index 1; e.g. with 4 positions, three other miners can be placed, after
		// which nobody, the local player included, is spawned.
		if(EmptPosList.Count <= 1) return;
		PCustomDataType.PKvt pos;
		if(miner.minerId == MeVo.instance.Id)
		{
			pos = EmptPosList[0];
		}
		else
		{
			pos = EmptPosList[1];
			// Dictionary.Add throws if this minerId already holds a position.
			usePosDic.Add(miner.minerId, pos);
			EmptPosList.Remove(EmptPosList[1]);
		}
		var vo = new MonsterVo();
		// The display label joins employerName, "的" and the SysMiningWar name for minerLevel, so
		// that config entry must exist.
		vo.miner = miner.employerName + "的" + BaseDataMgr.instance.GetDataById<SysMiningWar>(miner.minerLevel).name;
		vo.minerLvl = miner.minerLevel;
		vo.monsterId = 90001;
		vo.Id = miner.minerId;
		vo.Name = "Miner_" + miner.minerId;
		// Config coordinates are scaled by 0.2, e.g. key 50 gives X 10.
		vo.X = pos.key * 0.2f;
		vo.Y = pos.val * 0.2f;
		vo.CurHp = vo.Hp = (uint)vo.SysMonsterVO.hp ;
		var monster = DisplayCreater.CreateMonster(vo);
		// Type 0 faces direction 2; any other type faces 4.
		monster.ChangeDirect(pos.type == 0 ? 2 : 4);
		monster.NoBeFind = true;
		// Passes true for other players' miners and false for the local player's.
		monster.InitMiningInfo(miner.minerId != MeVo.instance.Id);
	}

	private List<PCustomDataType.PKvt> EmptPosList
	{
		get
		{
			// Reloaded from config whenever the pool is empty, so after ClearPosInfo the next read
			// restores every position; each row supplies x, y and type at indexes 0 to 2.
			if(posList.Count == 0)
			{
				uint[][] pos = BaseDataMgr.instance.GetDataById<SysMiscClient>(1030).num;
				for(int i = 0; i < pos.Length;i++)
				{
					PCustomDataType.PKvt a = new PCustomDataType.PKvt();
					a.key = pos[i][0];
					a.val = pos[i][1];
					a.type = pos[i][2];
					posList.Add(a);
				}
			}
			return posList;
		}
	}
	public void ClearPosInfo()
	{
		// Clearing through EmptPosList empties the pool, and the following read reloads it, so all
		// positions become free again.
		usePosDic.Clear();
		EmptPosList.Clear();
	}
}
