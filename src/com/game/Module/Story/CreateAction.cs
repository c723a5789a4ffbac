/*
 * Holds the actor, movement and world-changing steps of a story script, each parsed from an XML
 * node and then run. CreateAction spawns a monster, NPC, trap or skill drop by resource type,
 * gives it a runtime id, then attaches, turns and schedules removal of its display; Clear undoes
 * the spawn through Remove. FindMonsterAction and FindNpcAction reuse CreateAction only to bind a
 * createId to an actor already on the map, so later steps that look up that createId get its
 * MonsterId. MoveAction, JumpMoveAction, LineMoveAction and DropAction move actors and report
 * completion through Finish or the CanInterrupt getter. The remaining actions change time scale,
 * map tiles, parenting, task state or the saved story point.
 */
using System;
using com.game.module.test;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.game.vo;
using com.u3d.bases.display.controler;
using com.game;
using com.u3d.bases.controller;
using Com.Game.Module.Manager;
using System.Collections.Generic;
using com.u3d.bases.display;
using UnityEngine;
using System.Collections;
using com.game.manager;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game.utils;
using com.u3d.bases.debug;

namespace Com.Game.Module.Story
{
	/// <summary>
	/// 查找怪物
	/// </summary>
	public class FindMonsterAction : CreateAction
	{
		
		/// <summary>
		/// Sets the resource type to monster so IsMonster and MonsterId behave as for a spawned
		/// monster, without spawning anything.
		/// </summary>
		public override void ParseNode (XMLNode node)
		{
			resourceType = RESOURCE_MONSTER;
			createId = GetString(node.GetNode("a1>0"));
			sysRoleId = uint.Parse(GetString(node.GetNode("a2>0")));
		}
		
		public override void Run ()
		{
			try {
				// Takes the first monster whose config id matches. If none matches, monsterId
				// keeps its earlier value, and any exception is only logged.
				foreach(MonsterDisplay monster in AppMap.Instance.monsterList){
					if(monster.SysMonsterVo.id == sysRoleId){
						monsterId = MonsterVo.long2int(monster.GetVo().Id);
						break;
					}
				}
			}catch(Exception e){
				Log.error (this, e.Message + e.StackTrace);
			}
		}

		/// <summary>
		/// Left empty so that clearing does not run CreateAction.Remove, and the found monster
		/// stays on the map.
		/// </summary>
		public override void Clear ()
		{

		}
	}

	/// <summary>
	/// 查找NPC
	/// </summary>
	public class FindNpcAction : CreateAction
	{
		public override void ParseNode (XMLNode node)
		{
			resourceType = RESOURCE_NPC;
			createId = GetString(node.GetNode("id>0"));
			sysRoleId = uint.Parse(GetString(node.GetNode("npcId>0")));
		}
		
		public override void Run ()
		{
			try {
				// If no NPC with this config id exists, the call on npcD throws. The catch logs
				// it, and monsterId is left unchanged.
				NpcDisplay npcD = AppMap.Instance.GetNpcDisplay(sysRoleId);
				monsterId = (uint)npcD.GetVo().Id;
			}catch(Exception e){
				Log.error (this, e.Message + e.StackTrace);
			}
		}

		public override void Clear ()
		{
		}
	}
	
	/// <summary>
	/// 创建动画
	/// </summary>
	public class CreateAction : BaseAction
	{
		public bool isGlobal;
		/// <summary>
		/// Set when ParseNode finds this createId already registered; in that case the existing
		/// display is moved instead of a new one being spawned.
		/// </summary>
		public bool isRepeatCreate;

		protected string createId;

		private float targetX;
		private float targetY;
		protected string resourceType;
		private int dir;
		/// <summary>
		/// Config id of the thing to spawn. Monsters and NPCs fold it into the runtime id, while
		/// traps and skill drops use it directly.
		/// </summary>
		protected uint sysRoleId;
		private bool isAI;
		private bool followMe;

		/// <summary>
		/// The display this action created, used by the attach, direction, removal and NoBeFind
		/// steps in Run.
		/// </summary>
		public BaseDisplay display;
		
