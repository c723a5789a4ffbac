/*
 * Drives the locally controlled player character on the map. Joystick and direction input become
 * short tile paths, and those paths are sent to the server through MapMode whenever the map needs
 * syncing. A path that arrives while movement is blocked is stored in cachePath and replayed by
 * Move once movement is allowed again. Update applies jump steering before the base update, then
 * catches the player on stairs during climbing jumps, handles clicks and swaps the fishing weapon.
 * The class also picks the revive or fail UI on death from the current map flags, auto-mounts
 * after a stretch of walking and reports stops and deaths to MapMode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using Assets.Scripts.com.u3d.bases.display.controler;
using com.game.manager;
using Assets.Scripts.com.game.manager;
using com.game.module.map;
using com.game.data;
using com.game.vo;
using Assets.Scripts.com.game.vo;
using com.u3d.bases.consts;
using com.game.Public.Confirm;
using PCustomDataType;
using com.game.module.effect;
using com.game.module.Task;
using com.game.utils;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module;
using com.game.module.fight.vo;
using com.game.module.fight;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.module.pubg;
using Com.Game.Module.Story;
using com.game;
using Com.Game.Module.FiveRefine;
using com.game.Public.Revive;
using Assets.Scripts.com.game.module.Fishing;
using Com.Game.Module.GoldHit;
using Com.Game.Speech;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game.sound;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.module.BloodTask;
using Assets.Scripts.com.game.module.VoidInvasion;
using com.game.module.main;
using com.game.module.hud;

namespace com.u3d.bases.display.character
{
	public class MeDisplay : RoleDisplay
	{
		/// <summary>
		/// Seconds of continuous walking without a mount, on a map that shows mounts, before
		/// CheckMount rides automatically; compared against a realtimeSinceStartup difference.
		/// </summary>
		const int MOUNT_TIME = 2;
		/// <summary>
		/// Last direction given to MoveByDirect, with 0 meaning none; StopMove resets it so the
		/// next input counts as a new direction and forces a path search and sync.
		/// </summary>
		private int moveDirect = 0;
		/// <summary>
		/// Tile x where the current jump started on stairs, or -1; Update uses it so a climbing
		/// jump does not snap back onto the stairs column it just left while still rising.
		/// </summary>
		private int stairsJumpStartX = 0;
		/// <summary>
		/// StopMove overwrites x and y on this one object before each send.
		/// </summary>
		private PPath mePath = new PPath();//注意只能new一次，不然有很严重的同步bug
		/// <summary>
		/// Path and callback requested while IsCanMove was false; a null path means empty, and as a
		/// struct field its methods update it in place.
		/// </summary>
		private CachePath cachePath;
		/// <summary>
		/// Real time when walking without a mount began; -1 means no walk is being timed.
		/// </summary>
		private float runStarTime;
		public Vector3 FollowTarget { get; set; }
		/// <summary>
		/// Real time of the last hit taken or explicit UpdateAttackTime call.
		/// </summary>
		public float AttackTime { get; private set; }
		/// <summary>
		/// Real time of the last directional input; SetHalfAi resets it to 0.
		/// </summary>
		public float MoveByDirectTime { get; private set; }
		/// <summary>
		/// Refreshed on every CheckTile call from the tile type just read.
		/// </summary>
		public bool IsSafe { get; private set; }
		/// <summary>
		/// -1 before any fishing check, 1 while the fishing weapon is worn, 0 after the original
		/// weapon was put back.
		/// </summary>
		private int fishState = -1;
		public ActionDisplay Target { get; set; }
		public bool ShowTips = false;//为了显示移动摇杆转功中不能操作的tips

		public MeDisplay()
            :base()
        {
            
        }

		/// <summary>
		/// The manager is created only when none exists, but controllers are registered on every
		/// call.
		/// </summary>
		protected override  void AddControlerMgr()
		{
			if (controlerMgr == null)
			{
				controlerMgr = new MeControlerMgr();
			}	
			ControlerMgr.AddContorlers(this);		
		}
		public override int Layer
		{
			get
			{
				return 3;
			}			
		}

		/// <summary>
		/// State 1 picks one effect id and any other value the other; when a mount is active the
		/// effect is lifted to the mount's height, so a mount 0.5 above the body gives a y offset
		/// of 0.5.
		/// </summary>
		public void ShowTransEffect(int state)
		{
			if (body != null)
			{
				Vector3 heightOffset = Vector3.zero;
				if (GoMount && GoMount.activeSelf)
				{
					heightOffset.y = (GoMount.transform.position - body.transform.position).y;
				}
				EffectMgr.Instance.CreateMainFollowEffect(state == 1? "11001": "11002", body, heightOffset, true, null, null, true, false, false, false, Priority.scene);
			}
		}



      
		public void UpdateJoystick(Vector2 v)
		{
			Mgr<MeControlerMgr>().UpdateJoystick(v);
		}

		/// <summary>
		/// Current input direction from the controller manager; 0 means no input, which the jump
		/// and idle logic treat as "leave as is".
		/// </summary>
		public int GetOperateDirect()
		{
			return Mgr<MeControlerMgr>().GetOperateDirect();
		}

		/// <summary>
		/// The hit time is stored before the base class reacts to the attack.
		/// </summary>
		public override void BeAttacked(ActionVo vo)
		{
					
			UpdateAttackTime();
			base.BeAttacked(vo);
		}
	
		/// <summary>
		/// Runs only in a scene and only when quality differs from curQ; wing, weapon and mount are
		/// reset only while attached to a parent, and storing curQ makes later calls no-ops until
		/// quality changes again.
		/// </summary>
		protected override void UpdateQuality()
		{
			if(isSence && !QualityMgr.Equals(curQ) )
			{
				bool qualityLow = false;
				bool updateByQuality = IsChangeShowState( Quality.all, out qualityLow );

                //显示羽翼
                if(GoWing != null && GoWing.transform.parent && updateByQuality)
                {
                    QualityMgr.SetQuality(GoWing, qualityLow);
                }
				//显示武器
				if(GoWeapon != null && GoWeapon.transform.parent && updateByQuality )
				{
                    QualityMgr.SetQuality(GoWeapon, qualityLow);
				}
				//显示坐骑
				if(GoMount != null && GoMount.transform.parent && updateByQuality )
				{
                    QualityMgr.SetQuality(GoMount, qualityLow);
				}
				//显示武器特效
				if(GoWeaponEffect != null && GoWeaponEffect.transform.parent != null && updateByQuality )
				{
					GoWeaponEffect.SetActive_EX(qualityLow);
				}
				curQ = QualityMgr.Q;
				
			}
		}


		public void UpdateAttackTime()
		{
			AttackTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// After the base fall, a position that is neither walkable nor a stop area is moved to the
		/// map's spawn point, or to the last tile when the map has none.
		/// </summary>
		override protected  void FallDown ()
		{
			base.FallDown ();
			Vector3 pos = transform.position;
			if(!MapParser.Instance.isCanMove(pos.x,pos.y) && !MapParser.Instance.IsStopArea(pos.x,pos.y))
			{
				MapElementVo vo = MapParser.Instance.bronPointVo;
				if(vo!=null)
				{
					SetTilePos(vo.tx,vo.ty);
				}
				else
				{
					SetTilePos(LastTx,LastTy);
				}
			}
		}

		/// <summary>
		/// 显示英雄功勋等级
		/// </summary>
		public void ShowRoleXunZhangEffect()
		{ 
			// Makes sure the fight title exists first, since the effect is placed at its position
			// with z set to 0, scaled to 0.2, put on the TopUI layer and destroyed one second
			// later.
			InitFightTitle();
			if(GoFightTitle != null)
			{
				BatchLoader.LoadUnit("Effect/Main/10045.assetbundle",null,delegate(GameObject go, Texture b, bool c)
				{
					if(go)
					{
						GameObject effectGo = go;
						Vector3 tempPos = GoFightTitle.transform.position;
						go.transform.position = new Vector3(tempPos.x,tempPos.y,0);
						go.transform.localScale = Vector3.one * 0.2f;
						NGUITools.SetLayer(go,LayerMask.NameToLayer("TopUI"));
						vp_Timer.In(1, delegate()
						{
							if(effectGo)
							{
								GameObject.Destroy(effectGo);
							}
						});
					}
				}); 
			}
		}

		public void StopAIAndMove(List<PPath> path, OnFinish call = null)
		{
			// Half AI is switched off first so it does not steer the character away from the given
			// path.
			SetHalfAi(false);
			MoveByPath(path, call, true);
		}

		public override void MoveByPath (List<PPath> path, OnFinish call = null, bool cutFirstPath = true)
		{
			// A queued skill is dropped so it does not fire after the move; cutFirstPath is not
			// used, because MoveMeByPath removes the first node itself.
			Mgr<MeControlerMgr>().ClearCacheSkill();
            MoveMeByPath(path,call);

        }

		public void ResetFindEnemyTime()
		{
			Mgr<MeControlerMgr>().ResetFindEnemyTIme();
		}

        /// <summary>
        /// When blocked, the path replaces any earlier cached one and the call stops. Otherwise the
        /// full path is sent to the server before its first node is dropped, so a three-node path
        /// is sent whole but walked as two; a single-node path is kept. The cache is then cleared
        /// so Move does not replay it.
        /// </summary>
        private void MoveMeByPath(List<PPath> path, OnFinish call = null, bool syn = true)
        {
			if(!IsCanMove)
			{
				cachePath.UpdateData(path, call);
				return;
			}
			if (MapParser.Instance.NeedSyn && path != null && syn) /// 队形地图不同步
            {
                MapMode.Instance.SendDisplayMovePath(path, (uint)this.Type, this.ID);
            }
            if (path != null && path.Count > 1)
            {
                path.RemoveAt(0);
            }
			cachePath.Clear();
            base.MoveByPath(path, call, false);
        }

	

		
		public void MoveByPoint(Vector3 v, int cut = 0, OnFinish callback = null)
		{
			// Route finding to the point is left to AutoRoad.
			com.game.autoroad.AutoRoad.intance.MoveDislayToTarget(this, v, cut, callback, false);
		}

        public void SetAIStateByMapId(uint mapId,bool needCheckDungeon = true)
        {
			// Below level 8 the AI state is left unchanged.
			if (MeVo.instance.Level < 8)
				return;
            SysMapVo mapMo = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
            if (MapMode.Instance.IsAutoAIMap((uint)mapMo.type))
            {
				if(needCheckDungeon)
				{
					// On auto-AI maps, half AI stays off for PVE dungeons and the wild death field
					// and is on elsewhere; for example a dungeon with PVE subtype gives false.
					// When needCheckDungeon is false it is on for every auto-AI map.
					SetHalfAi((mapMo.type != (uint)SysMapVo.MapType.dungeon || mapMo.subtype != (uint)SysMapVo.DungeonType.pve)  && !(mapMo.type == (int)SysMapVo.MapType.wild && mapMo.subtype == (int)SysMapVo.wildType.deathFiled) );
				}
				else
				{
					SetHalfAi(true);
				}
			}
            else
            {
                SetHalfAi(false);
            }
        }

		public void MoveByDirect(int direct, bool needSyn)
		{
			// No input is taken while getting ready to catch blood, and MoveByDirectTime is not
			// updated either.
			if (isReadyCatchBlood)
			{
				return;
			}
			MoveByDirectTime = Time.realtimeSinceStartup;
			bool newDirection = moveDirect != direct;
			if (newDirection)
			{
				moveDirect = direct;
				// A changed direction always syncs when the map needs syncing, whatever the caller
				// passed.
				needSyn = MapParser.Instance.NeedSyn;
			}
			if (IsCanMove)
			{
				// Any existing path is dropped so the new direction replaces it.
				ClearPath();
			
				int faceDirect = Directions.GetFaceDirect(direct);
				// While in the air, only the facing can change and only for west or east; steering
				// is left to Update.
				if (IsJumping)
				{
					if (faceDirect == Directions.WEST || faceDirect == Directions.EAST)
					{
						ChangeDirect(faceDirect);
					}
					return;
				}

				Vector3 pos = Position;
				if (faceDirect == Directions.WEST || faceDirect == Directions.EAST)
				{
					// On stairs, horizontal input does not turn the character.
					if (!MapParser.Instance.IsStairs(pos.x, pos.y))
					{
						ChangeDirect(faceDirect);
					}
				}
                bool synMove = false;
                if (!needSyn)
                {
                    // Even when the caller did not ask for a sync, one is made when there is no
                    // next node or the character is within 0.1 of it, that is, between steps.
                    synMove = nextMove == null || VectorUtils.Distance(pos.x, pos.y, nextMove.x, nextMove.y) < 0.1f;
                    if (synMove)
                    {
                        needSyn = MapParser.Instance.NeedSyn;
                    }
                }

				//没有指定移动，查找下移动点
                if (needSyn || newDirection || synMove || ActState != ActionMgr.WALK || ActState != 116)
				{
					// Forward tiles are looked up from the current position in the input
					// direction, with the current fight state passed along.
					List<PPath> path = VectorUtils.FindForwardTile(pos, direct, 7, ActionMgr.IsFightState(ActState));
				
					if (path.Count > 0)
					{
						MoveMeByPath(path, null, needSyn);
					}
				}
			
				// Walking onto a fall area starts a jump, which Jump turns into a jump down.
				if (MapParser.Instance.IsFallArea(pos.x, pos.y))
				{
					Jump();
				}
				
				// Manual input cancels any auto-road route.
				com.game.autoroad.AutoRoad.intance.ClearRoadPath();
			}
			else
			{
				// The tip appears once per ShowTips being set, and only while TransPowerMode is
				// hooked.
				if (TransPowerMode.Instance.IsHook && ShowTips)
				{				
					MessageManager.Show("传功中无法操作", MessageManager.ShowType.NORMAL);
					ShowTips = false;
				}
			}
		}


		public override bool IsCanMove
		{
			get
			{
				// Frozen, hooked by TransPowerMode or catching blood blocks movement on top of the
				// base rules.
				if (IsFrozen || TransPowerMode.Instance.IsHook || IsCatchingBlood)
				{
					return false;
				}
				return base.IsCanMove;
			}
		}

		override protected void Move(float deltaTime)
		{
            // A jump in progress keeps moving even when IsCanMove is false; the cached path is
            // replayed first, and if movement is still blocked MoveMeByPath caches it again.
            if (IsCanMove || IsJumping)
			{
				if(cachePath.HaveData())
				{
					MoveByPath(cachePath.path, cachePath.call, true);
				}
                base.Move(deltaTime);
            }
			else
			{
                StopMove();
			}
		}

		/// <summary>
		/// 是否跳攀状态
		/// </summary>
		public bool IsJumpAndClimb
		{
			get
			{
				float dir = GetOperateDirect();
				// True only while jumping with any north-pointing input.
				return IsJumping && (dir == Directions.NORTH || dir == Directions.NORTH_WEST || dir == Directions.NORTH_EAST);
			}
		}

		/// <summary>
		/// 多段跳跃或者空中操作
		/// </summary>
		public override void OnJumpMore()
		{
			// Only horizontal speed changes in the air; both jump kinds share MoveSpeed.
			int direct = GetOperateDirect();
			//大跳和小跳速度一样
			ChangeJumpXByDirect(direct);
		}

		/// <summary>
		/// Skipped during UPJUMP or with no input. For direction values 3, 7 and 8 vertical speed
		/// becomes jumpDownSpeed, but only where CanJumpDown allows it; any other nonzero direction
		/// sets JumpSpeed.
		/// </summary>
		void ChangeJumpYByDirect(int direct)
		{
			if (ActState == ActionMgr.UPJUMP)
			{
				return;
			}
			if (direct == 0)
			{
				return;
			}
			if (direct == 3 || direct == 7 || direct == 8)
			{
				if (MapParser.Instance.CanJumpDown(Position.x, Position.y))
				{
					jumpHelper.ChangeVy(jumpDownSpeed);
				}
			}
			else
			{
				jumpHelper.ChangeVy(JumpSpeed);
			}
		}
		/// <summary>
		/// 在空中下落和起跳使用
		/// </summary>
		/// <param name="direct"></param>
		void ChangeJumpXByDirect(int direct)
		{
			// East-pointing input sets vx to MoveSpeed and west-pointing input to -MoveSpeed; pure
			// north or south leaves vx unchanged.
			if (direct ==  0)
			{
				return;
			}

			if (direct == Directions.EAST || direct == Directions.NORTH_EAST || direct == Directions.SOUTH_EAST)
			{
				jumpHelper.ChangeVx(MoveSpeed);
			}
			else if (direct == Directions.WEST || direct == Directions.NORTH_WEST || direct == Directions.SOUTH_WEST)
			{
				jumpHelper.ChangeVx(-MoveSpeed);
			}
		}
		

		override public void Update(float deltaTime)
		{
			int direct = GetOperateDirect();

            // Position is saved before base.Update moves the character, so the stairs check covers
            // this frame's whole segment.
            Vector3 oldPos = Position;
            // Steering is applied before base.Update so it takes effect in the same frame.
            if (jumpHelper != null && jumpHelper.IsReayState())
			{			
				ChangeJumpXByDirect(direct);
				ChangeJumpYByDirect(direct);
			}
			base.Update (deltaTime);

			if (IsJumpAndClimb)
			{
				int checkTx;
				int checkTy;
                Vector3 nowPos = transform.position;
                if (VectorUtils.CheckStairs(oldPos.x, oldPos.y, nowPos.x, nowPos.y, out checkTx, out checkTy))
                {
					// Snaps onto the stairs tile when the jump did not start on stairs, crossed a
					// different column, or is now falling after leaving the ready state. For
					// example, starting on stairs at tx 12 and rising through tx 12 does not snap,
					// but falling back through it does.
					if (stairsJumpStartX < 0 || stairsJumpStartX != checkTx || (jumpHelper.CurVy <= 0 && !jumpHelper.IsReayState()))
					{
						SetTilePos(checkTx, checkTy);
						StopMove();
						jumpHelper.StopJump();

						StopClimbAction();
					}
				}

			}
			else
			{
				// Outside climbing jumps the start column is cleared.
				stairsJumpStartX = -1;
			}

			CheckHit();
			CheckFishState();
		}

		public void CheckHit()
		{
			// The click handler is called only when a hit is registered.
			if (!ClickEventHandler.IsHit())
			{
				return;
			}
			ClickEventHandler.Call();
		}

		public override void StopMove()
		{
			// Only acts while a step is in progress on the ground.
			if (nextMove != null && !IsJumping)
			{
				//如果卡住在某个中间，强制根据逻辑坐标拉正.
                if (!CanWalk)
                {
					// If stuck between tiles, a next node within one unit is snapped to; otherwise
					// the character goes back to the last walkable tile and curTx and curTy
					// follow, so the sync below reports that tile.
					if (Vector3.Distance(Position, new Vector3(nextMove.x, nextMove.y, 0)) < 1)
					{
						SetPos(nextMove.x, nextMove.y);
					}
					else
					{
					
							SetTilePos(LastWalkTx, LastWalkTy);
							curTx = LastWalkTx;
							curTy = LastWalkTy;
						
					}
                }

                if (MapParser.Instance.NeedSyn)
				{

					// The tile is converted to pixels for the server message.
					mePath.x = (ushort)TileConstant.ToCommonPiexls(curTx);
					mePath.y = (ushort)TileConstant.ToCommonPiexls(curTy);
					MapMode.Instance.SendRoleMovePath(mePath, (uint)this.Type, this.ID);
				}

				moveDirect = 0;
			}
			base.StopMove();
		}

	




		override public void Idel()
		{
			// Already standing means nothing to do.
			if (ActState == ActionMgr.STAND)
			{
				return;
			}
			int dir = GetOperateDirect();
			// Walking with any input other than none, north or south keeps walking, so holding a
			// horizontal or diagonal direction does not flicker to idle.
			if (dir == 0 || dir == Directions.NORTH || dir == Directions.SOUTH || ActState != ActionMgr.WALK)
			{	
				base.Idel();
			}
			
		}
     
		/// <summary>
		/// Checks run in order and only the TransPowerMode case shows a tip; fight states also
		/// forbid jumping.
		/// </summary>
		public bool IsCanJump(bool showTips = true)
		{
			if (TransPowerMode.Instance.IsHook)
			{
				if(showTips)
					MessageManager.Show("传功中不能操作", MessageManager.ShowType.NORMAL);
				return false;
			}
			if (BaseRoleVo.IsNoMove())
			{
				return false;
			}
			if (ActState == ActionMgr.UPJUMP)
			{
				return false;
			}
			if (IsCatchingBlood)
			{
				return false;
			}
			return !ActionMgr.IsFightState(ActState);
		}

		public void StopJump()
		{
			if(IsJumping)
			{
				jumpHelper.StopJump();
			}
		}

		public override void BreakAction()
		{
			// A jump is cancelled before the base action break.
			StopJump();
			base.BreakAction();
		}

		public void Jump()
        {
            // Ignored when jumping is forbidden, when dead, during a map change or while the map's
            // own player is getting ready to catch blood.
            if (!IsCanJump() || IsDie || MapParser.Instance.IsChange || AppMap.Instance.me.isReadyCatchBlood)
            {
                return;
            }
            // A second press in the air adds to the current jump instead of starting a new one.
            if (IsJumping)
            {
                //起跳状态叠加jump
                jumpHelper.AddJump();
                return;
            }
            int dir = GetOperateDirect();
            //默认为无水平位移速度
            float jumpSpeedX = 0;

            // Horizontal speed comes from the facing of the input: east gives MoveSpeed, west
            // gives -MoveSpeed, anything else 0.
            int faceDirect = Directions.GetFaceDirect(dir);           
			if (faceDirect == Directions.EAST)
			{
				jumpSpeedX = MoveSpeed;
			}
			else if (faceDirect == Directions.WEST)
			{
				jumpSpeedX = -MoveSpeed;
			}
			
			Vector3 pos = Position;
			// On a fall area the jump goes down with combo jumps allowed, and vertical speed is
			// locked so Update cannot change it.
			if (MapParser.Instance.IsFallArea(pos.x, pos.y))
			{
				JumpDown(jumpSpeedX, jumpDownSpeed, true);
				jumpHelper.CanUpdateYSpeed = false;
			}
			else if (dir == Directions.SOUTH || dir == Directions.SOUTH_EAST || dir == Directions.SOUTH_WEST)
			{
				JumpDown(jumpSpeedX, jumpDownSpeed, false);
			}
			else
			{			
				Jump(jumpSpeedX, JumpSpeed);					
			}

			// The stairs column is recorded for the catch logic in Update.
			if (MapParser.Instance.IsStairs(pos.x, pos.y))
			{
				ushort tx;
				ushort ty;
				GetTilePos(out tx, out ty);
				stairsJumpStartX = tx;
			}
			else
			{
				stairsJumpStartX = -1;
			}
		}

		public override void Sprint()
		{
			// MountMode dismounts before the sprint starts.
			Singleton<MountMode>.Instance.MountDown();
			base.Sprint();
		}

		override protected JumpHelper NewJumpHelper()
		{
			JumpHelper jumpHelper = base.NewJumpHelper();
			return jumpHelper;
		}

		bool IsJumpBusy
		{
			get
			{
				// Any nonzero jump helper action state counts as busy and blocks Jump and
				// JumpDown.
				return jumpHelper != null && jumpHelper.ActState != 0;
			}
		}

		override public void Jump(float vx, float vy)
		{
			if (IsJumpBusy)
				return;
			base.Jump(vx, vy);
		}

		override public void JumpDown(float vx, float vy, bool canCombjump = true)
		{
			if (IsJumpBusy)
				return;
			Vector3 pos = Position;
			// Where jumping down is not allowed, the call becomes an upward jump with JumpSpeed,
			// ignoring vy.
			if (!MapParser.Instance.CanJumpDown(pos.x, pos.y))
			{
				Jump(vx, JumpSpeed);
			}
			else
			{
				base.JumpDown(vx, vy,canCombjump);
			}
		}

		public float GetCDRateByGroup(uint group, ref int leftCd)
		{
			return Mgr<MeControlerMgr>().GetCDRateByGroup(group, ref leftCd);
		}
        
		public override  void SetHalfAi(bool value)
		{
			// The bottom UI is refreshed so the auto button matches the new state.
			Mgr<MeControlerMgr>().SetHalfAi(value);
			MainBottomView.Instance.UpdateAutoSystem();
			MoveByDirectTime = 0; //解决wasd 导致AI设置无效的bug
		}
		
		public void Initkill()
		{
			Mgr<MeControlerMgr>().IninSkillControl();
		}
		

		
		public void ReLoad()
		{
		}
		
        /// <summary>
        /// 主镜头速度
        /// </summary>
        public float MainCameraSpeed
        {
            get
            {
                // Base speed is 3. When falling faster than 5, it rises by half the excess: vy -9
                // gives 3 - (-4) * 0.5 = 5.
                if (IsJumping)
                {
                    float vy = jumpHelper.CurVy;
                    if (vy < -5)
                    {
                        return 3 -(vy + 5) * 0.5F;
                    }
                }
                return 3;
            }
        }
        override public void DoDeath()
        {			
			ushort tx;
			ushort ty;
			// The death tile is sent to the server before the base death runs.
			GetTilePos(out tx,out ty);	
			MapMode.Instance.SendRolePoint(tx, ty, false);
			base.DoDeath();
		}

		/// <summary>
		/// Left empty so the base jump direction adjustment is not applied.
		/// </summary>
		override protected void AdjustJumpDir()
		{
		}

       
		// 死亡
		override public void DeathCallBack(int type)
		{
			// Outside a story, a death sound plays and MapMode is told about the death.
			base.DeathCallBack(type);
            //播放死亡音效
            if (!MapMode.InStory)
            {
                SoundMgr.Instance.PlaySceneAudio("1006", false);
                MapMode.Instance.RoleDeath(MeVo.instance.Id);
            }
			// Map checks run in order and only the first match acts. This first group opens revive
			// with MapMode's revive count; most later branches pass 0 and the killer.
			if (MapParser.Instance.IsWildBoss
				|| MapParser.Instance.IsCrystal 
				|| MapParser.Instance.IsStarMaze 
				|| MapParser.Instance.IsMySticalFb 
				|| MapParser.Instance.IsConvoyMap 
				|| MapParser.Instance.IsCrossBoss
				|| MapParser.Instance.IsMPAKMap
				|| MapParser.Instance.IsBabelTower)
			{
                ReviveView.Instance.OpenView((int)MapMode.Instance.reviveNum, true, false, null);
            }
			else if (MapParser.Instance.IsVoidLordMap)
			{
				//魔神宝殿死亡复活
				ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
            else if (MapParser.Instance.IsGuildRobber)
            {
                //公会掠夺战死亡复活
                ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
            }
			else if (MapParser.Instance.IsWildLeaderMap)
			{
				//荒野首领
				ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
			else if(MapParser.Instance.IsFalseWildLeaderMap)
			{
				//伪荒野首领
				ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
			else if(MapParser.Instance.IsAdamTempleMap)
			{
				//伊甸圣殿
				ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
            else if (MapParser.Instance.isLoveCopy)
            {
                ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
            }
			else if (MapParser.Instance.IsPUBGMap)
			{
				// On the PUBG map, round 3 opens no revive view.
				if(PUBGMode.Instance.battleInfo.round != 3)
					ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
            else if (MapParser.Instance.IsGuildWar)
            {
                ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
            }
			else if (MapParser.Instance.isDragonBall)
			{
				DragonBallBattleView.Instance.Revive();
			}
			else if (MapParser.Instance.IsBossMap)
			{
				ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
			else if (MapParser.Instance.IsZorkDoorBoss)
			{
				ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
			}
            else if (MapParser.Instance.MapId == 37102)
            {
                //复活由AI派发指令
                return;
            }
            else if (MapParser.Instance.IsStarCraftMap)
            {
                ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
            }
            else if (MapParser.Instance.IsDevilsTowerMap)
            {
                //复活由服务器决定
                return;
            }
            else if(MapParser.Instance.IsDungeonTeamMap)
            {
                // Team maps offer revive only while their battle is not over.
                if(!DungeonTeamBattleView.Instance.IsOver)
                    ReviveView.Instance.OpenView((int)MapMode.Instance.reviveNum, false, true, MapMode.Instance.killer);
            }
            else if (MapParser.Instance.IsBloonTask)
            {
                if (!BloodTaskBattleView.Instance.IsOver)
                    ReviveView.Instance.OpenView((int)MapMode.Instance.reviveNum, false, true, MapMode.Instance.killer);
            }
            else if (MapParser.Instance.IsVoidInvasion)
            {
                VoidInvasionBattleView.Instance.Revive();
            }
            else if (MapParser.Instance.isRobberTreasure)
            {
                ReviveView.Instance.OpenView(0, true, false, MapMode.Instance.killer);
            }
			else if(FiveRefineMode.Instance.IsStrenStoneMap(MapParser.Instance.MapId) || TeamCopyMode.Instance.IsTeamCopyMap()
				|| MapParser.Instance.IsWildBoss 
				|| MapParser.Instance.IsCrystal 
				|| MapParser.Instance.IsStarMaze 
				|| MapParser.Instance.IsMySticalFb 
				|| MapParser.Instance.IsCrossBoss
				|| MapParser.Instance.IsMPAKMap
				|| MapParser.Instance.IsCrossTeamDuel
				|| MapParser.Instance.isChallengeScore)
            { }
            else
            {
				//任务不需要提示
				if(MapParser.Instance.MapId == 25001 
                    || MapParser.Instance.MapId == 97201
                    || MapParser.Instance.MapId == 0 
                    || MapParser.Instance.MapId == 62000
                    || MapParser.Instance.MapId == 97102
                    || MapParser.Instance.IsPVPMap
                    || MapParser.Instance.IsKingWarRank
                    || MapParser.Instance.IsPkRoom
                    || MapParser.Instance.IsConvoyMap
                    || MapParser.Instance.isBraveDuel)
                {
					// Among these maps, only map id 0 opens the fail panel.
					if(MapParser.Instance.MapId == 0)
					{
						//返回城市
						GoldHitMainView.Instance.OpenFailPannel(false);
					}
                }
				else
				{
					// All other maps may play speech 21, then open the copy fail view outside a
					// story and away from map 32.
					if (SpeechMgr.Instance.IsAssassinSpeech)
					{
						SpeechMgr.Instance.PlaySpeech(21);
					}
	                //剧情中不显示
	                if (!MapMode.InStory && MapParser.Instance.MapId != 32)
	                {
	                    CopyControl.Instance.OpenCopyFailView(2);
	                }
				}
			}
            // The killer is cleared so the next death does not reuse it.
            MapMode.Instance.killer = null;
		}

		public override void CheckMount()
		{
			// Fishing hides the mount instead of running the base mount check.
			if (ActionMgr.IsFishState(ActState))
			{
				SetMountVisible(false); //如果用钓鱼竿
			}
			else
			{
				base.CheckMount();
			}
			// Only without a mount is the walk timed; any other state resets the timer. For
			// example, walking from 10.0 rides at 12.0 outside a story.
			if (vo.MountId == 0)
			{
				if (ActState == ActionMgr.WALK && MapParser.Instance.IsShowMount)
				{
					if (runStarTime == -1)
					{
						runStarTime = Time.realtimeSinceStartup;
					}
				}
				else if (runStarTime != -1)
				{
					runStarTime = -1;
				}

				if (runStarTime != -1 && Time.realtimeSinceStartup - runStarTime >= MOUNT_TIME && !MapMode.InStory)
				{
					MountRide();
				}
			}
			else if (runStarTime != -1)
			{
				runStarTime = -1;
			}			
		}

		void MountRide()
		{
			Singleton<MountMode>.Instance.MountRide(false);
		}

		override protected void MountDown()
		{
			// MountMode is told to dismount only when the character has a mount.
			base.MountDown();
			if (vo.MountId != 0)
			{
				Singleton<MountMode>.Instance.MountDown();
			}
		}

		override protected byte CheckTile()
		{
			byte type = base.CheckTile();
			// IsSafe follows MapParser.IsTypeByVal with 8 on the tile type just read.
			IsSafe = MapParser.Instance.IsTypeByVal(type, 8);
			return type;
		}

		// 移除
		override public void Dispose()
		{
			base.Dispose();
			// The map's global player reference is cleared after base disposal.
			AppMap.Instance.me = null;
		}

        public override bool IsCheckObject()
        {
            return true;
        }

		public void SetTaskMonster(TaskMonsterVo vo)
		{
            (ControlerMgr as RoleControlerMgr).SetTaskMonster(vo);
		}
		 
		private void CheckFishState()
		{
			// Runs on fishing maps or when the player holds a fishing rod.
			if (MapParser.Instance.IsFishingMap || PlayerVo.IsFishingRod)
			{
				if (fishState == -1 || fishState == 0)
				{
					if (ActionMgr.IsFishState(ActState))
					{
						fishState = 1;
						// Entering a fish state puts on weapon 40001 as a fishing weapon, then
						// restores OrgWeaponId so the real weapon is remembered.
						uint old = vo.OrgWeaponId;
						ChangeWeapon(40001, false, true);
						vo.OrgWeaponId = old;
					}
				}
				else if (fishState == -1 || fishState == 1)
				{
					// Leaving the fish state forces the remembered weapon back on.
					if (!ActionMgr.IsFishState(ActState))
					{
						fishState = 0;
						ChangeWeapon(vo.OrgWeaponId, true);
					}
				}
			}
		}

		public void CancelCommonAttack()
		{
			Mgr<MeControlerMgr>().CancelCommonAttack();
		}

		/// <summary>
		/// Checks in order; the fishing check decides itself whether to show a tip.
		/// </summary>
		public bool CanOperate(bool showTip = false)
		{
			if (Singleton<TransPowerMode>.Instance.IsHook)
			{
				if (showTip)
					MessageManager.Show("传功中不能操作", MessageManager.ShowType.NORMAL);
				return false;
			}
			if (Singleton<FishingMode>.Instance.IsFishingState(showTip))
			{
				return false;
			}
			if (!Singleton<StoryMode>.Instance.StoryCanOperate && MapMode.InStory)
			{
				return false;
			}
			return true;
		}

		public override void ChangeWeapon(uint id, bool force = false, bool isFishWeapon = false)
		{
			// While fishing, a normal weapon change only stores the id in vo and leaves the model
			// alone, so CheckFishState puts that weapon on once fishing ends; force allows the
			// same id.
			if (ActionMgr.IsFishState(ActState))
			{
				if (isFishWeapon)
				{
					base.ChangeWeapon(id, force, isFishWeapon);
				}
				else
				{
					if (vo.WeaponId != id || force)
					{
						string old = vo.weaponUrl;
						vo.WeaponId = vo.OrgWeaponId = id;
					}
				}
			}
			else
			{
				base.ChangeWeapon(id, force, isFishWeapon);
			}
		}

        override public void InitGoName()
        {
            // Created once: a child named "name" under the pivot holds a HUD item of type Me
            // showing the character's name.
            if (GoName == null)
            {
                InitPivot();
                GameObject go = NGUITools.AddChild(pivot);
                go.transform.localPosition = Vector3.zero;
                go.name = "name";
				GoName = HudView.Instance.AddItem(GetVo().Name, go.transform, HudView.Type.Me, (int)BaseText.BaseFontType.ROLE_NAME);
            }
        }

	}
}

/// <summary>
/// Holds one pending path and callback for MeDisplay; a null path means empty.
/// </summary>
struct CachePath
{
	public List<PPath> path;
	public OnFinish call;

	public void Clear()
	{
		path = null;
		call = null;
	}
	public bool HaveData()
	{
		return path != null;
	}
	public void UpdateData(List<PPath> path, OnFinish call)
	{
		this.path = path;
		this.call = call;
	}
}
