/*
 * Builds a grid of reward items from a template child and tracks a claim status for each reward by
 * its position. Init finds the grid and template and seeds a noGet status for every configured
 * gift of the given type. InitItemList, SetLoginLimitTimeData or SetReturnLandingData then create
 * the visible items. Each created item is registered in itemDic under the same byte index used as
 * its statusList key, so the setItemStatus and setItemResttime calls can update a live item by
 * that position.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.vo;
using UnityEngine;


namespace Com.Game.Module.Activity
{
    /// <summary>
    /// 活动奖励界面
    /// </summary>
    public class ActivityRewardView : com.game.module.test.SimpleView
    {
        /// <summary>
        /// 奖励类型
        /// </summary>
        public int type;

        /// <summary>
        /// Live item renderers keyed by the reward's position. Claimed rewards are not created, so
        /// they have no entry here, and lookups therefore check ContainsKey first.
        /// </summary>
        public Dictionary<byte, ActivityItem> itemDic = new Dictionary<byte, ActivityItem>();

        /// <summary>
        /// 模板
        /// </summary>
        public GameObject itemTemplete;

        /// <summary>
        /// 奖励列表
        /// </summary>
        public List<SysGiftVo> giftList;

        /// <summary>
        /// Claim status keyed by reward position. Positions stay stable even when claimed rewards
        /// are left out of the grid, so an index always refers to the same reward.
        /// </summary>
        public Dictionary<int, StatusReward> statusList = new Dictionary<int, StatusReward>();

        private UIGrid grid;

        private bool dataInited;

        protected override void Init()
        {
            // The prefab may or may not wrap its grid in a "root" child, so every path is prefixed
            // accordingly.
            bool b = FindChild("root") != null;
            itemTemplete = FindChild(b ? "root/grid/1" : "grid/1");
            itemTemplete.SetActive(false);
            grid = FindInChild<UIGrid>(b ? "root/grid" : "grid");

            // type must be set before Init runs. Every gift starts as noGet at keys 0 to Count-1,
            // which InitItemList later reads by the same positions.
            giftList = BaseDataMgr.instance.GetGiftListByID((uint)type);
            for (int i = 0; i < giftList.Count; i++)
            {
                statusList.Add(i, StatusReward.noGet);
            }
        }

        /// <summary>
        /// 初始化列表，给item赋值
        /// </summary>
        public void InitItemList()
        {
            dataInited = true;
            List<ItemInfo> tempList = new List<ItemInfo>();
            for (int i = 0; i < giftList.Count; i++)
            {
                // Claimed rewards are skipped, but the loop index is still used as vo.index. With
                // three gifts where gift 1 is claimed, the grid shows items with index 0 and 2.
                if (statusList[i] == StatusReward.hadGet)
                {
                    continue;
                }

                ItemInfo vo = new ItemInfo();
                vo.giftVO = giftList[i];
                vo.index = (byte)i;
                tempList.Add(vo);
            }

            GameUtils.CreateItemrenders<ActivityItem, ItemInfo>(grid,
                                                                tempList,
                                                                OnItemCreateComplete,
                                                                itemTemplete);
        }

        private void OnItemCreateComplete(ActivityItem item,
                                          ItemInfo vo,
                                          int index)
        {
            // restTime is assigned before UpdateData, so the item already has it while it applies
            // the rest of the data.
            item.restTime = vo.restTime;
            item.UpdateData(vo);
            // vo.index is the byte position, widened to int to read the status stored under the
            // same position.
            item.status = statusList[vo.index];
            // An earlier entry for this position is dropped first, so creating the items again
            // replaces the renderer rather than throwing on Add.
            if (itemDic.ContainsKey(vo.index))
            {
                itemDic.Remove(vo.index);
            }
            itemDic.Add(vo.index, item);

        }

        /// <summary>
        /// 设置奖励状态
        /// </summary>
        /// <param name="i"></param>
        /// <param name="state"></param>
        public void setItemStatus(int i, StatusReward state)
        {
            // The indexer assignment stores the status even when the position has no visible item,
            // for example when it was skipped as claimed.
            statusList[i] = state;
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
            grid.Reposition();
        }

        public void setItemStatus(int i, int type, StatusReward state)
        {
            // Maps a day position and a reward kind to the flat index laid out by
            // SetReturnLandingData, where each day holds two slots. Day 3 with type 2 gives 3*2+1
            // = 7, and any other type gives 6.
            i = i * 2;
            if (type == 2)
            {
                i++;
            }

            statusList[i] = state;
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
            grid.Reposition();
        }

        /// <summary>
        /// Only a visible item is updated; nothing else keeps the time, so positions without an
        /// item are ignored.
        /// </summary>
        public void setItemResttime(int i, float t)
        {
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].restTime = t;
            }
        }

        /// <summary>
        /// 限时登录活动界面数据
        /// </summary>
        /// <param name="data"></param>
        public void SetLoginLimitTimeData(PCustomDataType.PLoginActivity data)
        {
            // Once isInit is set, later calls to either data setter return without changing the
            // grid or the status maps.
            if (isInit)
            {
                return;
            }
            isInit = true;
            statusList.Clear();
            itemDic.Clear();
            List<ItemInfo> tempList = new List<ItemInfo>();
            for (int i = 0; i < data.status.Count; i++)
            {
                PCustomDataType.PLoginActivityState state = data.status[i];
                // The server's numeric state is cast straight to StatusReward, so its values must
                // line up with the enum's.
                StatusReward status = (StatusReward)state.state;
                if (status == StatusReward.hadGet)
                {
                    continue;
                }
                ItemInfo vo = new ItemInfo();
                vo.giftVO = new SysGiftVo();
                vo.type = data.type;
                vo.restTime = data.restTime;
                vo.giftVO.id = (int)data.id;
                vo.giftVO.type = state.day;
                // The position in the server list is kept as the index, so gaps left by claimed
                // days stay consistent with statusList keys.
                vo.index = (byte)i;
                vo.reward = state.reward;

                statusList.Add(i, status);
                tempList.Add(vo);
            }
            GameUtils.CreateItemrenders<ActivityItem, ItemInfo>(grid,
                                                                tempList,
                                                                OnItemCreateComplete,
                                                                itemTemplete);
        }

        public void SetReturnLandingData(PCustomDataType.PReturnLandingActivity data)
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            statusList.Clear();
            itemDic.Clear();
            // Each server entry produces two items. The landing reward goes at an even index and
            // the pay reward at the next odd one, so entry 2 becomes indices 4 and 5. This is the
            // layout that the three-argument setItemStatus assumes. Claimed entries are not
            // skipped here.
            int index = 0;
            List<ItemInfo> tempList = new List<ItemInfo>();
            for (int i = 0; i < data.list.Count; i++)
            {
                PCustomDataType.PReturnLandingActivityReward reward = data.list[i];
                StatusReward status = (StatusReward)reward.landStatus;

                ItemInfo vo = null;
                vo = new ItemInfo();
                vo.giftVO = new SysGiftVo();
                vo.type = 3;
                vo.restTime = data.leaveTime;
                vo.giftVO.id = (int)data.id;
                vo.giftVO.type = reward.day;
                vo.index = (byte)index;
                vo.reward = reward.landingReward;
                statusList.Add(index, status);
                tempList.Add(vo);
                index++;

                // The same day yields the second slot, which uses the pay status and reward and
                // has type 4.
                status = (StatusReward)reward.payStatus;
                vo = new ItemInfo();
                vo.giftVO = new SysGiftVo();
                vo.type = 4;
                vo.restTime = data.leaveTime;
                vo.giftVO.id = (int)data.id;
                vo.giftVO.type = reward.day;
                vo.index = (byte)index;
                vo.reward = reward.payReward;
                statusList.Add(index, status);
                tempList.Add(vo);
                index++;
            
                GameUtils.CreateItemrenders<ActivityItem, ItemInfo>(grid,
                                                                tempList,
                                                                OnItemCreateComplete,
                                                                itemTemplete);
            }


        }
    }


    public class ItemInfo
    {
        public SysGiftVo giftVO;

        public byte index;

        /// <summary>
        /// 类型
        /// 1-限时登录活动
        /// </summary>
        public byte type;

        /// <summary>
        /// 剩余时间
        /// </summary>
        public float restTime;

        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<PCustomDataType.PGoodsSimple> reward;
    }
}
