/*
 * Drives the local player's automatic behaviour on top of RoleAIController. Unless the collect
 * view is showing, each Update runs these in order: the idle auto-fight check, the idle guard for
 * map 60020, the auto-task countdown, the pending fly task, out-of-combat regeneration and the NPC
 * dialog check, then the base AI. Half-auto changes are copied into BattleMode. CheckCanHalfAi
 * holds half-auto back briefly after joystick input or a roll. The static idletime is reset by any
 * action, so both idle checks count only unbroken stillness. UpdateOther syncs MP every 2 s, sends
 * monster damage every 0.5 s on synced maps and tries meditation at most once a minute.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.battle;
using com.game.module.test;
using com.game.module.main;
using com.u3d.bases.display;
using Com.Game.Module.Role;
using Com.Game.Module.LevelingPlace;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game.Public.Hud;
using Assets.Scripts.com.game.consts;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.map;
using com.game.module.Guide;
using com.game.autoroad;
using com.game.module.Meditation;
using com.u3d.bases.controller;
using com.game.module.fight.arpg;
using Com.Game.Module.SystemSetting;
using Assets.Scripts.com.game.module.main;
using com.game.module.Mall;
using com.game.module.NpcDialog;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
	public class MeAIController : RoleAIController
	{
		/// <summary>
		/// Real time a guide was last seen running; CheckViewOpen waits 0.5 s after it before
		/// opening a waiting NPC dialog.
		/// </summary>
		private float lastGuideTime = 0;
		// 主角AI
		private float _autoMoveTime = 0f;		// 上次移动移动的时间
		private float _roleHeiht = 0.0f;
		private float autoTime = 0.0f;
		public bool isidle = false;

		private List<SysMonsterPosVo> GuajiPos;
        
		/// <summary>
		/// Game time the player last acted. It is static and shared by AutomaticProtection and
		/// IsIdleAddTime, and each of them restarts it after acting.
		/// </summary>
		public static float idletime = 0;

        /// <summary>
        /// Real time before which the NPC distance check is skipped; it is set from the delay that
        /// CheckNpcDistance returns.
        /// </summary>
        private float NpcCheckTime;

        public MeAIController(ActionDisplay display)
			: base(display)
		{
            
		}

		public override void SetAi(bool value)
		{
			// After the base controller switches, the full-auto flag is copied into BattleMode.
			base.SetAi(value);
			Singleton<BattleMode>.Instance.IsAutoSystem = value;
		}

		// 处理手动挂机
        public void SetHalfAi2(bool value, bool updateValue = true)
        {
			// Unlike SetHalfAi, this keeps the task monster. With updateValue false the BattleMode
			// flag is left alone and only the half-auto status is hidden.
			base.SetHalfAi(value);
            if (updateValue)
            {
                Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
            }
            else {
                Singleton<BattleView>.Instance.HideHalfAiStatus();
            }
        }

        public override void SetHalfAi(bool value)
        {
            base.SetHalfAi(value);

            // Turning half-auto off also drops the task monster target before the new state is
            // stored.
            if (!value)
            {
                SetTaskMonster(null);
            }
            Singleton<BattleMode>.Instance.IsHalfAutoSystem = value;
        }

        /// <summary>
        /// Game time of the latest joystick direction seen by CheckCanHalfAi; half-auto waits
        /// HALFAI_MOVE_DELAY after it.
        /// </summary>
        private float _lastPressedTime = 0;
        private const float HALFAI_MOVE_DELAY = 0.6f;		// 手动挂机、移动0.6秒后才回到自动

        /// <summary>
        /// Game time of the latest roll, set by DoRollRecord; half-auto waits HALFAI_ROLL_DELAY
        /// after it.
        /// </summary>
        private float _lastRollTime = 0;
        private const float HALFAI_ROLL_DELAY = 1.3f;       // 手动挂机、翻滚后1.3秒回到自动

        public void DoRollRecord()
        {
            _lastRollTime = Time.time;
        }

		public override void Update(float deltaTime)
		{
            // 临时特殊处理
            if (Singleton<CollectView>.Instance.IsShow)
            {
                // Returning here pauses all player automation, including the base AI update.
                return;
            }
	        IsIdleAddTime();
			AutomaticProtection();//自动保护
			CheckAutoTask();
			CheckFlayTask();
            CheckRecoverHpMp();
            CheckViewOpen();
            base.Update(deltaTime);
            if (Time.realtimeSinceStartup >= NpcCheckTime)
            {
                // The check reschedules itself: its return value is the wait in seconds until the
                // next check.
                NpcCheckTime = Time.realtimeSinceStartup + AppMap.Instance.CheckNpcDistance();
            }
		}

		/// <summary>
		/// Runs a pending fly task once the player is on its map within 2 tiles of tx and ty. The record
		/// is cleared right after DoTask, so the task runs only once.
		/// </summary>
		private void CheckFlayTask()
		{
			if (TaskUtil.taskFlyVo.task != null)
			{
				ushort posX, posY;
				display.GetTilePos(out posX, out posY);
				// Each axis is checked separately, so any tile in the 5x5 square around tx, ty
				// counts; with tx 10, posX 8 to 12 passes.
				if(MapParser.Instance.MapId == TaskUtil.taskFlyVo.mapId&&
					Math.Abs(posX-TaskUtil.taskFlyVo.tx)<=2&&
					Math.Abs(posY-TaskUtil.taskFlyVo.ty)<=2)
				{
					TaskUtil.DoTask(TaskUtil.taskFlyVo.task);
					TaskUtil.taskFlyVo.Clear();
				}
			}
		}

		/// <summary>
		/// Real time of the last force regeneration tick, first set when the controller is built.
		/// </summary>
		float tf = Time.realtimeSinceStartup;//人物的生命自动回复

        private void CheckRecoverHpMp()
        {
			// Regeneration runs only on maps that are not synced, solo or king war. Force ticks
			// every 3 s of real time. HP and MP tick once 3 s have passed since the attack time,
			// and each tick restarts that timer.
			if (!MapParser.Instance.NeedSyn && !MapParser.Instance.IsSoloMap && !MapParser.Instance.IsKingWarMap)
			{	
				float sumTime = Time.realtimeSinceStartup - (display as MeDisplay).AttackTime;

				if (Time.realtimeSinceStartup - tf >= 3)
				{
					tf = Time.realtimeSinceStartup;
					ulong val = 0;
					// A dead player (CurHp 0) gains nothing.
					if (display.BaseRoleVo.CurForce < display.BaseRoleVo.Force && display.CurHp != 0)
					{
						
						val = display.BaseRoleVo.GetAttrValueById(PropertyConst.force_restore);
						if (val > 0)
						{
							ulong tempVal = display.BaseRoleVo.CurForce + val;
							
							// The total is capped at the maximum: CurForce 95, Force 100 and
							// restore 10 give 105, which is cut to 100.
							if (tempVal > display.BaseRoleVo.Force)
							{
								tempVal = display.BaseRoleVo.Force;
								val = tempVal - display.BaseRoleVo.CurForce;
							}
							display.BaseRoleVo.CurForce = (uint)tempVal;
						}
					}
				}

				// MeSkillControler.CheckDmage also restarts the attack time when the player is
				// hit, so taking hits delays HP and MP regeneration.
				if (sumTime >= 3)
				{
					ulong val = 0;
					(display as MeDisplay).UpdateAttackTime();
					if (display.CurHp < display.MaxHp && display.CurHp != 0)
					{
						val = display.BaseRoleVo.GetAttrValueById(PropertyConst.recover_hp);
						if (val > 0)
						{
							ulong tempVal = display.CurHp + val;
							
							// After capping, val shrinks to the amount actually gained so the
							// floating text is right: CurHp 950, MaxHp 1000 and recover 80 give
							// 1000 and show 50.
							if (tempVal > display.MaxHp)
							{
								tempVal = display.MaxHp;
								val = tempVal - display.CurHp;
							}
							display.BaseRoleVo.CurHp = tempVal;
							//飘字效果!
							HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, HeadInfoItemType.HP, val.ToString(), 1, 4, 1f, 1f, 32, false, false, 0L, false, -8);
						}
					}
					if (display.BaseRoleVo.CurMp < display.BaseRoleVo.Mp && display.CurHp != 0)
					{
						val = display.BaseRoleVo.GetAttrValueById(PropertyConst.recover_mp);
						if (val > 0)
						{
							ulong tempVal = display.BaseRoleVo.CurMp + val;
							
							// The same cap and gain adjustment as for HP, applied to MP.
							if (tempVal > display.BaseRoleVo.Mp)
							{
								tempVal = display.BaseRoleVo.Mp;
								val = tempVal - display.BaseRoleVo.CurMp;
							}
							display.BaseRoleVo.CurMp = (uint)tempVal;
							//飘字效果!
							HeadInfoItemManager.Instance.ShowHeadInfoByTarget(display, HeadInfoItemType.MP, val.ToString(), 1, 4, 1f, 1f);
						}					
					}
				}
			}
        }

        protected override bool CanUseAi()
        {
            // AI stays off for 1 s of real time after the player moves by direction, then the base
            // rules decide.
            if (Time.realtimeSinceStartup - (display as MeDisplay).MoveByDirectTime < 1f)
            {
                return false;
            }
            return base.CanUseAi();
        }

		private const int levelingPlaceIdleTime = 180;

		private void AutomaticProtection()
		{
			// On this map, 180 s of game time with ActState 0 clears the task monster, reapplies
			// half-auto with its current BattleMode value, refreshes the bottom view and restarts
			// the timer.
			if (MeVo.instance.mapId == 60020)//是否在野外练级地图
			{
				if (display.ActState != 0)
				{
					idletime = Time.time;
				}
				else if(Time.time-idletime >= 180)
				{
					SetTaskMonster(null);
					SetHalfAi(Singleton<BattleMode>.Instance.IsHalfAutoSystem);
					Singleton<MainBottomView>.Instance.UpdateAutoSystem();
					idletime = Time.time;
				}
			}
		}

		private float timer = 0f;
		/// <summary>
		/// Seconds of stillness (300) before IsIdleAddTime acts.
		/// </summary>
		private float idletimeall = 300f;

		//处理自动挂机
		private void IsIdleAddTime()
		{		
			//判断是否开启自动战斗
			if (Singleton<SystemSettingMode>.Instance.sysAutomaticallyAI)
			{
				// Any action or open view restarts the idle timer.
				if (display.ActState != 0 || ViewManager.hasOpen)
				{
					idletime = Time.time;
				}
				else
				{
					// This acts after 300 s still, at level 151 or above, when half-auto is off
					// and the current map's type is wild.
					if(Time.time - idletime >= idletimeall && MeVo.instance.Level >= 151 && MeVo.instance.Level >= 8 && !Singleton<BattleMode>.Instance.IsHalfAutoSystem && BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId).type == (int)SysMapVo.MapType.wild)
					{
						// With leveling time left, the idle timer restarts first so this does not
						// fire again next frame; then the player leaves any team and changes scene
						// to map 60020.
						if (Singleton<LevelingPlaceMode>.Instance.Levelmsg != null && Singleton<LevelingPlaceMode>.Instance.Levelmsg.time >0)
				        {             
							idletime = Time.time;
							//在队伍中时 队员打自己不会打退队
							if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
							{
								Singleton<TeamControl>.Instance.QuitTeam();
							}

							Singleton<MapMode>.Instance.changeScene(60020u,false,0f,0f,0,null,false,false,true);
							return;							
						}
				        else
				        {

							SysMonsterPosVo vo = null;
							if (GuajiPos != null) {
								// The last entry whose mon_lvl is at or below the player's level
								// wins, and the loop stops at the first higher one, so the list
								// must be in ascending mon_lvl. With levels 10, 20 and 30, a
								// level-25 player gets the 20 entry.
								for (int i = 0; i < GuajiPos.Count; i++)
								{
									if (MeVo.instance.Level >= GuajiPos[i].mon_lvl)
									{
										vo = GuajiPos[i];
									}
									else
									{
										break;
									}
								}
							}

							if(vo != null)
							{
								// Half-auto is switched on in the arrival callback, once the path
								// is done. Without a matching entry it is switched on at once. It
								// is off here, so the negation turns it on.
								AutoRoad.intance.moveTo(new RunPathVo(vo.map, vo.pos[0], vo.pos[1], string.Empty, string.Empty,1), delegate(BaseDisplay a) 
								{
									//处理自动状态 
									SetTaskMonster(null);
									SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
									Singleton<MainBottomView>.Instance.UpdateAutoSystem();
								}
								,false);
							}
							else
							{
								//处理自动状态 
								SetTaskMonster(null);
								SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
								Singleton<MainBottomView>.Instance.UpdateAutoSystem();
							}
				        }
					}
				}
			}
		}

        private void CheckViewOpen()
        {
            // Below level 60, while moving (ActState 1) without half-auto, waiting feature-open
            // views are checked at once, and movement stops if one opened.
            if (MeVo.instance.Level < 60 && !isHalfAi && display.ActState == 1)
            {
                ViewManager.CheckOpenStateTaskImmediately();
                if (ViewManager.hasOpen)
                {
                    display.StopMove();
                }
            }

			bool inGuide = GuideScriptManager.Instance.IsInGuide;
			if(inGuide)
			{
				lastGuideTime = Time.realtimeSinceStartup;
			}

            // A waiting NPC dialog opens only when no mall, feature-open run, view or guide is
            // active, and at least 0.5 s after a guide was last seen.
            if (!Singleton<MallMainView>.Instance.IsOpened && !FunOpenMgr.Instance.IsRunning && !ViewManager.hasOpen && !inGuide && Time.realtimeSinceStartup - lastGuideTime > 0.5f)
            {
                bool showNext = Singleton<NpcDialogModel>.Instance.OpenWaitNpc();
            }
        }

        /// <summary>
        /// Set by ResetFindEnemyTime; it lets one CheckCanHalfAi pass ignore joystick direction and
        /// is cleared when that check succeeds.
        /// </summary>
        private bool ClickAutoFight;

		public void ResetFindEnemyTime()
        {
			// Clearing both timestamps removes the move and roll delays, so auto fight can start
			// at once.
			_lastRollTime = 0;
            _lastPressedTime = 0;
            ClickAutoFight = true;
        }

        public void ResetAutoTaskTime(float time = 0)
        {
            autoTime = Time.time;
        }
        /// <summary>
        /// Seconds of waiting before the auto task search starts; with a view open it is 60 and all
        /// views are closed first, otherwise 15.
        /// </summary>
        private const byte OPENVIEW_AUTO_TIME = 60;
        private const byte NONE_OPENVIEW_AUTO_TIME = 15;
        private bool havOpen = false;
        private void CheckAutoTask()
        {
            if (MeVo.instance.Level < 0)
            {
                if (MapParser.Instance.IsMirrorCopy) // 镜像中不自动寻路
                    return;
                if (Input.GetMouseButtonDown(0))
                {
                    ResetAutoTaskTime(0);
                }
                
				int actState = display.ActState;
                // 动作中便不跑
                if (isHalfAi || actState != 0)
                {
                    // Any action or half-auto sets autoTime to 0, and the next eligible frame
                    // restarts the countdown from now.
                    autoTime = 0;
                    return;
                }
                int mapType = MapParser.Instance.MapVo.type;

                // Only map types 1 and 4 count, outside story, the first map and shown guides.
                if ((mapType != 1 && mapType != 4) || (MapMode.InStory || MapParser.Instance.IsFirstMap || Singleton<GuideModel>.Instance.IsShowGuide))
                {
                    ResetAutoTaskTime(0);
                    return;
                }
                if (autoTime == 0)
                {
                    ResetAutoTaskTime(0);
                }
                else if (ViewManager.hasOpen)
                {
                    // A change in whether a view is open restarts the countdown.
                    if (havOpen != ViewManager.hasOpen)
                    {
                        ResetAutoTaskTime(0);
                        havOpen = ViewManager.hasOpen;
                    }
                    if (Time.time - autoTime >= OPENVIEW_AUTO_TIME)
                    {
                        ViewManager.CloseAllView(false, null);
                        AutoTask();
                    }
                }
                else
                {
                    if (havOpen != ViewManager.hasOpen)
                    {
                        ResetAutoTaskTime(0);
                        havOpen = ViewManager.hasOpen;
                    }
                    if (Time.time - autoTime >= NONE_OPENVIEW_AUTO_TIME)
                    {
                        AutoTask();
                    }
                }
            }
        }

        private void AutoTask()
        {
            // The countdown restarts before the search, so each wait period leads to at most one
            // search.
            ResetAutoTaskTime(0);
            Singleton<TaskModel>.Instance.AutoFindTask(true);
        }

        protected override bool CheckCanHalfAi()
        {
            // A joystick direction blocks half-auto and restarts the move delay unless
            // ClickAutoFight is set. Otherwise half-auto waits 0.6 s after the last direction and
            // 1.3 s after a roll; a roll at 10.0 s blocks it until 11.3 s.
            if((display as MeDisplay).GetOperateDirect() != 0 && !ClickAutoFight)
            {
                _lastPressedTime = Time.time;
                return false;
            }

            if (Time.time - _lastPressedTime < HALFAI_MOVE_DELAY)
                return false;
            if (Time.time - _lastRollTime < HALFAI_ROLL_DELAY)
                return false;
            ClickAutoFight = false;

            return true;
        }

        public static void ResetSleepTime()
        {
            // Restarts the one-minute meditation wait in UpdateOther; because it is static, any
            // caller can postpone it.
            sleepTime = Time.time;
        }

		float updateTime = 0;
		float sendMonHurtTime = 0;
		private static float sleepTime;

        public override void UpdateOther()
        {
            if (Time.time > updateTime)
            {
                updateTime = Time.time + 2f;
                // MP is synced only when it changed since the last 2 s check.
                if (lastmp != MeVo.instance.CurMp)
                {
                    lastmp = MeVo.instance.CurMp;
                    Singleton<RoleMode>.Instance.SyncMpChange();
                }

            }

            if (MapParser.Instance.NeedSyn && Time.time > sendMonHurtTime)
            {
                sendMonHurtTime = Time.time + 0.5f;
                Singleton<SkillMode>.Instance.SendMonHurt();
            }

            // Once a minute, at level 24 or above with meditation not full, meditation starts on a
            // city map if not already meditating and function 20004 is open. The timer restarts
            // even when meditation does not start.
            if (Time.time - sleepTime > 60f && MeVo.instance.Level >= 24 && !MeditationMode.IsFull)
            {
                ResetSleepTime();
                if (MapControl.isCityMap && !Singleton<MeditationMode>.Instance.IsOnMeditation && GameConfig.isFuncOpen(20004))
                {
                    Singleton<MeditationControl>.Instance.CallStartMeditation();
                }
            }
        }

        public override void InitControler()
        {
            base.InitControler();
            // Starting idletime now keeps the idle checks from firing right after init.
            idletime = Time.time;
            var boxColl = display.transform.GetComponentInChildren<BoxCollider>();
            if (boxColl != null)
                _roleHeiht = boxColl.size.y;

            // The monster position list that IsIdleAddTime searches for a training spot.
            GuajiPos = BaseDataMgr.instance.GetDataListByType<SysMonsterPosVo>();
        }
		
		private uint lasthp;
		private uint lastmp;
		private Dictionary<ulong, uint> petHpDic = new Dictionary<ulong, uint>();
	}
}
