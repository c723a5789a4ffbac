/*
 * Holds the client-side fishing state machine and the pull power meter, and maps raw player input
 * onto the values sent to the server. The constructor builds two value tables from config: rod
 * angles from every SysFishRod row, and drag distances from the SysFishDrag rows that share the
 * first rod's team. Setting State raises STATE_CHANGED to listeners such as FishingView.
 * FishHookProgress drives the power methods each frame, and GetCurFishArea resolves the current
 * spot from the player's tile.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using System;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Fishing
{

    /// <summary>
    /// 无,准备,钓鱼,钩鱼,抛杆
    /// </summary>
    public enum FishState
    {
        none,
        ready,
        fish,
        hook,
        push
    }
    public enum FishOperateState
    {
        push = 2,
        pull = 3
    }
	public class FishingMode : BaseMode<FishingMode>
	{
		public const int STATE_CHANGED = 1;

        public const int FishPowerStep = 1;
        public const int PowerDecrease = 1;
        public const int FishMaxPower = 100;

        public const int POWER_LEN = 258;

      	private int power;
		private FishState state;
        private List<uint> rodGroup;
        private List<uint> dragGroup;
        public float nextTime;
        public FishingMode()
		{
            List<SysFishRod> data = BaseDataMgr.instance.GetDataListByType<SysFishRod>();
            rodGroup = new List<uint>();
            for (int i = 0; i < data.Count; i++)
            {
                rodGroup.Add(data[i].angle);
            }
            // Only the first rod row's team selects drag rows, so at least one SysFishRod row must
            // exist.
            uint team = data[0].team;
            List<SysFishDrag> dragData = BaseDataMgr.instance.GetDataListByType<SysFishDrag>();
            dragData = dragData.FindAll(delegate(SysFishDrag item) { return item.team == team; });
            dragGroup = new List<uint>();
            for (int i = 0; i < dragData.Count; i++)
            {
                dragGroup.Add(dragData[i].far);
            }
		}

        //是否处于钓鱼状态
        public bool IsFishingState(bool tip)
        {
            // With tip, a player idle in push is taken out of fishing: the exit request is sent
            // and the state is cleared locally at once, so the check below then yields false.
            if (tip && state == FishState.push)
            {
                Singleton<FishingView>.Instance.OnExitClick();
                this.State = FishState.none;
            }
            // True only inside a fishing area while the state is fish, hook, or push without tip.
            bool b = MapParser.Instance.IsFishArea() && state != FishState.none && state != FishState.ready;
            if (b && tip)
            {
                MessageManager.Show("请先退出钓鱼", MessageManager.ShowType.NORMAL);
                Singleton<FishingView>.Instance.HideGuide();
            }
            return b;
        }

		public FishState State
		{
			get
			{
				return state;
			}
			set
			{
                // Listeners are notified only on a real change, so assigning the current state
                // again does not redraw the view.
                if (value != state)
				{
				    state = value;
					DataUpdate(STATE_CHANGED);
				}
			}
		}

        public void DecreaseFishPower()
        {
            if (Time.realtimeSinceStartup > nextTime)
            {
                FishPower = power - PowerDecrease;
            }
        }

        public void IncreaseFishPower()
        {
            if (Time.realtimeSinceStartup <= nextTime)
            {
                FishPower = power + FishPowerStep;
            }
        }

        /// <summary>
        /// Opens a 0.15 s window. Each frame FishHookProgress calls IncreaseFishPower and then
        /// DecreaseFishPower, and exactly one of them applies. Power therefore rises by 1 per frame
        /// inside the window and falls by 1 per frame after it. A held button renews the window
        /// every frame. Auto mode renews it every 0.2 s, giving about 0.15 s of rise and 0.05 s of
        /// fall.
        /// </summary>
        public void OnAddPower()
        {
            nextTime = Time.realtimeSinceStartup + 0.15f;
        }

        /// <summary>
        /// 体力
        /// </summary>
        public int FishPower
        {
            get
            {
                return power;
            }
            set
            {
                // Clamped to 0..FishMaxPower+1, that is 0..101; FishHookProgress caps the slider
                // ratio at 1, so 100 and 101 both fill the bar.
                if (value < 0)
                {
                    power = 0;
                }
                else if (value > FishMaxPower + 1)
                {
                    power = FishMaxPower + 1;
                }
                else
                {
                    power = value;
                }
            }
        }

        public ushort GetFishOperateValue(FishOperateState type, int value)
        {
            if (type == FishOperateState.push)
            {                
                return (ushort)GetGroupValue(value, rodGroup);
            }
            else if (type == FishOperateState.pull)
            {
                return (ushort)GetGroupValue(value, dragGroup);
            }
            return 0;
        }

        /// <summary>
        /// Returns the first entry, in list order, that is at least value, or the last entry when
        /// none is. For example, with [10, 20, 30], 15 gives 20 and 40 gives 30.
        /// </summary>
        uint GetGroupValue(int value, List<uint> group)
        {
            for (int i = 0; i < group.Count; i++)
            {
                if (value <= group[i])
                {
                    return group[i];
                }
            }
            return group[group.Count - 1];

        }

        /// <summary>
        /// Returns the current spot's required sub-job level, or 0 off-spot, so the level check in
        /// FishingView passes.
        /// </summary>
        public int GetFishNeedLevel()
        {
            SysFishRod trapData= GetCurFishArea();
            if (trapData == null)
            {
                 return 0;
            }
            return (int)trapData.sub_lvl;
            

        }

        /// <summary>
        /// Each rod's trap data parses to [mapId, x1, y1, x2, y2]. Corners are normalised with
        /// min/max so either order works, and bounds are inclusive. For example, [5, 10, 20, 4, 30]
        /// matches tiles x 4..10, y 20..30 on map 5. The first matching rod wins, and the result is
        /// null when none match.
        /// </summary>
        public SysFishRod GetCurFishArea()
        {
            List<SysFishRod> dataList = BaseDataMgr.instance.GetDataListByType<SysFishRod>();
            ushort tcX, tcY;
            AppMap.Instance.me.GetTilePos(out tcX, out tcY);
            foreach (var fishRod in dataList)
            {
                SysTrapVo trapData = BaseDataMgr.instance.GetDataById<SysTrapVo>(fishRod.trap);
                int[] pos = StringUtils.GetArrayStringToInt(trapData.data);
                int mapId = pos[0];
                int minX = Math.Min(pos[1], pos[3]);
                int minY = Math.Min(pos[2], pos[4]);
                int maxX = Math.Max(pos[1], pos[3]);
                int maxY = Math.Max(pos[2], pos[4]);

                if (mapId == MapParser.Instance.MapId && tcX >= minX && tcX <= maxX && tcY >= minY && tcY <= maxY)
                {
                    return fishRod;
                }
            }
            return null;
        }
	}
}
