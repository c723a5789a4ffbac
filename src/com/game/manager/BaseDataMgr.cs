using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using Assets.Scripts.com.game.utils.Tile;

namespace com.game.manager
{
    /// <summary>
    /// Holds the config tables that SysDataRead.Read parses from the config blob, keyed by table
    /// name (the record class name), and serves the lookups. Init must run before any module is
    /// created, since modes and controls read tables in their constructors.
    /// </summary>
    public class BaseDataMgr
    {
        public static BaseDataMgr instance = new BaseDataMgr();

        // The blob under the game's Resources folder (Resources/config.bytes).
        public const string CONFIG_PATH = "config";
        // The packed map file parsed by MapRead (Resources/mapdata.bytes), read on first use.
        public const string MAP_DATA_PATH = "mapdata";

        public bool inited = false;

        private Dictionary<string, Dictionary<uint, object>> tables = new Dictionary<string, Dictionary<uint, object>>();
        private Dictionary<string, object> listCache = new Dictionary<string, object>();
        private Dictionary<uint, uint> compositeRelations;
        private Dictionary<string, object> mapData;

        /// <summary>
        /// Reads the config blob and keeps its tables. Called once by the start.
        /// </summary>
        public void Init()
        {
            TextAsset asset = Resources.Load<TextAsset>(CONFIG_PATH);
            Init(asset.bytes);
        }

        public void Init(byte[] bytes)
        {
            tables = SysDataRead.Read(bytes);
            listCache.Clear();
            compositeRelations = null;
            inited = true;
        }

        public Dictionary<uint, object> GetTable(string name)
        {
            Dictionary<uint, object> table;
            tables.TryGetValue(name, out table);
            return table;
        }

        public Dictionary<uint, object> GetDicByType<T>()
        {
            return GetTable(typeof(T).Name);
        }

        public T GetDataByTypeAndId<T>(string typeName, uint id) where T : class
        {
            Dictionary<uint, object> table = GetTable(typeName);
            object data;
            if (table == null || !table.TryGetValue(id, out data))
            {
                return null;
            }
            return data as T;
        }

        /// <summary>
        /// Row by unikey; null when the table has no such row.
        /// </summary>
        public T GetDataById<T>(uint id) where T : class
        {
            return GetDataByTypeAndId<T>(typeof(T).Name, id);
        }

        /// <summary>
        /// Two-key tables (pet star, vip droit, buff level, fight point title, ...) carry
        /// unikey = key1 * 100 + key2: title (5, 3) is row 503, buff 10051 level 1 is row 1005101.
        /// </summary>
        public T GetDataById<T>(uint key1, uint key2) where T : class
        {
            return GetDataById<T>(key1 * 100 + key2);
        }

        /// <summary>
        /// Every row of the table in file order, in a new list the caller may change.
        /// </summary>
        public List<T> GetDataListByType<T>() where T : class
        {
            return GetDataListByType<T>(true);
        }

        /// <summary>
        /// newList false returns the shared list kept for the table, which must not be changed.
        /// </summary>
        public List<T> GetDataListByType<T>(bool newList) where T : class
        {
            string name = typeof(T).Name;
            object cached;
            if (!listCache.TryGetValue(name, out cached))
            {
                List<T> list = new List<T>();
                Dictionary<uint, object> table = GetTable(name);
                if (table != null)
                {
                    foreach (object data in table.Values)
                    {
                        list.Add(data as T);
                    }
                }
                cached = list;
                listCache[name] = cached;
            }
            return newList ? new List<T>((List<T>)cached) : (List<T>)cached;
        }

        /// <summary>
        /// First row in file order that matches, or null.
        /// </summary>
        public T GetItem<T>(Predicate<T> match) where T : class
        {
            return GetDataListByType<T>(false).Find(match);
        }

        public List<T> GetItems<T>(Predicate<T> match) where T : class
        {
            return GetDataListByType<T>(false).FindAll(match);
        }

        public SysItemVo getGoodsVo(uint id)
        {
            return GetDataById<SysItemVo>(id);
        }

        public SysEquipVo getEquipVo(uint id)
        {
            return GetDataById<SysEquipVo>(id);
        }

