/*
 * Queues server-sent NPC descriptions per map, keyed by the map id as a decimal string, and moves
 * them into the scene one at a time. addServerNpc and addInvasionNpc append NpcVo entries to a
 * map's list, and execute, called repeatedly after start, takes the head entry of the current
 * map's list at most once per delay. For that entry it either refreshes an existing display or
 * creates a new one. State and cooldown updates go to the live display when it exists;
 * UpdateNPCState otherwise edits the queued entry. stop clears every map's queue and halts
 * execute.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using System.Collections.Generic;
using com.u3d.bases.debug;
using System;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game;
using com.u3d.bases.display;
using com.game.autoroad;

namespace com.game.module.map
{

    public class NpcMgr : BaseMode<NpcMgr>
    {
        /// <summary>
        /// Time.time of the last dequeue attempt; execute compares it with delay to throttle.
        /// </summary>
        private float _beginTime = 0;

        /// <summary>
        /// Throttle in seconds: five queued NPCs on the current map take about 0.5 s of execute
        /// calls to appear.
        /// </summary>
        private float delay = 0.1f;
        private bool _isRuning = false;
        /// <summary>
        /// Holds only entries not yet turned into displays; execute removes each entry it
        /// processes.
        /// </summary>
        private IDictionary<string, IList<DisplayVo>> _serverNpcVoList;

        public NpcMgr()
        {
            _serverNpcVoList = new Dictionary<string, IList<DisplayVo>>();

        }

        public IDictionary<string, IList<DisplayVo>> ServerNpcVoList
        {
            get
            {
                return _serverNpcVoList;
            }
        }

        //npc vo类
        public void addInvasionNpc(ushort id, float x, float y, byte state, bool isBoss, uint cd)
        {
            // Type 201 makes NpcLoadCallback look up table data by NpcId instead of Id.
            NpcVo npcvo = new NpcVo() { Id = id, X = x, Y = y, isInvasionNpc = true, Invasionstate = state, isBoss = isBoss, endTime = cd, Type = 201 };
            PutInvasionNpcIntoServerNpcVoList(npcvo);
        }

        public void UpdateNPCState(string id, byte state)
        {
            // If the display does not exist yet, the state is written into the queued entry, which
            // is keyed by MeVo's map id, so the display gets it when created.
            ServerNpcDisplay serverNpc = AppMap.Instance.GetServerNpc(id);
            if (serverNpc == null)
            {
                uint mapId = MeVo.instance.mapId;
                IList<DisplayVo> voList = null;
                if (_serverNpcVoList.ContainsKey(mapId.ToString()))
                {
                    voList = _serverNpcVoList[mapId.ToString()];
                    for (int i = 0; i < voList.Count; i++)
                    {
                        // UInt64.Parse throws on a non-numeric id; every queued entry with this id
                        // is updated, since there is no break.
                        if (voList[i].Id == UInt64.Parse(id))
                        {
                            (voList[i] as NpcVo).Invasionstate = state;
                        }
                    }
                }
                return;
            }
  
            serverNpc.Invasionstate = state;
            // Nonzero state shows the challenge label and zero clears it.
            serverNpc.SetChallengeStateStr(state== 0 ? string.Empty : "挑战中...");
        }

        /// <summary>
        /// Re-queues the NPC at the display's current position. If the boss flag changed, the old
        /// display is removed first, so execute creates a new one. Otherwise execute finds the live
        /// display and refreshes it through DisplayCreater.UpdateInvasionNpc. ushort.Parse throws
        /// for ids above 65535.
        /// </summary>
        public void UpdateInvasionNpc(string id, byte state, bool isBoss)
        {
            ServerNpcDisplay serverNpc = AppMap.Instance.GetServerNpc(id);
            if (serverNpc == null)
            {
                return;
            }
            Vector3 v = serverNpc.gameObject.transform.position;
            if (serverNpc.isBoss != isBoss)
            {
                Singleton<NpcMgr>.Instance.RemoveNpc(id);
            }
            addInvasionNpc(ushort.Parse(id), v.x, v.y, state, isBoss, 0);
        }

        private void PutInvasionNpcIntoServerNpcVoList(NpcVo npcVo)
        {
            uint mapId = MeVo.instance.mapId;

            // The row for the current map supplies the monster id in both branches.
            SysMonsterInvasion dbtemp = BaseDataMgr.instance.GetDataById<SysMonsterInvasion>(mapId);
            if (!npcVo.isBoss)
            {
                npcVo.NpcId = dbtemp.monster;
                npcVo.ModelID = dbtemp.model.ToString();

                npcVo.ClothUrl = UrlUtils.npcModeUrl(npcVo.ModelID, 1);
                npcVo.Mapping = UrlUtils.npcMappingUrl(npcVo.ModelID, (int)dbtemp.print, 1);


                npcVo.NpcUseRoleMode = false;
                npcVo.Name = dbtemp.name;
            }
            else
            {
                npcVo.NpcId = dbtemp.monster;
                // Boss model, mapping print and name come from SysMiscClient row 1004: num[0][0],
                // num[0][1] and character[0][0].
                SysMiscClient db = BaseDataMgr.instance.GetDataById<SysMiscClient>(1004);
                npcVo.ModelID = db.num[0][0].ToString();

                npcVo.ClothUrl = UrlUtils.npcModeUrl(npcVo.ModelID, 1);
                npcVo.Mapping = UrlUtils.npcMappingUrl(npcVo.ModelID, (int)db.num[0][1], 1);


                npcVo.NpcUseRoleMode = false;
                npcVo.Name = db.character[0][0];
            }


            IList<DisplayVo> ilist = null;

            // The list for a map is created on first use.
            if (_serverNpcVoList.ContainsKey(mapId.ToString()))
            {
                ilist = _serverNpcVoList[mapId.ToString()];
            }
            else
            {
                ilist = new List<DisplayVo>();
                _serverNpcVoList.Add(mapId.ToString(), ilist);
            }


            ilist.Add(npcVo);

        }

        /// <summary>
        /// Only a live display is updated, so a cooldown sent before the display exists is not
        /// stored.
        /// </summary>
        public void UpdateInvasionNpcCD(string id, uint endTime)
        {
            ServerNpcDisplay serverNpc = AppMap.Instance.GetServerNpc(id);
            if (serverNpc != null)
            {
                serverNpc.cdEndTime = endTime;
            }
        }


        /// <summary>
        /// The caller supplies mapId, so entries can wait under another map until MapParser's
        /// current map matches it.
        /// </summary>
        public void addServerNpc(string mapId, uint id, uint npcId, float x, float y, uint enterNum, byte state)
        {
            NpcVo npcvo = new NpcVo() { Id = id, X = x, Y = y, Type = 201, Invasionstate = state };
            // An empty mapId discards the NPC.
            if (StringUtils.isEmpty(mapId)) return;
            IList<DisplayVo> serverNpcVo = null;
            if (_serverNpcVoList.ContainsKey(mapId))
            {
                serverNpcVo = _serverNpcVoList[mapId];
            }
            else
            {
                serverNpcVo = new List<DisplayVo>();
                _serverNpcVoList.Add(mapId, serverNpcVo);
            }
            SysNpcVo dbtemp = BaseDataMgr.instance.GetDataById<SysNpcVo>(npcId);

            npcvo.NpcId = npcId;
            npcvo.currEnterNum = enterNum;
            // The maximum entry count comes from the table's enter_num.
            npcvo.enterNumMax = (uint)dbtemp.enter_num;

            serverNpcVo.Add(npcvo);
        }

        /// <summary>
        /// Disposes the live display and removes the first queued entry with this id from the
        /// current map. With no live display it returns early, and queued entries stay.
        /// </summary>
        public void RemoveNpc(string id)
        {

            if (StringUtils.isEmpty(id))
            {
                return;
            }
            string mapId = MapParser.Instance.MapId.ToString();
            ServerNpcDisplay serverNpc = AppMap.Instance.GetServerNpc(id);
            if (serverNpc == null)
            {
                return;
            }
            serverNpc.Dispose();


            IList<DisplayVo> serverNpcVo = _serverNpcVoList.ContainsKey(mapId) ? _serverNpcVoList[mapId] : null;
            if (serverNpcVo == null)
            {
                return;
            }
            foreach (var item in serverNpcVo)
            {
                if (item.Id.ToString().Equals(id))
                {
                    // The break is needed: modifying the list inside foreach would make the next
                    // MoveNext throw InvalidOperationException.
                    serverNpcVo.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Type 200 NPCs bypass the queue. NpcLoadCallback then uses the vo Id as the table id.
        /// </summary>
        public void CreateNpc(uint id, float x, float y)
        {
            NpcVo npcVo = new NpcVo() { Id = id, X = x, Y = y, Type = 200 };
            DisplayCreater.CreateNpc(npcVo, NpcLoadCallback);
        }


        public void stop()
        {
            _isRuning = false;
            // Clears queues for all maps, not only the current one.
            _serverNpcVoList.Clear();
        }

        public void start()
        {
            // The guard keeps a repeated start from resetting _beginTime.
            if (_isRuning) return;
            _isRuning = true;
            _beginTime = Time.time;
        }

        //显示怪物
        public void execute()
        {
            if (!_isRuning) return;
            float currTime = Time.time;
            // Example: start at t=10.0 s; a call at 10.05 returns here, and a call at 10.1
            // proceeds.
            if (currTime - _beginTime < delay) return;
            try
            {
                // The timestamp is set before the work, so a failing entry still waits out the
                // throttle.
                _beginTime = currTime;

                string mapId = MapParser.Instance.MapId.ToString();
                IList<DisplayVo> serverNpcVo = _serverNpcVoList.ContainsKey(mapId) ? _serverNpcVoList[mapId] : null;
                if (serverNpcVo == null || serverNpcVo.Count < 1)
                {
                    return;
                }
                NpcVo npcVo = serverNpcVo[0] as NpcVo;
                // An existing display means the entry is only an update. Invasion entries refresh
                // the display and others are just dropped.
                if (AppMap.Instance.GetServerNpc(npcVo.Id.ToString()) != null)
                {

                    if (npcVo.isInvasionNpc)
                    {
                        DisplayCreater.UpdateInvasionNpc(npcVo);
                    }
                    serverNpcVo.Remove(npcVo);
                    return;
                }
                // Removal before creation means an exception during creation drops the entry
                // instead of retrying it every tick.
                serverNpcVo.Remove(npcVo);
                ServerNpcDisplay serverNpc = null;

                if (npcVo.isInvasionNpc)
                {
                    serverNpc = DisplayCreater.CreateInvasionNpc(npcVo);
                }
                else
                {
                    serverNpc = DisplayCreater.CreateServerNpc(npcVo, NpcLoadCallback);
                }

                AutoRoad.intance.CheckMoveToServerNPC(serverNpc);
            }
            catch (Exception e)
            {
                Log.error(this, "-execute() 添加怪物到场景出错,reason:" + e.StackTrace);
            }
        }

        /// <summary>
        /// Runs once a display has loaded. It sets up head info, task info, the arrow effect and
        /// the guild challenge label.
        /// </summary>
        public void NpcLoadCallback(BaseDisplay npcDisplay)
        {

            NpcDisplay display = npcDisplay as NpcDisplay;
            display.InitNpcHeadInfo();

            SysNpcVo sysNpcVo = BaseDataMgr.instance.GetNpcVoById(npcDisplay.GetVo().Id);

            // Type 201 server NPCs carry their table id in NpcId rather than Id.
            if (npcDisplay.Type==201)
            {
                sysNpcVo = BaseDataMgr.instance.GetNpcVoById(((NpcVo)npcDisplay.GetVo()).NpcId);
            }

            display.InitTaskInfo(sysNpcVo);

            //矿石争霸 矿石建筑显示绿色箭头特效
            display.SetJiantou(MapParser.Instance.IsMiningWarMap && !(Singleton<MiningWarMode>.Instance.finishTime > 1));

            // On the guild map with the robber event open, the vo's Invasionstate is reapplied
            // through UpdateNPCState to set the challenge label.
            if (npcDisplay is ServerNpcDisplay && MapParser.Instance.IsGuildMap && Com.Game.Module.Guild.GuildMode.Instance.RobberIsOpen)
            {
                UpdateNPCState(npcDisplay.ID.ToString(), (npcDisplay.GetVo() as NpcVo).Invasionstate);
            }
        }

    }
}
