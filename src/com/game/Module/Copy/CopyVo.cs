using System.Collections.Generic;
namespace Com.Game.Module.Copy
{
    /// <summary>
    /// One stage config row. The sub-id list is kept as a raw string and is not parsed here.
    /// </summary>
    public class CopyVo
    {
        public uint mapId;
        public uint unikey;
        public string subIdlist;
        public int parentId;
        public string name;
        public int x;
        public int y;
        public string icon;
        public string anim;
        public string remark;
        public int lvl;
        public int vigour;
        /// <summary>
        /// 完美通关奖励
        /// </summary>
        public int goodsId1;
        /// <summary>
        /// 首通奖励物品id
        /// </summary>
        public int goodsId2;
        /// <summary>
        /// 普通奖励物品id
        /// </summary>
        public int goodsId3;
    }

    /// <summary>
    /// The dictionary starts empty, never null.
    /// </summary>
    public class CopyMapInfo
    {
        /// <summary>
        /// 所在副本组
        /// </summary>
        public uint curGroupId;

        /// <summary>
        /// 所在世界地图id
        /// </summary>
        public uint curWorldId;
        /// <summary>
        /// 所在二级地图id
        /// </summary>
        public uint curSubworldId;
        /// <summary>
        /// <group , worlIdList>
        /// </summary>
        public Dictionary<uint, List<uint>> hasBoxDic = new Dictionary<uint, List<uint>>();
    }


    /// <summary>
    /// 世界地图信息
    /// </summary>
    public class WorldMapInfo
    {
        /// <summary>
        /// Starts empty, so callers can add to it without a null check.
        /// </summary>
        public List<CopyVo> WorldPointInfoList = new List<CopyVo>();   //世界地图点信息
    }

    public class SubworldPointVo
    {
        public uint subworldId;
        public int x;
        public int y;
        /// <summary>
        /// 是否有宝箱
        /// </summary>
        public bool hasBox;
        /// <summary>
        /// 是否解锁
        /// </summary>
        public bool unLock;
        public string name;
    }

    /// <summary>
    /// The order in rewardGoodsIdList matters. The perfect-clear entries come first, then the
    /// others.
    /// </summary>
    public class CopyGroupPointVo
    {
        public uint MapId;
        /// <summary>
        /// 副本点图标
        /// </summary>
        public string icon;
        /// <summary>
        /// 需要体力
        /// </summary>
        public int needVigour;
        /// <summary>
        /// 是否有宝箱
        /// </summary>
        public bool hasBox;
        /// <summary>
        /// 是否解锁
        /// </summary>
        public bool unLock;
        /// <summary>
        /// 物品ID列表；【1】完美通关队列【2】其他队列
        /// </summary>
        public List<uint> rewardGoodsIdList = new List<uint>();
    }
    /// <summary>
    /// 选中的世界地图
    /// </summary>
    public class SelectedWorldInfo
    {
        public uint worldId;
        public string name;
    }
    /// <summary>
    /// 选中的副本组地图
    /// </summary>
    public class SelectedSubworldInfo
    {
        /// <summary>
        /// 副本组id
        /// </summary>
        public uint subworldId;
        public bool isFirst;
        public bool isPassed;
    }

    public class StarRewardVo
    {
        public uint groupId;
        public uint mapId;
        /// <summary>
        /// Stored as ushort, so the star count cannot exceed 65535.
        /// </summary>
        public ushort grade;    //领取评星奖励需要的星星数
        public bool IsGetReward; //是否已领取

    }

    /// <summary>
    /// 选中副本点
    /// </summary>
    public class SelectedCopyPoint
    {
        public uint mapId;
        /// <summary>
        /// Held as a plain int, not the CopyType enum, so comparing it with CopyType needs a cast.
        /// </summary>
        public int copyType;
        public bool isFirst;
    }

    public class CopyPointVo {

        /// <summary>
        /// 关卡Id
        /// </summary>
        public uint id;
        /// <summary>
        /// icon
        /// </summary>
        public string icon;
        /// <summary>
        /// 关卡名称
        /// </summary>
        public string name;
    }

}
