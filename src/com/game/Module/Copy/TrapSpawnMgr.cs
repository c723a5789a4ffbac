/*
 * Spawns random traps at the current map's background-element positions while running, keeping the
 * map's trap list at no more than MAX_TRAP_NUM. start parses the map's memo into a batch size, a
 * spawn interval, and trap ids with weights, and collects the candidate positions. execute, called
 * repeatedly, spawns one batch once the interval has passed. stop halts spawning; AwardMode calls
 * it when rewards arrive. Occupied positions are tracked as "x_y" keys in _spwanStates. start
 * clears all of them, and ClearState removes one.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game.utils;
using com.game.manager;
using com.net;
using com.game.Public.Message;
using com.game.data;

namespace Com.Game.Module.Copy
{
	public class TrapSpawnMgr
    {
        /// <summary>
        /// 这个东西用于全局地图上生成的陷阱管理，一旦陷阱数量超过 MAX_TRAP_NUM， 将不再刷新陷阱
        /// 字段 SysMapVo.memo 依次为 最大随机数量、刷新间隔(毫秒)、若干组 陷阱ID与权重
        /// </summary>
        public const int MAX_TRAP_NUM = 15;

        /// <summary>
        /// A single shared instance used by callers such as AwardMode.
        /// </summary>
        public static TrapSpawnMgr instance = new TrapSpawnMgr();
        /// <summary>
        /// 刷新陷阱状态
        /// </summary>
        private Dictionary<String, bool> _spwanStates = new Dictionary<string, bool>();

        private bool _isRuning = false;
        private float _beginTime = 0f;
        /// <summary>
        /// start does not reset this value, so after a restart the first batch comes as soon as the
        /// old interval has passed.
        /// </summary>
        private float _nextSpawnTime = 0f;

        private int _randomMaxNum = 0;
        /// <summary>
        /// The spawn interval in seconds, converted from the memo's milliseconds.
        /// </summary>
        private float _spawnInternal = 0f;
        private int[] _TrapIds;
        private int[] _TrapWeights;

        /// <summary>
        /// Parallel arrays: the same index gives one candidate position's x and z.
        /// </summary>
        private float[] _trapPosX;
        private float[] _trapPosY;


       /// <summary>
       /// 清除状态 给CG设置陷阱之类的用
       /// </summary>
        public void ClearState(float x,float y)
        {
            // The key must use the same "x_y" format as execute so the position becomes selectable
            // again.
            _spwanStates.Remove(x + "_"+y);
        }

        public TrapSpawnMgr()
        {
        }

		public void stop()
        {
            _isRuning = false;
        }			

		public void start()
		{
            SysMapVo mapVo = MapParser.Instance.MapVo;
            // Example memo "3,5000,101,60,102,40" gives batch size 3, a 5 s interval, ids
            // [101,102] and weights [60,40].
            int[] arrMemo = StringUtils.GetArrayStringToInt(mapVo.memo);
            // A repeated start while running, or a memo with fewer than 4 values, leaves all
            // previous state unchanged.
            if (_isRuning || arrMemo.Length < 4)
            {
                return;
            }
            _isRuning = true;
            _beginTime = UnityEngine.Time.time;


            _randomMaxNum = arrMemo[0];
            _spawnInternal = arrMemo[1]/1000f;

            // Integer division drops a trailing unpaired value.
            int length = (arrMemo.Length - 2) / 2;
            _TrapIds = new int[length];
            _TrapWeights = new int[length];

            for (int i = 0; i < length; i++)
            {
                _TrapIds[i] = arrMemo[i * 2 + 2];
                _TrapWeights[i] = arrMemo[i * 2 + 3];
            }

            //获取当前地图刷新陷阱的可能坐标点
            _trapPosX = null;
            _trapPosY = null;
            List<Assets.Scripts.com.game.utils.Tile.MapElementVo> bgs = MapParser.Instance.mapDataVo.getMapBackGroundVos();
            if (bgs != null)
            {
                _trapPosX = new float[bgs.Count];
                _trapPosY = new float[bgs.Count];
                for (int i = 0; i < bgs.Count;i++ ){
                    Assets.Scripts.com.game.utils.Tile.MapElementVo mev = bgs[i];
                    _trapPosX[i] = mev.x;
                    // The element's z coordinate is used as the trap's Y.
                    _trapPosY[i] = mev.z;
                }
            }
            _spwanStates.Clear();
		}


		public void execute()
		{
            // With no candidate positions nothing spawns, even while running.
            if (_trapPosX == null || _trapPosX.Length == 0) return; //没找到摆放陷阱的坐标点

            if (!_isRuning || UnityEngine.Time.time < _nextSpawnTime)
            {
                return;
            }

            SysMapVo thisMapVoegetM = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            // The listed map kinds never get random traps, although the spawn timer does not
            // advance.
            if (thisMapVoegetM.type == 1 ||
				thisMapVoegetM.type == 4 ||
				MapParser.Instance .IsPUBGMap ||
				MapParser.Instance .IsKingWarFinals ||
				MapParser.Instance .IsGuildPreBattleMap ||
                (thisMapVoegetM.type == 5 && thisMapVoegetM.subtype == 9))
            {
                return;
            }


            int num = AppMap.Instance.trapList.Count;

            if (num >= MAX_TRAP_NUM) return;
			

			int maxEachNum = _randomMaxNum;
			// Example: with 13 traps and batch size 5, i = 1 and 2 spawn, and i = 3 breaks because
			// 16 exceeds 15.
			for (int i = 1; i <= maxEachNum; i++)
			{
				if((num+i) > MAX_TRAP_NUM) break;

				int index = MathUtils.RandomByWeights(_TrapWeights);

				int p = GetRandomPos();
				if (p < 0) break;
                // Each trap in a batch is delayed 0.1 s more than the one before.
                TrapVo trapVo = new TrapVo()
				{
					Id = (uint)_TrapIds[index],
					X = _trapPosX[p],
					Y = _trapPosY[p],
					TrapId = (uint)_TrapIds[index],
					delay = 0.1f*(i-1)
				};
				DisplayCreater.CreateTrap(trapVo, true);

                // Marking the position keeps GetRandomPos from choosing it again until ClearState
                // or start frees it.
                _spwanStates.Add(_trapPosX[p] + "_" + _trapPosY[p],true);
			}

			_nextSpawnTime = UnityEngine.Time.time + _spawnInternal;	
		}

        /// <summary>
        /// 得到一个随机产生陷阱的坐标点
        /// </summary>
        private int GetRandomPos()
        {
            // Checking first that some position is free guarantees that the random retry loop
            // below terminates.
            bool hasFree = false;
            for (int i = 0; i < _trapPosX.Length && !hasFree; i++)
            {
                String k = _trapPosX[i] + "_" + _trapPosY[i];
                hasFree = !(_spwanStates.ContainsKey(k) && _spwanStates[k]);
            }
            if (!hasFree) return -1;

            int id = MathUtils.Random(0, _trapPosX.Length);
            String key = _trapPosX[id] + "_" + _trapPosY[id];

            // Keeps drawing until it finds an unmarked position; returns -1 above when none is free.
            while (_spwanStates.ContainsKey(key) && _spwanStates[key])
            {
                id = MathUtils.Random(0, _trapPosX.Length);
                key = _trapPosX[id] + "_" + _trapPosY[id];
            }
            return id;
        }



	}
}
