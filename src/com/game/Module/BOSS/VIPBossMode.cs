/*
 * Holds the VIP boss key/value list from the server and derives the tip flag, the per-boss
 * remaining counts, the level-based drop and the visible boss list from it.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.VIP;
using PCustomDataType;
using com.game.vo;

namespace Com.Game.Module.BOSS
{
    public class VIPBossMode : BaseMode<VIPBossMode>
    {
        public const int BOSSINFO_UPDATE = 1;
        
        private List<PKeyValue> list;

        /// <summary>
        /// Returns the value of the first entry whose key is id and whose value is non-zero, or 0
        /// if there is none; entries with a value of 0 are skipped.
        /// </summary>
        public int GetRemainTime(uint id)
        {
            foreach (PKeyValue value in list)
            {
                if (value.val != 0 && value.key == id)
                {
                    return (int)value.val;
                }
            }
            return 0;
        }

        /// <summary>
        /// 判断这个地下城的所有首领是否进不去了
        /// </summary>
        private bool IsOverByLevel(int level, List<SysBossFight> list)
        {
            // This filters the parameter list of bosses, while GetRemainTime reads the server list
            // held in the field.
            list = list.FindAll(o => o.enter == level);
            foreach (SysBossFight vo in list)
            {
                if (GetRemainTime(vo.unikey) > 0)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// data holds level/value pairs in ascending order, and the scan runs from the last pair
        /// back. Example: {1,100,30,200,60,300} at level 45 returns 200. Below every threshold it
        /// falls back to data[1].
        /// </summary>
        public uint GetDrop(uint[] data)
        {
            int lv = MeVo.instance.Level;
            for (int i = data.Length - 1; i >= 0; i -= 2)
            {
                if (lv >= data[i - 1])
                {
                    return data[i];
                }
            }
            return data[1];
        }

        /// <summary>
        /// Walks the group-8 bosses from the end and inserts at the front, which keeps table order.
        /// The last three are always kept, and so is any boss whose enter value is at least the VIP
        /// level. Other bosses are dropped when no boss of their enter value has remaining times;
        /// that answer is cached until the enter value changes.
        /// </summary>
        public List<SysBossFight> GetVipBossList()
        {
            List<SysBossFight> list = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(o => o.group == 8);
            List<SysBossFight> voList = new List<SysBossFight>();
            uint vipLv = Singleton<VIPModel>.Instance.vipLevel;
            int count = list.Count;
            int lvCache = -1;
            bool finished = false;
            for (int i = count - 1; i >= 0; i--)
            {
                SysBossFight b = list[i];
                if (i >= count - 3)
                {
                    voList.Insert(0, b);
                    continue;
                }
                if (vipLv <= b.enter)
                {
                    voList.Insert(0, b);
                    continue;
                }
                if (lvCache != b.enter)
                {
                    lvCache = (int)b.enter;
                    finished = IsOverByLevel(lvCache, list);
                }
                if (!finished)
                {
                    voList.Insert(0, b);
                }
            }

            return voList;
        }

        /// <summary>
        /// ShowTips becomes true when any entry has a non-zero value. BOSSINFO_UPDATE then lets
        /// DungeonBossView refresh the VIP tab's dot.
        /// </summary>
        public void UpdateBossInfo(List<PKeyValue> list)
        {
            this.list = list;
            bool flag = false;
            foreach (PKeyValue value in list)
            {
                if (value.val != 0)
                {
                    flag = true;
                    break;
                }
            }
            ShowTips = flag;
            DataUpdate(BOSSINFO_UPDATE);
        }
    }
}
