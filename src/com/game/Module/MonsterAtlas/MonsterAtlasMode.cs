/*
 * Holds the player's monster-atlas state: the handbook list, total Power summed from each entry's
 * fightpoint, essence, and the goods ids of activated entries. Control handlers call the Update
 * methods. They patch the state, keep Power in step with each changed fightpoint, and raise
 * DataUpdate with the constants below. ShowMonsterAtlasTips flags that the bag holds atlas
 * consumables that are not yet activated.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace Com.Game.Module.MonsterAtlas
{

	public class MonsterAtlasMode : BaseMode<MonsterAtlasMode>
	{
		public const byte UPDATE_AllDATAINFO = 1;
		public const byte UPDATE_UPLVL = 2;
		public const byte UPDATE_REMOVE = 3;
		public const byte UPDATE_ACTION = 4;

		/// <summary>
		/// The same codes under the names the atlas views compare against; POWER has no sender yet.
		/// </summary>
		public enum DataUpateCode
		{
			ATLASLIST = UPDATE_AllDATAINFO,
			UPDATEATLASLIST = UPDATE_UPLVL,
			ACTIONATLAS = UPDATE_ACTION,
			POWER = 5,
		}

		public ulong Power;
		public uint essence;
		public uint generateEssence;

		public List<PHandbook> Atlaslist = new List<PHandbook>();
		public List<uint> AtlasGoodsIdlist = new List<uint>();

		public List<PHandbook> updateAtlaslist = new List<PHandbook>();
		public PHandbook ActionAtlas;

		public List<uint> selectId = new List<uint>();

		public void UpdateMonsterAtlasData(IllustratedHandbookInfoMsg_159_1 msg)
		{
			// A full refresh: Power is rebuilt from scratch, Atlaslist takes the message's list,
			// and the goods-id list is rebuilt from each entry's SysBossManual item. No DataUpdate
			// is raised here.
			Power=0;
			essence = msg.essence;
			Atlaslist = msg.list;
			AtlasGoodsIdlist.Clear();
			foreach (PHandbook tempData in Atlaslist)
			{
				Power += tempData.fightpoint;
				var dt = BaseDataMgr.instance.GetDataById<SysBossManual>(tempData.id);				
				AtlasGoodsIdlist.Add(dt.item);
			}
			UpdateTips();
		}

		public void UpdateMonsterAtlas(IllustratedHandbookUpgradeMsg_159_2 msg)
		{
			essence = msg.essence;
			updateAtlaslist = msg.list;
			for (int i = 0; i < msg.list.Count; i++)
			{
				PHandbook selector = Atlaslist.Find(o => o.id == msg.list[i].id);
				if (selector != null)
				{
					// Power changes by the difference between the fightpoints. For example, an
					// entry going from 100 to 150 adds 50. Entries not already in Atlaslist are
					// skipped.
					Power += msg.list[i].fightpoint - selector.fightpoint;
					Atlaslist[Atlaslist.IndexOf(selector)] = msg.list[i];
				}
			}
            MessageManager.Show("升级成功", MessageManager.ShowType.NORMAL);

			DataUpdate(UPDATE_UPLVL);
		}

		public void UpdateReMoveMonsterAtlas(IllustratedHandbookDecomposeMsg_159_3 msg)
		{
            // The gain is computed from the old essence before the next lines overwrite it. The
            // selection and the pending generateEssence are then cleared.
            MessageManager.Show(string.Format("获得{0}图鉴精华", msg.essence-essence), MessageManager.ShowType.NORMAL);
			selectId.Clear();
			generateEssence = 0;
			essence = msg.essence;
			DataUpdate(UPDATE_REMOVE);
		}

		public void UpdateActionMonsterAtlas(IllustratedHandbookActivationMsg_159_4 msg)
		{
			ActionAtlas=msg.handbook;
			var tempData =Atlaslist.Find(o=>o.id==msg.handbook.id);
			if(tempData!=null)
			{
				Power+=msg.handbook.fightpoint-tempData.fightpoint;
				Atlaslist[Atlaslist.IndexOf(tempData)]=msg.handbook;
			}
			else
			{
				// A handbook with id 0 is neither added nor counted.
				if (msg.handbook.id > 0)
				{
					Power += msg.handbook.fightpoint;
					Atlaslist.Add(msg.handbook);
					var dt = BaseDataMgr.instance.GetDataById<SysBossManual>(msg.handbook.id);
					AtlasGoodsIdlist.Add(dt.item);
				}
			}			
			MessageManager.Show("激活成功", MessageManager.ShowType.NORMAL);
			// The flag is reset so that UpdateTips rescans the bag against the list that now
			// includes the new entry.
			ShowMonsterAtlasTips = false;
			UpdateTips();
			DataUpdate(UPDATE_ACTION);
		}

		/// <summary>
		/// Maps a quality color code to a frame sprite. For example, 40 gives "k_zi". Any unlisted
		/// code gives an empty string.
		/// </summary>
		public string GetFrameByColor(uint color)
		{
			string tempIconName = string.Empty;
			switch (color)
			{
				case 20:
					tempIconName = "k_lv";
					break;
				case 30:
					tempIconName = "k_lan";
					break;
				case 40:
					tempIconName = "k_zi";
					break;
				case 50:
					tempIconName = "k_cheng";
					break;
				case 60:
					tempIconName = "k_hong";
					break;
				default:
					break;
			}
			return tempIconName;
		}

		bool _ShowMonsterAtlasTips;
		public bool ShowMonsterAtlasTips
		{
			get
			{
				// The tip shows only while the stored flag is set and feature 510 passes its
				// open-level check.
				return _ShowMonsterAtlasTips && OpenLevelLimitManager.CheckOpenState(510, false);
			}
			set
			{
				_ShowMonsterAtlasTips = value;
			}
		} 

		public void UpdateTips()
		{
			// Rescans only while the tip is off. It turns the tip on if any consumable of subtype
			// 19 has a goodsId missing from AtlasGoodsIdlist. This method never turns it off.
			if (!ShowMonsterAtlasTips)
			{
				var Relist = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Consumable, 19);
				for (int i = 0; i < Relist.Count; i++)
				{
					if (!AtlasGoodsIdlist.Contains(Relist[i].goodsId))
					{
						ShowMonsterAtlasTips = true;
						break;
					}
				}
			}
		}

		public bool UpdateToggleTips(uint type)
		{
			// True only if some such unactivated item belongs to a SysBossManual row of the given
			// type.
			if (ShowMonsterAtlasTips)
			{
				var toggleBossManual = BaseDataMgr.instance.GetDataListByType<SysBossManual>().FindAll(o => o.type == type);
				List<PGoods> list = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Consumable, 19);
				for (int i = 0; i < list.Count; i++)
				{
					if (toggleBossManual.Exists(v => v.item == list[i].goodsId) && !AtlasGoodsIdlist.Contains(list[i].goodsId))
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