		protected const string RESOURCE_NPC = "npc";
		protected const string RESOURCE_MONSTER = "monster";
		protected const string RESOURCE_MONSTER_AI = "monsterAI";
		protected const string RESOURCE_TRAP = "trap";
		protected const string RESOURCE_SKILL = "skill";
		
		private string attachId;
		private string attachPos;
		
		/// <summary>
		/// Shared by every CreateAction. Each read of MonsterCreatedNo increments it first, so the
		/// first value is 1 and no two reads return the same number.
		/// </summary>
		private static uint _monsterCreatedNo;
		private uint MonsterCreatedNo
		{
			get
			{
				_monsterCreatedNo ++;
				return _monsterCreatedNo;
			}
		}
		
		/// <summary>
		/// String form of the runtime id, which is the key passed to AppMap.GetMonster and
		/// MonsterMgr.RemoveMonster.
		/// </summary>
		public string MonsterId
		{
			get
			{
				return monsterId.ToString();
			}
		}

		public string CreateId
		{
			get
			{
				return createId;
			}
		}

		public uint SysRoleId
		{
			get
			{
				return sysRoleId;
			}
		}

		public bool IsMonster
		{
			get
			{
				// After a full ParseNode, monsterAI has already been rewritten to monster, so in
				// practice the second test matters only when resourceType is set elsewhere.
				return RESOURCE_MONSTER == resourceType || RESOURCE_MONSTER_AI == resourceType;
			}
		}
		
		private float rotation;
		private float delayRemove;
		public bool delayCreate;
		protected uint monsterId;
		
		public override void ParseNode (XMLNode node)
		{
			createId = GetString(node.GetNode("a2>0"));
			GameUtils.ParsePoint(out targetX, out targetY, GetString(node.GetNode("a5>0")));
			delayRemove = Convert.ToSingle(GetString(node.GetNode("a9>0")));
			delayCreate = Convert.ToBoolean(GetString(node.GetNode("a8>0")));
			
			// Turns the parsed tile coordinates into world units at the tile centre. For example,
			// tile (10, 4) becomes ((10.5)*0.2, (4.5)*0.2) = (2.1, 0.9).
			targetX = (targetX + 0.5f) * 0.2f;
			targetY = (targetY + 0.5f) * 0.2f;

			attachId = GetString(node.GetNode("a10>0"));
			attachPos = GetString(node.GetNode("a11>0"));

			// A createId that is already registered means a repeat creation. The existing display
			// is moved and reattached, and the method returns before type, id, direction and
			// rotation are read, so those fields keep their defaults.
			CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(createId);
			if (action != null)
			{
				BaseDisplay disp = GetDisplay(createId);
				if (disp != null)
				{
					disp.SetPos(targetX, targetY);
					CheckAttach(disp);
				}
				isRepeatCreate = true;
				return;
			}
			
			resourceType = GetString(node.GetNode("a1>0"));
			string sysRoleIdStr = GetString(node.GetNode("a3>0"));
			// A comma list gives one id per job, indexed from job 1. With "101,102,103", job 2
			// picks 102, while job 0 or a job past the end of the list falls back to the first
			// entry.
			if (sysRoleIdStr.Contains(","))
			{
				string[] ids = sysRoleIdStr.Split(',');
                // 需要自动识别职业 来读 职业
                int myjob = AppMap.Instance.me.GetJob();
				if (ids.Length >= myjob && myjob > 0)
				{
                    sysRoleId = uint.Parse(ids[myjob - 1]);
				}
				else
				{
					sysRoleId = uint.Parse(ids[0]);
				}
			}
			else
			{
				sysRoleId = Convert.ToUInt32(sysRoleIdStr);
			}

			isGlobal = Convert.ToBoolean(GetString(node.GetNode("a7>0")));
			dir = Convert.ToInt32(GetString(node.GetNode("a6>0")));
			rotation = Convert.ToSingle(GetString(node.GetNode("a12>0")));
			
			// AI monsters are spawned as plain monsters with isAI set. That flag makes
			// CreateMonster load config stats and makes Remove leave them in place.
			if (resourceType == RESOURCE_MONSTER_AI)
			{
				isAI = true;
				resourceType = RESOURCE_MONSTER;
			}
			// Global creations that are not delayed spawn right away during parsing; all others
			// wait until Run is called.
			if (isGlobal && !delayCreate)
			{
				Run();
			}
		}
        /// <summary>
        /// Spawns by resource type, with any unrecognised type treated as an NPC, then applies
        /// attach, direction and delayed removal to the new display. Any exception, such as a null
        /// display, is logged with its stack trace and skips the remaining steps.
        /// </summary>
        public override void Run()
        {
			try {
				if (IsMonster)
				{
					CreateMonster();
				}
				else if (resourceType == RESOURCE_SKILL)
				{
					CreateDropDisplay();
				}
				else if (resourceType == RESOURCE_TRAP)
				{
					CreateTrap();
				}
				else
				{
					CreateNpc();
				}
				CheckAttach();
				ChangeDir();
				CheckRemove();
				display.NoBeFind = true;
			}catch(Exception e){
				Log.error (this, "CreateAction error, exception is: " + e.StackTrace);
			}
		}
		
