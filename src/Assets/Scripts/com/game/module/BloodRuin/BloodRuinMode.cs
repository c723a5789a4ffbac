/*
 * Holds the latest blood ruin info message from the server and works out progress from it and the
 * SysAdventure table. Stages are grouped into layers of LevelNum (15) by their order field. A
 * stage's layer is its order divided by 15 and rounded up, and its position is order modulo 15,
 * with 0 mapped to 15. CurLayer is a SysAdventure id, looked up to find the player's current
 * order. UpdateInfo replaces the stored message and raises UPDATE_INFO, which the views use to
 * redraw.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.BloodRuin
{
    public class BloodRuinMode : BaseMode<BloodRuinMode>
    {
        #region Proerty
        /// <summary>
        /// 数据刷新事件类型
        /// </summary>
        public const int UPDATE_INFO = 1;           // 信息
        /// <summary>
        /// Event codes passed to DataUpdate: UPDATE_INFO after a new info message, RESULT when a
        /// stage result arrives.
        /// </summary>
        public const int RESULT = 2;                // 结果
        
        /// <summary>
        /// 一关的数量
        /// </summary>
        private uint levelNum = 15;
        /// <summary>
        /// Stages per layer; GetInfo, GetCurLevel, IsShowYun and GetLevel all divide orders by it,
        /// and BloodRuinView looks for this many stage children.
        /// </summary>
        public uint LevelNum
        {
            get { return levelNum; }
        }

        /// <summary>
        /// 当前章节层数
        /// </summary>
        public uint CurLayer
        {
            get{
                // This accessor and the three after it return 0 until the first info message
                // arrives.
                if( curInfo == null )
                {
                    return 0;
                }
                return curInfo.layer;
            }
        }
        /// <summary>
        /// 当前通关星级
        /// </summary>
        public byte CurStar
        {
            get
            {
                if (curInfo == null)
                {
                    return 0;
                }
                return curInfo.star;
            }
        }
        /// <summary>
        /// 今日挑战次数
        /// </summary>
        public byte MaxTimes
        {
            get
            {
                if (curInfo == null)
                {
                    return 0;
                }
                return curInfo.maxTimes;
            }
        }
        /// <summary>
        /// 剩余挑战次数
        /// </summary>
        public byte RemainTimes
        {
            get
            {
                if (curInfo == null)
                {
                    return 0;
                }
                return curInfo.remainTimes;
            }
        }

        private DungeonBloodRuinInfoMsg_8_74 curInfo;
        #endregion

        #region Public
        /// <summary>
        /// 是否有红点提示
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (curInfo == null)
                {
                    return false;
                }
                // The red dot needs a received info message with challenges left and the feature
                // open; false is passed to the open check here, while the click handlers pass
                // true.
                return (this.curInfo.remainTimes > 0) && OpenLevelLimitManager.CheckOpenState(TabIndex.BloodRuin, false);
            }
        }

        /// <summary>
        /// 某一关是否通过
        /// </summary>
        public bool IsPassed(uint layer)
        {
            // Compares the asked stage's order with the current stage's order. An earlier order
            // counts as passed and a later one does not. The current stage itself counts only at
            // three stars. An unknown id on either side gives false.
            if (curInfo == null)
            {
                return false;
            }
            SysAdventure curVo = BaseDataMgr.instance.GetDataById<SysAdventure>(curInfo.layer);
            SysAdventure vo = BaseDataMgr.instance.GetDataById<SysAdventure>(layer);
            if (curVo == null || vo == null)
            {
                return false;
            }
            if (vo.order < curVo.order)
            {
                return true;
            }
            if (vo.order > curVo.order)
            {
                return false;
            }
            return curInfo.star == 3;
        }
        /// <summary>
        /// 获得某一重的关卡集合
        /// </summary>
        /// <param name="layer"></param>
        /// <returns></returns>
        public List<SysAdventure> GetInfo(uint layer)
        {
            // Keeps the orders from (layer−1)×15+1 to layer×15; for example, layer 2 keeps orders
            // 16 to 30. Because the arithmetic is unsigned, layer is expected to be 1 or more.
            List<SysAdventure> list =BaseDataMgr.instance.GetDataListByType<SysAdventure>();
            uint min = (layer-1) * LevelNum + 1;
            uint max = layer * LevelNum;
            list = list.FindAll(o => (o.order >= min && o.order <= max));
            return list;
        }
        /// <summary>
        /// 更新信息
        /// </summary>
        public void UpdateInfo(DungeonBloodRuinInfoMsg_8_74 info)
        {
            curInfo = info;
            DataUpdate(UPDATE_INFO);
        }
        /// <summary>
        /// 当前可挑战关卡
        /// </summary>
        /// <returns></returns>
        public uint GetCurLevel()
        {
            // With no progress yet, or an unknown current id, the player is on layer 1.
            if (CurLayer == 0)
            {
                return 1;
            }
            SysAdventure vo = BaseDataMgr.instance.GetDataById<SysAdventure>(CurLayer);
            if (vo == null)
            {
                return 1;
            }
            // A three-star clear moves on to the layer of the next order, if that stage exists.
            // Order 15 at three stars gives (16+14)/15 = 2, while at two stars it stays at
            // (15+14)/15 = 1.
            if (CurStar == 3)
            {
                List<SysAdventure> list = BaseDataMgr.instance.GetDataListByType<SysAdventure>();
                SysAdventure next = list.Find(o => o.order == vo.order + 1);
                if (next != null)
                {
                    return (next.order + LevelNum - 1) / LevelNum;
                }
            }
            return (vo.order + LevelNum - 1) / LevelNum;
        }

        /// <summary>
        /// 进行挑战
        /// </summary>
        public void RetryBloodRuin(uint layer = 0)
        {
            // Layer 0 means the current stage, or the table's first entry when nothing has been
            // played yet.
            if (layer == 0)
            {
                if (CurLayer == 0)
                {
                    var list = BaseDataMgr.instance.GetDataListByType<SysAdventure>();
                    layer = list[0].id;
                }
                else
                {
                    layer = CurLayer;
                }
            }

            SysAdventure vo = BaseDataMgr.instance.GetDataById<SysAdventure>(layer);
            uint mapId = vo.map_id;
            // Restarting on the map that is already loaded keeps the player's tile position; any
            // other map is entered at 0,0.
            if (MapParser.Instance.MapId == mapId)
            {
                ushort posx, posy;
                AppMap.Instance.me.GetTilePos(out posx, out posy);
                MapMode.Instance.changeScene(mapId, true, posx, posy, 0, null, true, false, true);
            }
            else
            {
                MapMode.Instance.changeScene(mapId, true, 0, 0, 0, null, true, false, true);
            }
        }
        /// <summary>
        /// 是否显示云雾
        /// </summary>
        public bool IsShowYun(int index, uint curLevel)
        {
            // Clouds are off on any layer below the one the player has reached.
            if (GetCurLevel() > curLevel)
            {
                return false;
            }

            SysAdventure cur = BaseDataMgr.instance.GetDataById<SysAdventure>(CurLayer);
            if (cur == null)
            {
                return true;
            }
            // curData is the layer of the current stage itself, and a viewed layer past it is
            // fully clouded. For example, order 15 at three stars gives GetCurLevel 2 but curData
            // 1, so layer 2 shows both clouds.
            uint curData = (cur.order + LevelNum - 1) / LevelNum;
            if (curLevel > curData)
            {
                return true;
            }
            // Position within the layer, from 1 to 15. Cloud 1 stays while the position is below
            // 5, or at 5 without three stars. Cloud 2 works the same way at 10. For example, order
            // 22 is position 7, so cloud 1 is off and cloud 2 is on.
            uint curDataIndex = cur.order % LevelNum;
            if (curDataIndex == 0)
            {
                curDataIndex = LevelNum;
            }
            if (index == 1)
            {
                return curDataIndex < 5 || (curDataIndex == 5 && CurStar < 3);
            }
            else if (index == 2)
            {
                return curDataIndex < 10 || (curDataIndex == 10 && CurStar < 3);
            }
            return true;
        }
        /// <summary>
        /// 获得当前关卡
        /// </summary>
        public uint GetLevel(SysAdventure vo)
        {
            // Maps an order to its position from 1 to 15; for example, order 31 gives 1 and order
            // 30 gives 15.
            uint temp = vo.order % LevelNum;
            if (temp == 0)
            {
                return LevelNum;
            }
            return temp;
        }
        #endregion
    }
}