        public SysMapVo GetMapVo(uint id)
        {
            return GetDataById<SysMapVo>(id);
        }

        public SysDrop GetDropVo(uint id)
        {
            return GetDataById<SysDrop>(id);
        }

        public SysSkillBaseVo GetSysSkillBaseVo(uint id)
        {
            return GetDataById<SysSkillBaseVo>(id);
        }

        public SysSkillActionVo GetSysSkillActionVo(uint id)
        {
            return GetDataById<SysSkillActionVo>(id);
        }

        public SysNpcVo GetNpcVoById(ulong id)
        {
            return GetDataById<SysNpcVo>((uint)id);
        }

        public SysDungeonTreeVo GetSysDungeonTree(uint id)
        {
            return GetDataById<SysDungeonTreeVo>(id);
        }

        public SysBuffVo GetSysBuffVo(uint id, uint lvl)
        {
            return GetDataById<SysBuffVo>(id, lvl);
        }

        /// <summary>
        /// Null when the code is not in the table.
        /// </summary>
        public SysErrorCodeVo GetErrorCodeVo(uint code)
        {
            return GetDataById<SysErrorCodeVo>(code);
        }

        public SysMonsterVo getSysMonsterVo(uint id)
        {
            return GetDataById<SysMonsterVo>(id);
        }

        public SysMonsterAiVo getMonsterAiVo(uint id)
        {
            return GetDataById<SysMonsterAiVo>(id);
        }

        public SysTask GetSysTaskVo(uint id)
        {
            return GetDataById<SysTask>(id);
        }

        public SysPriceVo GetSysPriceVos(uint id)
        {
            return GetDataById<SysPriceVo>(id);
        }

        public SysPetBase GetSysPet(uint id)
        {
            return GetDataById<SysPetBase>(id);
        }

        public SysBloodSoul GetSysBloodSoul(uint id)
        {
            return GetDataById<SysBloodSoul>(id);
        }

        public SysBingoVo GetSysBingoVo(uint id)
        {
            return GetDataById<SysBingoVo>(id);
        }

        /// <summary>
        /// Keyed by job, or by job * 10 + sex for the sexed rows.
        /// </summary>
        public SysRoleBaseInfoVo GetSysRoleBaseInfo(uint key)
        {
            return GetDataById<SysRoleBaseInfoVo>(key);
        }

        public SysDungeonRewardVo GetSysDungeonReward(uint id)
        {
            return GetDataById<SysDungeonRewardVo>(id);
        }

        /// <summary>
        /// The privilege row of one type for a vip level, e.g. (vip 3, type 13).
        /// </summary>
        public SysVipDroitVo GetGrowFreeTime(uint vip, uint type)
        {
            return GetDataById<SysVipDroitVo>(vip, type);
        }

        /// <summary>
        /// The lowest vip level whose privilege of this type is granted (value neither empty nor
        /// "0"), or 0 when no level grants it.
        /// </summary>
        public int GetVIPLowestGrade(uint type)
        {
            int lowest = -1;
            foreach (SysVipDroitVo vo in GetDataListByType<SysVipDroitVo>(false))
            {
                if (vo.type == type && !string.IsNullOrEmpty(vo.value) && vo.value != "0" && (lowest < 0 || vo.vip < lowest))
                {
                    lowest = vo.vip;
                }
            }
            return lowest < 0 ? 0 : lowest;
        }

        public SysVipInfoVo GetVIPInfoVo(uint vip)
        {
            return GetItem<SysVipInfoVo>(o => o.vip == vip);
        }

        /// <summary>
        /// The rows of one gift id, in file order (a gift id has one row per day or step).
        /// </summary>
        public List<SysGiftVo> GetGiftListByID(uint id)
        {
            return GetItems<SysGiftVo>(o => o.id == id);
        }

        public List<SysBossFight> GetBossFightList(uint group)
        {
            return GetItems<SysBossFight>(o => o.group == group);
        }

        public SysGuildRobberVo GetGuideRobberVoList(uint id)
        {
            return GetItem<SysGuildRobberVo>(o => o.id == id);
        }