		private void CheckRemove()
		{
			// The timer reads the display field when it fires, so it disposes whatever display
			// this action holds at that moment.
			if (display != null && delayRemove > 0)
			{
				vp_Timer.In(delayRemove,
				            delegate()
				            {
					            if (display != null)
					            {
						            display.Dispose();
				                }
				            });
			}
		}
		
		private void ChangeDir()
		{
			if (display != null)
			{
				// A dir or rotation of 0 means leave it unchanged. Rotation overwrites only the x
				// Euler angle and keeps y and z.
				if (dir != 0)
				{
					display.ChangeDirect(dir);
				}
				if (rotation != 0)
                {
                    Vector3 eulerAngles = display.transform.localEulerAngles;
                    eulerAngles.x = rotation;
                    display.transform.localEulerAngles = eulerAngles;
                }
            }
		}

		/// <summary>
		/// Defaults to this action's own display. ParseNode passes in the existing display for a
		/// repeat creation.
		/// </summary>
		private void CheckAttach(BaseDisplay dis = null)
		{
			if (dis == null)
			{
				dis = display;
			}
			if (!string.IsNullOrEmpty(attachId) && dis != null)
			{
                // Attaching waits until the model has really loaded, because the attach point is
                // looked up by name inside the loaded transform.
                dis.AddRealLoadCallBack(OnRealLoad);
			}
		}
		
		/// <summary>
		/// The parameter hides the display field and is the display whose model just loaded. The
		/// display registered under attachId is parented to its child at attachPos, or to its root
		/// when no child is found at that path.
		/// </summary>
		private void OnRealLoad(BaseDisplay display)
		{
			BaseDisplay target = GetDisplay(attachId);
			if (target != null)
			{
				Transform node = display.transform.Find(attachPos);
				if (node == null)
				{
					node = display.transform;
				}
				target.transform.parent = node;
			}
		}

		private void CreateMonster()
		{
			MonsterVo monsterVo = new MonsterVo();
			monsterVo.monsterId = Convert.ToUInt32(sysRoleId);
			// The runtime id packs the config id with the creation counter. For example, config
			// 2001 with counter 3 gives 2001*64+3 = 128067.
			monsterId = monsterVo.monsterId * 64 + this.MonsterCreatedNo;
			monsterVo.Id = monsterId;
			monsterVo.Name = resourceType + "_" + sysRoleId;
			monsterVo.X = targetX;
			monsterVo.Y = targetY;
			
			if (isAI)
			{
				// Hit points are copied from the config only when the base attributes were found;
				// otherwise the values are left as they are.
				bool found = Singleton<MapMode>.Instance.GetMonsterBaseAttr(monsterVo);
				if (found)
				{
					monsterVo.CurHp = monsterVo.Hp = (uint) monsterVo.SysMonsterVO.hp;
				}
			}
			else
			{
				// Non-AI story monsters get fixed stats: job 10, attack ranges of 1 and 100000
				// current hit points.
				monsterVo.job = 10;
				monsterVo.AttPMin = monsterVo.AttPMax = 1;
				monsterVo.AttMMin = monsterVo.AttMMax = 1;
				monsterVo.CurHp = 100000;
			}
			
			display = DisplayCreater.CreateMonster(monsterVo, true);
		}
		
