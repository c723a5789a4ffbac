/*
 * Keeps the traps on the map and the barrier gate between monster waves. AddTrap stores each trap
 * by id. Before start is called, traps are queued in waitList; start then creates their displays
 * and empties the queue. RemoveTrap disposes a trap's display and drops it from both collections.
 * DoBarriersLogic either starts the wave's monsters at once, or applies the wave's barrier tile
 * data and sets a waiting flag. After that, each execute call starts the wave once the player
 * reaches the barrier's open point.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.game.vo;
using com.game.module.effect;
using Com.Game.Module.Copy;
using com.u3d.bases.display.character;
using com.net.debug;

namespace com.game.module.map
{
	public class MapElemsMgr : BaseMode<MapElemsMgr>
	{
        //trap---------
        private Dictionary<UInt64, TrapVo> _trapList = new Dictionary<UInt64, TrapVo>();
		private List<TrapVo> waitList = new List<TrapVo>();
		private bool IsStart = false;

        //障碍物
        private bool isWaitingMonsterBorn = false;

		public MapElemsMgr()
		{

		}

		public void AddTrap(TrapVo vo)
		{
            // A duplicate id is ignored, so the first TrapVo stored under it stays.
            if (_trapList.ContainsKey(vo.Id))
			{ 
				return;
			}
            _trapList[vo.Id] = vo;
			if (IsStart)
			{
                DisplayCreater.CreateTrap(vo);
			}
			else
			{
				waitList.Add(vo);
			}
		}

		public void RemoveTrap(UInt64 id)
		{
			if (_trapList.ContainsKey(id))
			{
				TrapDisplay display = AppMap.Instance.GetTrapDisplay( id);

                if (display != null)
				{
					display.Dispose();
				}
                _trapList.Remove(id);
            }
			// The queue is searched too, because a trap added before start has no display yet;
			// only the first match is removed.
			for (int i = 0; i < waitList.Count; i++)
			{
				if (waitList[i].Id == id)
				{
					waitList.RemoveAt(i);
					break;
				}
			}
		}

        public TrapVo GetTrapVO(UInt64 id)
		{
            if (_trapList.ContainsKey(id))
			{
                return _trapList[id];
			}
            return null;
		}

		public void PlayEffect(uint id)
		{
		}

		public void start()
		{
            IsStart = true;
			foreach (TrapVo vo in waitList)
			{
                DisplayCreater.CreateTrap(vo);
			}
			waitList.Clear();
		}

        #region 障碍物的处理
        public void execute()
        {
            // Does nothing unless DoBarriersLogic left a wave waiting; the flag is cleared at the
            // end, so each wait starts the wave only once.
            if (isWaitingMonsterBorn && CheckCanStartMonsterBorn())
            {
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, true);
                CopyMode.Instance.StartCopyMonsterBorn();

                if (MeVo.instance.monWave == 1)
                {
                    StatisLog.SendNewbieStep(10110);
                }

                isWaitingMonsterBorn = false;
            }
        }

        public void Reset()
        {
            isWaitingMonsterBorn = false;
        }


        public void DoBarriersLogic()
        {
            isWaitingMonsterBorn = false;

            // Wave 0 starts its monsters straight away, with no distance check and no barrier tile
            // change.
            if (MeVo.instance.monWave == 0)
            {
                CopyMode.Instance.StartCopyMonsterBorn();
            }
            else if (CheckCanStartMonsterBorn())
            {
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, true);
                CopyMode.Instance.StartCopyMonsterBorn();
            }
            else
            {
                MapParser.Instance.DoTileDataByBarrier(MeVo.instance.monWave, false);
                isWaitingMonsterBorn = true;
            }
        }

        private bool CheckCanStartMonsterBorn()
        {
            MapElementVo barrierVo = MapParser.Instance.GetBarrierVo(MeVo.instance.monWave);
            Vector3 pos = AppMap.Instance.me.Position;
            // With the player at (5, 0, 5) and the open point at (8, 0, 9), the distance is 5, so
            // the wave can start when openPtDistance is 5 or more.
            if (Vector3.Distance(pos, new Vector3(barrierVo.openPtX, 0, barrierVo.openPtZ)) <= barrierVo.openPtDistance)
            {
                return true;
            }
            return false;
        }
        #endregion

		public void stop()
		{
            IsStart = false;
			_trapList.Clear();
			waitList.Clear();

			// Barrier objects held by MapParser are destroyed here, and its dictionary is emptied
			// afterward so it keeps no destroyed objects.
			foreach (GameObject go in MapParser.Instance.barrierGameObjects.Values)
			{
				UnityEngine.Object.Destroy(go);
			}
			MapParser.Instance.barrierGameObjects.Clear();
		}
	}
}