        public SysBloodTalent GetBloodTalent(int type, int level)
        {
            return GetItem<SysBloodTalent>(o => o.type == type && o.level == level);
        }

        public SysCopyNotice getCopyNoticVo(uint map, uint phase)
        {
            return GetItem<SysCopyNotice>(o => o.map == map && o.stage == phase);
        }

        public SysStoresVo GetStoreVo(byte type, uint lvl)
        {
            return GetItem<SysStoresVo>(o => o.type == type && o.lvl == lvl);
        }

        /// <summary>
        /// The drop's item rows ([item id, count, ...]); null when there is no such drop. matchJob
        /// (moving a MatchDrop's equipment ids to the player's job) is not applied yet.
        /// </summary>
        public uint[][] GetDropItems(uint dropId, bool matchJob = false)
        {
            SysDrop drop = GetDropVo(dropId);
            if (drop == null)
            {
                return null;
            }
            return drop.drop_list;
        }

        /// <summary>
        /// The distinct item ids of several drops, in order.
        /// </summary>
        public List<uint> GetDropItems(uint[] dropIds, bool matchJob = false)
        {
            List<uint> ids = new List<uint>();
            foreach (uint dropId in dropIds)
            {
                uint[][] items = GetDropItems(dropId, matchJob);
                if (items == null)
                {
                    continue;
                }
                foreach (uint[] item in items)
                {
                    if (!ids.Contains(item[0]))
                    {
                        ids.Add(item[0]);
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// Item id -> total count over several drops.
        /// </summary>
        public Dictionary<uint, uint> GetDropItemDic(uint[] dropIds)
        {
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            foreach (uint dropId in dropIds)
            {
                uint[][] items = GetDropItems(dropId);
                if (items == null)
                {
                    continue;
                }
                foreach (uint[] item in items)
                {
                    uint count;
                    dic.TryGetValue(item[0], out count);
                    dic[item[0]] = count + item[1];
                }
            }
            return dic;
        }

        /// <summary>
        /// Material item id -> the item it combines into, from the items whose formula names a
        /// material ("material,count,cost").
        /// </summary>
        public Dictionary<uint, uint> getCompositeRelations()
        {
            if (compositeRelations == null)
            {
                compositeRelations = new Dictionary<uint, uint>();
                foreach (SysItemVo vo in GetDataListByType<SysItemVo>(false))
                {
                    if (string.IsNullOrEmpty(vo.formula))
                    {
                        continue;
                    }
                    string[] parts = vo.formula.Split(new char[] { '[', ']', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    uint material;
                    if (parts.Length > 0 && uint.TryParse(parts[0], out material))
                    {
                        compositeRelations[material] = (uint)vo.id;
                    }
                }
            }
            return compositeRelations;
        }

        /// <summary>
        /// A map's layout from the map file, with its tile grid and jump tiles attached; null when
        /// the map is not in the file.
        /// </summary>
        public MapDataVo GetMapDataVo(uint id)
        {
            if (mapData == null)
            {
                TextAsset asset = Resources.Load<TextAsset>(MAP_DATA_PATH);
                mapData = asset != null && asset.bytes != null && asset.bytes.Length > 0 ? MapRead.Read(asset.bytes) : new Dictionary<string, object>();
            }
            object maps;
            MapDataVo vo;
            if (!mapData.TryGetValue("map", out maps) || !((Dictionary<uint, MapDataVo>)maps).TryGetValue(id, out vo))
            {
                return null;
            }
            Dictionary<uint, byte[,]> tiles = (Dictionary<uint, byte[,]>)mapData["tile"];
            Dictionary<uint, Dictionary<uint, List<uint>>> jumpTiles = (Dictionary<uint, Dictionary<uint, List<uint>>>)mapData["jumpTile"];
            if (vo.tiles == null && tiles.ContainsKey(vo.imageLinkId))
            {
                vo.tiles = tiles[vo.imageLinkId];
            }
            if (vo.jumpTiles == null && jumpTiles.ContainsKey(vo.imageLinkId))
            {
                vo.jumpTiles = jumpTiles[vo.imageLinkId];
            }
            return vo;
        }
    }
}