		private void CreateNpc()
		{
			MonsterVo npcVo = new MonsterVo();
			npcVo.isStoryNpc = true;
			npcVo.job = 10;
			npcVo.monsterId = Convert.ToUInt32(sysRoleId);
			// Same scheme as monsters but with a factor of 32. For example, config 2001 with
			// counter 4 gives 64036.
			monsterId = npcVo.monsterId * 32 + this.MonsterCreatedNo;
			npcVo.Id = monsterId;
			npcVo.Name = resourceType + "_" + sysRoleId;
			npcVo.X = targetX;
			npcVo.Y = targetY;
			npcVo.AttPMin = npcVo.AttPMax = 1;
			npcVo.AttMMin = npcVo.AttMMax = 1;
			npcVo.CurHp = 100000;
			// The NPC is built as a MonsterVo flagged isStoryNpc and created through the
			// NPC-to-monster path, so Remove later finds it with AppMap.GetMonster.
			display = DisplayCreater.CreateNpcToMonster(npcVo, null, false);
		}
		
		private void CreateTrap()
		{
			// Traps take the config id as both Id and TrapId, and no counter is added.
			TrapVo trapVo = new TrapVo()
			{
				Id = sysRoleId,
				X = targetX,
				Y = targetY,
				TrapId = sysRoleId,
			};
            display = DisplayCreater.CreateTrap(trapVo);
		}
		
		private void CreateDropDisplay()
		{
			DropVo dropVo = new DropVo();
			if (resourceType == RESOURCE_SKILL)
			{
				dropVo.goodsId = sysRoleId;
				dropVo.dropItemType = DropItemType.Skill;
				// The name repeats the goods id three times; for example, goods 5 gives "5-5-5".
				dropVo.Name = dropVo.goodsId + "-" + dropVo.goodsId + "-" + dropVo.goodsId;
			}
			dropVo.radius = 0.5f;
			dropVo.X = targetX;
			dropVo.Y = targetY;
			dropVo.dropType = 2;
			
			display = DisplayCreater.CreateDrop(dropVo, new Vector3(targetX, targetY, 0), true);
		}
		
		public override void Clear ()
		{
			Remove();
		}
		
		/// <summary>
		/// Returns early when there is no main camera or when the actor is an AI monster, so in
		/// those cases nothing is removed. Any camera that is following the actor is detached and
		/// left at its current position before the actor goes.
		/// </summary>
		public void Remove()
        {
            if (Camera.main == null)
            {
                return;
            }
            if (isAI)
            {
                return;
            }

			StoryCameraMove cameraMove = Camera.main.GetComponent<StoryCameraMove>();
			if (IsMonster)
			{
				MonsterDisplay md = AppMap.Instance.GetMonster(MonsterId);
				if (md != null && cameraMove != null && cameraMove.FollowTarget == md.gameObject)
				{
					cameraMove.FollowTarget = null;
					cameraMove.TargetPos = cameraMove.transform.position;
				}
				Singleton<MonsterMgr>.Instance.RemoveMonster(MonsterId);
			}
			else
			{
				// Skill drops and traps are disposed directly because they hold their own display
				// reference.
				if (resourceType == RESOURCE_SKILL || resourceType == RESOURCE_TRAP)
				{
					if (display != null)
					{
						display.Dispose();
					}
				}
				else
				{
					MonsterDisplay md = AppMap.Instance.GetMonster(MonsterId);
					if (md != null)
					{
						if (cameraMove != null && cameraMove.FollowTarget == md.gameObject)
						{
							cameraMove.FollowTarget = null;
							cameraMove.TargetPos = cameraMove.transform.position;
						}
						// NPCs fade out before removal. The timer runs 11 times, 0.1 seconds
						// apart, and lowers alpha by 0.15 each time: 0.85, 0.70 and so on,
						// reaching -0.05 on the 7th tick. At that point the NPC is removed, and
						// the remaining ticks return at once.
						md.NoBeFind = true;
						float _modelAlpha = 1f;
						vp_Timer.In(0, delegate(){
							if (_modelAlpha <= 0)
							{
								return;
							}
							_modelAlpha -= .15f;
							if (_modelAlpha <= 0)
							{
								Singleton<MonsterMgr>.Instance.RemoveMonster(MonsterId);
							}
							else
							{
								ModelEffectManager.ChangeAlpha(md.gameObject, _modelAlpha, false);
							}
						}, 11, .1f);
					}
				}
			}
		}
	}
	/// <summary>
	/// 显示图片
	/// </summary>
	public class ShowPicAction:BaseAction
	{
		private string picUrl;
		private float time;
		private string text;

		public override bool CanInterrupt
		{
			get
			{
				// A blocking picture can be interrupted at once; otherwise the step waits for
				// FadeView to call Finish.
				if (block)
					return true;
				return finished;
			}
		}

		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			// Picture names from the script are relative to the story texture folder.
			picUrl = "UI/Story/texture/"+GetString(node.GetNode("a1>0"));
            time = Convert.ToSingle(GetString(node.GetNode("a2>0")));
			text=GetString(node.GetNode("a3>0"));
		}
		
		public override void Run ()
		{
			base.Run ();
            // Finish is handed to FadeView as the close callback, so the step finishes only when
            // the view reports back.
            Singleton<FadeView>.Instance.OpenView(picUrl, time, text, Finish);
		}
	}
	/// <summary>
	/// 移动action
	/// </summary>
	public class MoveAction:BaseAction
	{
		private string createId;
		private float targetX;
		private float forceX;
		private float targetY;
		private float forceY;
		private int speed;
		private bool haveFindPath;
		private GameObject role;
		private string range;
		
		private ActionDisplay display;
		private bool force;
		
		public string CreateId
		{
			get
			{
				return createId;
			}
		}
		
		public float TargetX
		{
			get
			{
				return targetX;
			}
		}
		
		/// <summary>
		/// The story runner has to poll this getter, because it also drives the movement. It keeps
		/// retrying MoveToTile until a path is found, re-issues the move when the actor has stopped
		/// short, and returns true only once the actor stands on the target tile and is not
		/// jumping. Without a display it returns true at once.
		/// </summary>
		public override bool CanInterrupt {
			get {
				if (block)
					return true;
				if (display != null && display.transform)
				{
					if (!haveFindPath)
					{
						haveFindPath = display.MoveToTile((ushort)targetX, (ushort)targetY, null, true);
						return false;
					}
					ushort x, y;
					display.GetTilePos(out x, out y);
					if (!display.IsJumping && x == targetX && y == targetY)
					{
                        Singleton<com.game.module.main.MainBottomLeftView>.Instance.ResetJoystick();
						return true;
					}
					if (display.IsStopped)
					{
						haveFindPath = display.MoveToTile((ushort)targetX, (ushort)targetY, null, true);
					}
					return false;
				}
				return true;
			}
		}
		
		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			createId = GetString(node.GetNode("a1>0"));
			GameUtils.ParsePoint(out targetX, out targetY, GetString(node.GetNode("a3>0")));
			speed = Convert.ToInt32(GetString(node.GetNode("a7>0")));
			force = Convert.ToBoolean(GetString(node.GetNode("a4>0")));
			forceX = Convert.ToSingle(GetString(node.GetNode("a5>0")));
			forceY = Convert.ToSingle(GetString(node.GetNode("a6>0")));
			// A speed of 0 or less falls back to 4.
			if (speed <= 0f)
			{
				speed = 4;
			}
		}
		
		public override void Run ()
		{
            float orgSpeed = 0;
			// Resolves the mover in order: the player, the story pet for "-2", a special role
			// player, or the monster spawned by a CreateAction with this createId.
			if (IsSelf(createId))
			{
				display = AppMap.Instance.me;
			}
			else if ("-2" == createId)
			{
				display = AppMap.Instance.me.StroyPetDisplay;
			}
			else
			{
				ulong playerId = Singleton<StoryMode>.Instance.GetSpecialRole(createId);
				if (playerId > 0)
				{
					display = AppMap.Instance.GetPlayer(playerId.ToString());
				}
				else
				{
					CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(createId);
					if (action != null)
					{
						display = AppMap.Instance.GetMonster(action.MonsterId);
					}
				}
			}
			if (display != null)
			{
				// The original speed is restored in the arrival callback, unless it was 0.
				orgSpeed = display.MoveSpeed;
				display.MoveSpeed = speed;
				if (!string.IsNullOrEmpty(range))
				{
					string[] ts = range.Split(',');
					string[] xs = ts[0].Split('-');
					string[] ys = ts[1].Split('-');
					int fromX = int.Parse(xs[0]);
					int fromY = int.Parse(xs[1]);
					int toX = int.Parse(ys[0]);
					int toY = int.Parse(ys[1]);
					ushort ux, uy;
					display.GetTilePos(out ux, out uy);
					if (ux >= fromX && ux <= fromX && uy >= fromY && uy <= toY)
					{
						haveFindPath = true;
						return;
					}
				}
                haveFindPath = display.MoveToTile((ushort) targetX, (ushort) targetY,
                  delegate(BaseDisplay o)
                  {
                      if (orgSpeed != 0)
                      {
                          display.MoveSpeed = orgSpeed;
                      }
                  }, true);
                // When no path can be found and force is set, the actor is placed directly at the
                // force tile, converted to pixels.
                if (!haveFindPath)
                {
                    if (force)
                    {
                        // 强制定位
                        display.SetPos(TileConstant.ToPiexls(forceX), TileConstant.ToPiexls(forceY));
                    }
                }
			}
		}
	}
/// <summary>
/// 主角，npc抛物线
/// </summary>
	public class JumpMoveAction:BaseAction
	{
        private string createId;
		private float acceleration;
		private float duration;
		private float targetX;
		private float targetY;

		/// <summary>
		/// Finishes when StartJump reaches the target, or at once when the step is blocking.
		/// </summary>
		public override bool CanInterrupt
		{
            get
            {
                return block || finished;
            }
		}
		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			createId = GetString(node.GetNode("a1>0"));
			acceleration = Convert.ToSingle(GetString(node.GetNode("a2>0")));
			duration = Convert.ToSingle(GetString(node.GetNode("a3>0")));
			int[] target = GameUtils.ParsePoint(GetString(node.GetNode("a4>0")));
			targetX = TileConstant.ToPiexls(target[0]);
			targetY = TileConstant.ToPiexls(target[1]);
		}
		public override void Run ()
		{
            base.Run();
			BaseDisplay disp = GetDisplay(createId);
			if (disp != null)
			{
                float vx;
                float vy;
				Vector3 from = disp.Position;
				
                    // Picks velocities so the arc ends on the target at t = duration under y = y0
                    // + vy*t + a*t*t/2. Solving gives vy = dy/duration - a*duration/2. For
                    // example, dy = 0, a = -10 and duration = 1 give vy = 5, so the arc peaks at
                    // 1.25 when t = 0.5.
                    vx = (targetX - from.x) / duration;
                    vy = (targetY - from.y) / duration - (acceleration * duration * 0.5f);
                CoroutineManager.StartCoroutine(StartJump(disp, vx, vy));
			}
			else
			{
				Finish();
			}
		}
		
		/// <summary>
		/// Uses real time, not scaled game time, so a SlowAction does not stretch the jump. On the
		/// last frame it snaps exactly to the target and then finishes.
		/// </summary>
		private IEnumerator StartJump(BaseDisplay display, float vx, float vy)
		{
			Vector3 pos = display.Position;
			float time = Time.realtimeSinceStartup;
			while (true)
			{
				yield return 0;
				float deltaTime = Time.realtimeSinceStartup - time;
				if (deltaTime >= duration)
				{
					display.SetPos(targetX, targetY);
					Finish();
					yield break;
				}
				float x = pos.x + vx * deltaTime;
				float y = pos.y + vy * deltaTime + 0.5f * acceleration * deltaTime * deltaTime;
				display.SetPos(x, y);
			}
			
		}
	}
	
	public class SynStoryAction : BaseAction
	{
		private uint storyId;
		
		public override void ParseNode (XMLNode node)
		{
			storyId = Convert.ToUInt32(GetString(node.GetNode("a1>0")));
		}
		
		public override void Run ()
		{
			// Sends the player's current tile before saving the story id.
			ushort x, y;
			AppMap.Instance.me.GetTilePos(out x, out y);
			Singleton<MapMode>.Instance.SendRolePoint(x, y, true);
			Singleton<StoryControl>.Instance.SaveStory(storyId);
		}
	}
	
	public class SlowAction : BaseAction
	{
		private float rate;
		private float time;

		public override bool CanInterrupt
		{
			get
			{
				return finished || block;
			}
		}
		
		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			rate = Convert.ToSingle(GetString(node.GetNode("a1>0")));
			time = Convert.ToSingle(GetString(node.GetNode("a2>0")));
		}
		
		public override void Run ()
		{
			// Changes the global Time.timeScale, which affects everything that uses scaled time
			// until Finish resets it.
			Time.timeScale = rate;
			vp_Timer.In(time, Finish);
		}

		/// <summary>
		/// Resets the time scale to 1 whatever it was before the slowdown.
		/// </summary>
		protected override void Finish ()
		{
			base.Finish();
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// 改变阻挡
	/// </summary>
	public class ChangeBlockAction:BaseAction
	{
		private bool val;
		private int[] range;
		
		public override void ParseNode (XMLNode node)
		{
			range = GameUtils.ParseRange(GetString(node.GetNode("a1>0")));
			val = Convert.ToBoolean(GetString(node.GetNode("a2>0")));
		}
		
		public override void Run ()
		{
				// The range holds inclusive bounds: x from range[0] to range[1] and y from
				// range[2] to range[3]. Each tile in it is set to 0x10 when val is true and to 0
				// otherwise.
				for (int x = range[0]; x <= range[1]; x ++)
				{
					for (int y = range[2]; y <= range[3]; y ++)
					{
						MapParser.Instance.ChangeTileVal(x, y, val ? (byte)0x10 : (byte)0);
					}
				}
		}
	}
	
	/// <summary>
	/// 改变阻挡
	/// </summary>
	public class ChangeTileAction:BaseAction
	{
		private int tx;
		private int ty;
		private byte val;
		
		public override void ParseNode (XMLNode node)
		{
			tx = Convert.ToInt32(GetString(node.GetNode("a1>0")));
			ty = Convert.ToInt32(GetString(node.GetNode("a2>0")));
			val = Convert.ToByte(GetString(node.GetNode("a3>0")));
		}

		public override void Run ()
		{
			// Writes the script's raw byte into a single tile.
			MapParser.Instance.ChangeTileVal(tx, ty, val);
		}
	}
	
	public class ChangeParentAction:BaseAction
	{
		private string createId;
		private string targetId;
		private string attachPos;
		
		public override void ParseNode (XMLNode node)
		{
			createId = GetString(node.GetNode("a1>0"));
			targetId = GetString(node.GetNode("a2>0"));
			attachPos = GetString(node.GetNode("a3>0"));
		}
		
		public override void Run ()
		{
			BaseDisplay orgDisplay = GetDisplay(createId);
			BaseDisplay display = GetDisplay(targetId);
			// Only the y Euler angle survives reparenting, and x and z are zeroed. A missing
			// target unparents the display.
			Vector3 angles = orgDisplay.transform.localEulerAngles;
				angles.x = 0;
				angles.z = 0;
			orgDisplay.transform.parent = display == null ? null : display.transform;
			orgDisplay.transform.localEulerAngles = angles;
			// When an attach point is named, the display is parented again under that child once
			// the target's model has loaded.
			if (!string.IsNullOrEmpty(attachPos) && display != null)
			{
				display.AddRealLoadCallBack(OnRealLoad);
			}
			// When the player is reparented, it is kept across scene loads.
			if (orgDisplay == AppMap.Instance.me)
			{
				UnityEngine.Object.DontDestroyOnLoad(orgDisplay.gameObject);
			}
		}

		private void OnRealLoad(BaseDisplay display)
		{
			BaseDisplay target = GetDisplay(createId);
			if (target != null)
			{
				Transform node = display.transform.Find(attachPos);
				if (node == null)
				{
					node = display.transform;
				}
                Vector3 angles = target.transform.localEulerAngles;
                angles.x = 0;
                angles.z = 0;
				target.transform.parent = node;
                target.transform.localEulerAngles = angles;
            }
		}
	}
	
	public class DropAction:BaseAction
	{
		private string createId;
		private float speed;
		private float targetY;

		public override bool CanInterrupt
		{
			get
			{
				return finished || block;
			}
		}
		
		public override void ParseNode (XMLNode node)
		{
			base.ParseNode (node);
			createId = GetString(node.GetNode("a1>0"));
			speed = Convert.ToSingle(GetString(node.GetNode("a2>0")));
			targetY = TileConstant.ToPiexls(Convert.ToInt32(GetString(node.GetNode("a3>0"))));
		}
		
		public override void Run ()
		{
			BaseDisplay display = GetDisplay(createId);
			if (display != null)
			{
				// A total of 0 means there is nothing to animate, so the display snaps to targetY
				// and finishes. Otherwise, finishing is left to MoveEnd.
				float total = GameUtils.Drop(speed, targetY, display, this);
				
				if (total == 0)
				{
					display.SetPos(display.Position.x, targetY);
					Finish();
				}
			}
		}
		
		public void MoveEnd()
		{
			Finish();
		}
	}
	
	public class TaskAction : BaseAction
	{
		private uint taskId;
		private string operate;
		
		public override void ParseNode (XMLNode node)
		{
			taskId = Convert.ToUInt32(GetString(node.GetNode("id>0")));
			operate = GetString(node.GetNode("operate>0"));
		}
		
		public override void Run ()
		{
			// Only "commit" is handled; any other operate value does nothing.
			switch (operate)
			{
			case "commit":
				Singleton<com.game.module.Task.TaskModel>.Instance.CommitTask(taskId, 0, 0);
				break;
			}
		}
	}


	public class LineMoveAction:BaseAction
	{
		private string createId;
		private float acceleration;
		private float targetX;
		private float targetY;
		private float speed;

		/// <summary>
		/// Unlike the other movement steps, this one ignores block and waits for Finish.
		/// </summary>
		public override bool CanInterrupt {
			get {
				return finished;
			}
		}

		public override void ParseNode (XMLNode node)
		{
				
				createId = GetString (node.GetNode ("id>0"));
				acceleration = Convert.ToSingle (GetString (node.GetNode ("a>0")));
				speed = Convert.ToSingle (GetString (node.GetNode ("speed>0")));
				targetX = TileConstant.ToPiexls (Convert.ToInt32 (GetString (node.GetNode ("targetX>0"))));
				targetY =TileConstant.ToPiexls (Convert.ToInt32 (GetString (node.GetNode ("targetY>0"))));
		}

		public override void Run ()
		{
				BaseDisplay display = GetDisplay (createId);
				if (display != null) {
						// Faces direction 2 when the target is to the right of the display and
						// direction 4 otherwise.
						display.ChangeDirect (targetX > display.Position.x?2:4);
						float total = GameUtils.MoveLine (acceleration, targetX, targetY, display, speed, this);
						// As in DropAction, a total of 0 snaps to the target and finishes, and
						// otherwise MoveEnd finishes the step.
						if (total == 0) {
								display.SetPos (targetX, targetY);
								Finish ();
						}
				}
		}

		public void MoveEnd ()
		{
				Finish ();
		}
	}
}
