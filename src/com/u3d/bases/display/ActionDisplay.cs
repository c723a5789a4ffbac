/*
 * Drives an animated character in the world. It turns path points into per-frame walking, jumping,
 * climbing and flying, plays named animations through an ActionEventController, and builds the
 * visible model from separately loaded parts (weapon and its effect, wings, mount, head, hair,
 * hat, glasses, face piece) plus buff effects. Each frame Update runs Move, which consumes
 * nextMove and the path list through NextMove and MoveStep. Most skill, hit and AI calls are
 * forwarded to controlerMgr. Part loads are asynchronous: each Change method records the wanted
 * URL, and each load callback discards results whose URL is no longer current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.vo;
using com.game.data;
using com.game.module.hud;
using com.u3d.bases.consts;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using com.game.autoroad;
using com.game.module.map;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using UnityEngine;
using Assets.Scripts.com.u3d.bases.display;
using Assets.Scripts.com.u3d.bases.display.controler;
using Assets.Scripts.com.game.vo;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.manager;
using Assets.Scripts.com.game.module.effect;
using Com.Game.Module.Role;

namespace com.u3d.bases.display
{
	/// <summary>
	/// Movement state is split between nextMove, the point being walked to now, and path, the
	/// points still queued. jumpHelper owns airborne motion, and while it is active Move does not
	/// advance along nextMove.
	/// </summary>
	public class ActionDisplay : BaseDisplay
	{
		/// <summary>
		/// Action whose playback speed was changed by AdjustActionWarnTime. Update sets that
		/// action's speed back to 1 once its animation time reaches normalWarnTime, then clears it.
		/// </summary>
		private WarnAction warnAction;
		/// <summary>
		/// Callback that StopMove runs only when the character stops on the same tile as
		/// moveTarget. It is set through SetMoveEndCall and cleared before it is invoked, so it
		/// runs at most once.
		/// </summary>
		private OnFinish moveEndCallback;
		private Vector3 moveTarget;
		/// <summary>
		/// Running hit-flash coroutine. StartShowModelBeAttackedEffect stops it before starting a
		/// new one, so two flashes do not run together.
		/// </summary>
		CoroutineTask StartShowModelBeAttackedEffectTask;
		/// <summary>
		/// Created lazily through NewJumpHelper by the first jump call. IsJumping reads its
		/// ActState, where 0 means not airborne.
		/// </summary>
		protected JumpHelper jumpHelper;
		protected ActionEventController actionEvent;
		/// <summary>
		/// Queued path points in hundredths of a world unit, since NextMove passes p.x / 100f to
		/// MoveStep. NextMove pops them from the front.
		/// </summary>
		protected List<PCustomDataType.PPath> path;
		/// <summary>
		/// Target of the current step, reused across MoveStep calls. Null means there is nothing to
		/// walk to, which makes Move call StopMove.
		/// </summary>
		protected MoveVo nextMove;
		protected BaseControlerMgr controlerMgr;

		/// <summary>
		/// Bones on the current body or head, found by path and cached. CleayBodyChildNodes and
		/// ClearHeadChildNodes reset them when the model changes, so the next lookup searches the
		/// new model.
		/// </summary>
		public Transform DecorationNode{private set;get;}
		public Transform TransWeaponHand{private set;get;}
		public Transform TransWingBack{private set;get;}
		public Transform HeadNode{private set;get;}
		public Transform MountNode{private set;get;}
		/// <summary>
		/// True while the mount is shown. FootPosition, ResetBodyPos and AdjustPivotPos key off
		/// this value, not off whether a mount object exists.
		/// </summary>
		public bool MountVisible{private set;get;}

		/// <summary>
		/// The three speed parts are summed and divided by 1000 into MoveSpeed whenever any of them
		/// is set through its property. moveSpeed keeps its initial 4.0 until then. With baseSpeed
		/// 3650 and the other two at 0, the result is 3.65.
		/// </summary>
		private float mountSpeed;
		private float buffSpeed;
		private float moveSpeed = 4.0f;
		private float baseSpeed = 3650.0f;
		//------缩放调整

		protected float scaleZ = 1.0f;
		public float DeathTime{get; protected set;}

		/// <summary>
		/// Default upward jump speed. JumpPoit raises it for a single jump when the target is
		/// higher than this speed can reach.
		/// </summary>
		protected float jumpSpeed = 9.5f;
		/// <summary>
		/// Live buff effect objects keyed by buff ID. An entry may hold a destroyed object, which
		/// SetBuffEffect and LoadBuffEffect check for before use.
		/// </summary>
		private Dictionary<uint,GameObject> buffEffDic=new Dictionary<uint, GameObject>();

		/// <summary>
		/// Set when StopClimbAction freezes the climb animation. The next PlayAction clears it and
		/// forces the animation to start again.
		/// </summary>
		bool isStopClimbState = false;

		protected UISlider _healthSlider;
		protected UILabel GoGuildName;
		protected UISprite GoVip;
		protected UILabel GoLoveName;
		protected UISprite GoFightTitle;
		protected UISprite GoMedal;
		public GameObject healthView;
		/// <summary>
		/// Tile the character stood on after the last SetPos. SetPos runs CheckTile only when this
		/// pair differs from LastTx/LastTy.
		/// </summary>
		protected ushort curTx;
		protected ushort curTy;
		/// <summary>
		/// Action requested before the ActionEventController started, later applied by
		/// PlayInitAction. isStop marks a request that was made through StopAction.
		/// </summary>
		private CacheAction cacheAction;

		/// <summary>
		/// The flags ending in R hold AssetManager.IsReplaceObj results for each part. For the
		/// texture flags, they record whether the texture load returned nothing. While a flag is
		/// set, the matching part is kept hidden, left unattached or destroyed by its Add or load
		/// method.
		/// </summary>
		private bool headR;
		private bool pieceR;
		private bool glassR;
		private bool hatR;
		private bool headTextureR;
		private bool hairR;
		private bool hairTextureR;
		private bool wingR;
		private bool wingTextureR;
		private bool mountR;
		private bool mountTextureR;
		private bool weaponEffectR;
		private bool weaponR;
		/// <summary>
		/// Resolves head, hair, hat, glasses and face-piece IDs into model and texture URLs. Load
		/// callbacks compare against its current URLs to drop stale results.
		/// </summary>
		public HeadVo headVo;
		protected GameObject GoWeaponEffect;
		protected GameObject GoWeapon;
		protected GameObject GoWing;
		protected GameObject GoHead;
		protected GameObject GoHair;
		protected GameObject GoHat;
		protected GameObject GoGlasses;
		protected GameObject GoFacepiece;
		protected GameObject GoMount;
		/// <summary>
		/// screenMountState and screenWingState force the mount and wing hidden whatever IDs are
		/// equipped. showWeapon is the visibility last passed to ShowHideWeapon.
		/// </summary>
		private bool screenMountState;
		private bool screenWingState;
		private bool showWeapon;

		public bool IsHalfAI
		{
			get
			{
				// False when no controller manager is attached.
				return controlerMgr != null ? controlerMgr.IsHalfAI : false;
			}
		}
		/// <summary>
		/// Set by CheckTile from the tile under the character. When it is false outside a run
		/// state, Move puts the character back on LastTx/LastTy, idles it and sets this to true
		/// again.
		/// </summary>
		public bool CanWalk{get; protected set;}
		//上一个安全格
		public ushort LastTx{ get;protected set;}

		public ushort LastTy { get;protected set; }

		//上一个可行进格
		public ushort LastWalkTx{ get;protected set;}

		public ushort LastWalkTy { get;protected set; }

		/// <summary>
		/// Discards the entry path stored on GetVo(). MoveStep and Clear call it so that a newer
		/// step or a reset replaces the stored path.
		/// </summary>
		protected void ClearRoleEnterPath()
		{
			if (GetVo() != null && GetVo().path != null)
				GetVo().path = null;
		}

		public void ChangeMoveSpeed(float speed)
		{
			// Goes through the BaseSpeed property, so MoveSpeed is recomputed with the current
			// mount and buff parts.
			this.BaseSpeed = speed;
		}

		public void DestoryHealth()
		{
			if (healthView != null)
			{
				GameObject.Destroy(healthView);
				healthView = null;
			}
		}
		protected BaseControlerMgr ControlerMgr
		{
			get
			{
				return this.controlerMgr;
			}
		}

		protected T Mgr<T>() where T:BaseControlerMgr
		{
			// Returns null when the manager is not of type T. OnAttackOver and the related methods
			// therefore depend on the display type matching the manager type.
			return controlerMgr as T;
		}
		public float JumpSpeed {
			get {
				return jumpSpeed;
			}
			set {
				jumpSpeed = value;
			}
		}
		/// <summary>
		/// 模型是否翻转。翻转时特效需要反向
		/// </summary>
		/// <value><c>true</c> if this instance is mirror; otherwise, <c>false</c>.</value>
		public override bool IsMirror
		{
			// Mirroring is stored as a negative Z scale, set by ChangeDirect.
			get{ return scaleZ < 0f; }
		}

		public override BaseRoleVo BaseRoleVo
		{
			get{ return this.vo as BaseRoleVo; }
		}
		public bool IsStairs{get;protected set;}
		public ActionEventController ActionEventController
		{
			get{ return actionEvent; }
		}
		public int RequestUseSkill(uint group, int id = 0)
		{
			// This and the following skill methods forward their arguments unchanged to the
			// controller manager and return its result.
			return ControlerMgr.RequsetUseSkill(group, id);
		}

		public int RequsetUseSkillById(uint skillId, bool unconventSkill = false)
		{
			return ControlerMgr.RequsetUseSkillById(skillId, unconventSkill);
		}
		public int UseSkillForce(uint skillId)
		{
			return ControlerMgr.UseSkillForce(skillId);
		}
		public int RequsetUseSkillByIndex(int index)
		{
			return ControlerMgr.RequsetUseSkillByIndex(index);
		}

        public void SetSkillMoveTarget(Vector3 point) {
            ControlerMgr.SetSkillMoveTarget(point);
        }
		public void MoveStep(float x, float y, byte state = 0)
		{
			// Sets nextMove to the step from the current position to (x, y) and picks the motion
			// by state. Values of 100 or more mean the same motion after subtracting 100, but as a
			// double jump. 2 jumps up to the point, 1 drops down to it, 3 flies along a map fly
			// path, and anything else walks. For example, state 102 calls JumpPoit(x, y, true).
			ClearRoleEnterPath();
			if (nextMove == null)
				nextMove = new MoveVo();
			Vector3 p = this.transform.position;
			nextMove.SetParam(x, y, p.x, p.y, state);
			if(state >= 100)
			{
				state -= 100;
				if(state == 2)
				{
					JumpPoit(x, y, true);
				}
				else if(state == 1)
				{
					JumpDownPoint(x, y, true);
				}
			}
			else if(state == 2)
			{
				JumpPoit(x, y);
			}
			else if(state == 1)
			{
				JumpDownPoint(x, y);
			}
			else if(state == 3)
			{
				FlyToPoint(x, y);
			}
			else
			{
				// A walking step only sets facing here; Move then advances along nextMove each
				// frame. Directions other than left or right leave facing unchanged.
				int direct = VectorUtils.GetDirectByPos(this.transform, x, y);
				direct = Directions.GetFaceDirect(direct);
				if (direct == Directions.RIGHT || direct == Directions.LEFT)
				{
					ChangeDirect(direct);
				}
			}
		}

		protected UILabel SpeakLabel;
		protected UISprite speakBg;
		
		public override void InitSpeakView()
		{
			base.InitSpeakView();
			if (SpeakLabel == null)
			{
				SpeakLabel = NGUITools.FindInChild<UILabel>(speakGameObject, "msg");
				
				speakBg = NGUITools.FindInChild<UISprite>(speakGameObject, "msgBg");
			}
		}
		private int speakId = 0;
		/// <summary>
		/// Shows a speech bubble and hides it after time seconds. A pending hide timer from an
		/// earlier call is cancelled first, so a new line is not cut short by the old timer.
		/// </summary>
		public virtual void Speak(string word, uint bubble = 0, float time = 0)
		{
			if (speakId != 0)
			{
				vp_Timer.CancelById(speakId);
				speakId = 0;
			}
			InitSpeakView();
			ExtendUtils.SetActive_EX(speakGameObject, true);
			speakBg.SetCommon(GameUtils.GetBubbleBg(bubble));
			SpeakLabel.text = word;

			if (time == 0)
			{
				// A time of 0 means the duration is taken from GameUtils.GetSpeakTime for the text
				// length.
				time = GameUtils.GetSpeakTime(word.Length);
			}
			speakId = vp_Timer.In(time, () =>
			{
				// The bubble object may have been destroyed before the timer fires, hence the
				// check.
				if (speakGameObject)
				{
					ExtendUtils.SetActive_EX(speakGameObject, false);

				}
			}, null);
		}
		/// <summary>
		/// 移动到
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public void MoveTo(float x,float y, OnFinish call = null)
		{
			Vector2 pos = new Vector2(x,y);
			// Path finding is delegated to AutoRoad with these world coordinates; call is passed
			// through.
			AutoRoad.intance.MoveDislayToTarget(this, pos, call:call);
		}
		public bool MoveToTile(ushort tx, ushort ty, OnFinish call = null, bool force = false)
		{
			// The tile pair is converted to pixels with TileConstant.ToPiexls before AutoRoad is
			// asked. force is passed through, and the bool result is AutoRoad's.
			Vector2 pos = new Vector2(tx,ty);
			pos = TileConstant.ToPiexls(pos);
			return AutoRoad.intance.MoveDislayToTarget(this, pos, call:call,force:force);
		}

		/// <summary>
		/// 获取范围内最近的一个怪物
		/// </summary>
		/// <returns>The nearest enemy.</returns>
		public ActionDisplay FindNearestEnemy(float range, SysSkillBaseVo vo)
		{
			return ControlerMgr.FindNearestEnemy(range, vo);
		}
		/// <summary>
		/// Does nothing here. It is virtual so that derived displays can supply behaviour.
		/// </summary>
		public virtual void SynJump(float startX, float startY, float vx, float vy, byte type)
		{
		}

		/// <summary>
		/// 播放跳的动作
		/// 
		/// </summary>
		/// <param name="vx">移动距离.</param>
		/// <param name="vy">初速度.</param>
		public virtual void Jump(float vx, float vy)
		{
			// Starts a jump from the current position with horizontal vx and vertical vy. StopMove
			// then clears nextMove and the path, so the jump replaces any walk in progress.
			if (jumpHelper == null)
			{
				jumpHelper = NewJumpHelper ();
			}
			jumpHelper.SetParams(Position, vy, vx, false);
			PlayJumpAction();
			StopMove();
		}

		public override Vector3 FootPosition
		{
			get
			{
				if (transform == null)
				{
					return Vector3.zero;
				}
				
				// When mounted, the mount's position is used, because ResetBodyPos parents the
				// body under the mount bone.
				if (MountVisible && GoMount)
				{
					return GoMount.transform.position;
				}
				else
				{
					return Position;
				}
			}
		}
		
		/// <summary>
		/// Starting vertical speed that JumpDownPoint passes to JumpHelper. It is negative, so the
		/// drop begins moving downward.
		/// </summary>
		public const float jumpDownSpeed = -1.5f;

		/// <summary>
		/// 播放跳的动作
		/// </summary>
		public void PlayJumpAction()
		{
			// Plays the jump animation with force, spawns the jump effect and turns to match the
			// jump's horizontal speed. Move calls this each frame while rising, unless an attack
			// animation is playing.
			PlayAction("jump", true);
			ShowJumpEffect();
            AdjustJumpDir();
        }

        protected void ShowJumpEffect()
        {
            if(this.transform && body)
            {
                // The effect spawns at the mount when an active mount exists, otherwise at the
                // body.
                EffectMgr.Instance.CreateMainEffect(20079.ToString(), (GoMount && GoMount.activeSelf)? GoMount.transform.position: body.transform.position, true, null, true, 1f, 0f, null, false, true, Priority.sceneEff);
            }
        }

        protected virtual void ShowSprintEffect() { }

        protected virtual void AdjustJumpDir()
        {
            // Faces right for a positive horizontal jump speed and left for a negative one. A
            // speed of 0 leaves facing unchanged.
            if (jumpHelper.GetVX() > 0f)
            {
                if (IsMirror)
                    ChangeDirect(Directions.RIGHT);
            }
            else if (jumpHelper.GetVX() < 0f && !IsMirror)
            {
                ChangeDirect(Directions.LEFT);
            }
        }

        public virtual void OnJumpMore()
        {
        
        }

        protected virtual JumpHelper NewJumpHelper()
        {
            // Virtual so that derived displays can supply their own JumpHelper. Every lazy
            // creation of jumpHelper in this class goes through it.
            return new JumpHelper(this);
        }

		public virtual void JumpDown(float vx, float vy, bool canCombJump = true)
		{
			// Unlike Jump, no jump animation or effect is played here. canCombJump is stored on
			// the helper.
			if (jumpHelper == null)
			{
				jumpHelper = NewJumpHelper ();
			}
			jumpHelper.SetParams(Position, vy, vx, false);
			jumpHelper.CanCombJump = canCombJump;
			StopMove();
		}

		public void SetWeaponVisible(bool visible)
		{
			if (GoWeapon != null)
			{
				GoWeapon.SetActive(visible);
			}
		}

		/// <summary>
		/// 强制设定角色下坠到某点,此方法与JumpDown方法不同之处在于：调用此方法是角色由站立不动的状态下坠
		/// </summary>
		/// <param name="vx">vx.</param>
		/// <param name="vy">vy.</param>
		public void ForceJumpDown(float vx, float vy, bool canCombJump = true)
		{
			// The body matches JumpDown, but this method is not virtual, so derived overrides of
			// JumpDown do not apply to it.
			if (jumpHelper == null)
			{
				jumpHelper = NewJumpHelper ();
			}
			jumpHelper.SetParams(Position, vy, vx, false);
			jumpHelper.CanCombJump = canCombJump;
			StopMove();
		}

		public float GetMinAttackSpace()
		{
			// Returns 0 when no controller manager is attached.
			if (controlerMgr != null)
			{
				return controlerMgr.GetMinAttackSpace();
			}
			return 0f;
		}
		/// <summary>
		/// 向x,y进行跳跃
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="isDoubleJump">是否为二段跳</param>
		public virtual void JumpPoit(float x, float y, bool isDoubleJump = false)
		{
			if (jumpHelper == null)
			{
				jumpHelper = NewJumpHelper ();
			}
			
			// Only a target above the character can raise the jump speed. The speed needed to
			// reach 0.1 above the target is solved from t = sqrt(2h / 25) and v = 25t, and it is
			// used when it exceeds JumpSpeed. For a target 2.0 higher: h = 2.1, t ≈ 0.41 and v ≈
			// 10.25, which replaces the default 9.5.
			float js = JumpSpeed;
			if(y > Position.y)
			{
				float tm = (float)Math.Sqrt(Math.Abs((y + .1f - Position.y) * 2.0f / -25f));	//求时间
				float speedY = Math.Abs(-25f * tm);	//求初速度
				if(speedY > JumpSpeed)
				{
					js = speedY;
				}
			}
			
			jumpHelper.SetParams(new Vector2(x, y), js, isDoubleJump);
			PlayJumpAction();

            // Faces by the target's x rather than by jump speed, using the private overload.
            AdjustJumpDir(x);
		}

		/// <summary>
		/// 往目标点下落
		/// </summary>
		/// <param name="x">下落目标点</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="isDoubleJump">是否为二段跳</param>
		public virtual void JumpDownPoint(float x, float y, bool isDoubleJump = false)
		{
			if (jumpHelper == null)
			{
				jumpHelper = NewJumpHelper ();
			}
			// Drops toward (x, y) starting at jumpDownSpeed. No animation is forced here; Move
			// plays the falling and landing animations from the helper state.
			jumpHelper.SetParams(new Vector2(x, y), jumpDownSpeed, isDoubleJump);
            AdjustJumpDir(x);
		}

        private void AdjustJumpDir(float x)
        {
            // Compares x with the current position. An equal x leaves facing unchanged.
            if (x < Position.x)
            {
                ChangeDirect(Directions.LEFT);
            }
            else if (x > Position.x)
            {
                ChangeDirect(Directions.RIGHT);
            }
        }

		/// <summary>
		/// 飞到点
		/// </summary>
		public virtual void FlyToPoint(float x, float y)
		{
			// Asks MapParser for a fly path from the current tile to the target tile. Its points
			// are queued in front of the existing path, and the first step then starts.
			ushort tx, ty;
			GetTilePos(out tx, out ty);
			int ex = TileConstant.ToTile(x);
			int ey = TileConstant.ToTile(y);
			// Tiles are packed with x in the high 16 bits and y in the low 16 bits; tile (3, 5)
			// becomes 3 * 65536 + 5 = 196613.
			uint s = ((uint)tx << 16) + ty;
			uint d = (uint)((ex << 16) + ey);
			List<int> list = MapParser.Instance.GetFlyPath(s, d);
			// Without a fly path, the character is placed directly at the target, but only while a
			// path list exists.
			if (list == null)
			{
				if(this.path != null)
				{
					SetPos(x, y);
				}
				return;
			}
			
			bool b = false;
			
			// The fly path is a flat list of x, y, state triples read from the end. Each point is
			// inserted at index 0, so the queued order matches the list order. The loop stops at i
			// >= 3, so the triple at indices 0 to 2 is not queued. With 9 entries, only the
			// triples at 3-5 and 6-8 are added.
			for (int i = list.Count - 1; i >= 3; i -= 3)
			{
				PCustomDataType.PPath p = new PCustomDataType.PPath();
				p.x = (ushort)list[i - 2];
				p.y = (ushort)list[i - 1];
				p.state = (byte)list[i];
				// Converted with TileConstant.ToCommonPiexls into the path's coordinate scale,
				// which NextMove divides by 100.
				p.x = (ushort)TileConstant.ToCommonPiexls(p.x);
				p.y = (ushort)TileConstant.ToCommonPiexls(p.y);
				// Every point except the last one in the list gets 100 added to its state, so
				// MoveStep treats it as the double-jump variant of its motion.
				if(b)
				{
					p.state += 100;
				}
				b = true;
				path.Insert(0, p);
			}
			
			NextMove();
		}

		public override void ChangeDirect(int direct)
		{
			// Facing left is shown by a negative Z scale of size ScaleN, not by a direction value.
			// The base class never receives LEFT from this method, and GetDirect reads left back
			// from scaleZ. While climbing, RIGHT is passed to the base.
			float z = direct == Directions.LEFT ? -1.0f * ScaleN : 1.0f * ScaleN;
			if (this.scaleZ != z)
			{
				this.scaleZ = z;
				VectorUtils.SetScale(transform, ScaleN, ScaleN, z);
			}
			
            if(ActState == ActionState.CLIMB){
                direct = Directions.RIGHT;
            }
			if (direct == Directions.LEFT)
			{
				direct = Directions.RIGHT;
			}
			base.ChangeDirect(direct);
			if (BoxGo)
            {
                // The collider object copies the root's scale divided by ScaleN. Its mirroring
                // follows the model while its size stays unscaled.
                BoxGo.transform.localScale = this.transform.localScale / ScaleN;
            }
		}
		
		/// <summary>
		/// 获取当前方向
		/// </summary>
		/// <returns>The direct.</returns>
		public override int GetDirect()
		{
			// Left is derived from the sign of scaleZ, because ChangeDirect never passes LEFT to
			// the base class.
			if (scaleZ < 0f)
			{
				return Directions.LEFT;
			}
			return base.GetDirect();
		}

		public void MoveTileStep(int tx, int ty)
		{
			// Tile-coordinate version of a plain walking step (state 0).
			MoveStep(TileConstant.ToPiexls(tx), TileConstant.ToPiexls(ty), 0);
		}

		public List<PCustomDataType.PPath> Path
		{
			get
			{
				return path;
			}
		}

		public float MountSpeed
		{
			set
			{
				mountSpeed = value;
				// Example: mountSpeed 1000, baseSpeed 3650 and buffSpeed -650 give (1000 + 3650 -
				// 650) / 1000 = 4.0.
				MoveSpeed = (mountSpeed + baseSpeed + buffSpeed) / 1000f;
			}
		}

		public float BuffSpeed
		{
			set
			{
				buffSpeed = value;
				MoveSpeed = (mountSpeed + baseSpeed + buffSpeed) / 1000f;
			}
		}

		public float BaseSpeed
		{
			set
			{
				baseSpeed = value;
				MoveSpeed = (mountSpeed + baseSpeed + buffSpeed) / 1000f;
			}
		}

		public float MoveSpeed
		{
			get
			{
				return moveSpeed;
			}
			set
			{
				moveSpeed = value;
			}
		}

		public void ClearPath()
		{
			if (path != null)
			{
				path = null;
			}
			// For the player's own display, this also tells AutoRoad that auto-pathing has ended.
			if (this is MeDisplay)
			{
				AutoRoad.intance.isRoading = false;
			}
		}

		/// <summary>
		/// 不同类型角色对寻路的处理可能不同，因此做区分
		/// </summary>
		/// <param name="path"></param>
		public override void MoveByPath(List<PCustomDataType.PPath> path, OnFinish moveEnd = null, bool cutFirstPath = true)
		{
			// Other clients are told about the path only when NeedBrodcast is true, which it is
			// not in this class. The end-callback target is taken from the path's last point
			// before any point is removed.
			if(NeedBrodcast && path != null)
			{
				MapMode.Instance.SendDisplayMovePath(path, (uint)Type, ID);
			}
			SetMovePathEndCall(path, moveEnd);
			// With more than one point, the first point is dropped before walking. A single-point
			// path is kept, so it still yields a step.
			if (cutFirstPath && path != null && path.Count > 1)
				path.RemoveAt(0);
			this.path = path;
			NextMove();
		}

		public virtual bool NeedBrodcast
		{
			get
			{
				return false;
			}
		}
		public override void Create(OnFinish callback = null, bool fast = false)
		{
			base.Create(callback, fast);
			// After the model is created in a scene, the path stored on the VO is replayed through
			// SynPath.
			if(isSence)
				SynPath(vo.path);
		}

		public virtual void SynPath(List<PCustomDataType.PPath> path)
		{
			// p is the first point before RedirectPath runs. When redirection returns false and
			// that point is 0.5 or more away, PlayN becomes 1 + distance, and Move multiplies its
			// deltaTime by it. A gap of 1.2 gives PlayN 2.2.
			PCustomDataType.PPath p = (path != null && path.Count > 0)? path[0]: null;
			// The current position is passed in the path's hundredths scale.
			bool b = VectorUtils.RedirectPath(path, Position.x * 100f, Position.y * 100f);
			SetMovePathEndCall(path, null);
			this.path = path;
			NextMove();
			if (!b && p != null)
			{
				float dis = VectorUtils.Distance(Position, p.x / 100f, p.y / 100f);
				if (dis >= 0.5f)
				{
					PlayN = 1 + dis;
				}
			}
		}

		protected void SetMovePathEndCall(List<PCustomDataType.PPath> path, OnFinish moveEnd)
		{
			// The end target is the last path point converted from hundredths. A null or empty
			// path gives (0, 0).
			float x = 0, y = 0;
			if (path != null && path.Count > 0)
			{
				PCustomDataType.PPath p = path[path.Count - 1];
				x = p.x * 0.01f;
				y = p.y * 0.01f;
			}
			SetMoveEndCall(moveEnd, x, y);
		}

		public void SetMoveEndCall(OnFinish moveEnd, float x = 0, float y = 0)
		{
			// moveTarget is updated only when a callback is given. Passing null just removes the
			// pending callback.
			moveEndCallback = moveEnd;
			if (moveEnd != null)
			{
				moveTarget.x = x;
				moveTarget.y = y;
			}
		}

		public virtual void StopMove()
		{
			// Clears the step and the path, then settles the animation. On stairs, the climb
			// animation is frozen unless the character is airborne. Elsewhere, a run or climb
			// animation returns to idle.
			nextMove = null;
			ClearPath();
			if (IsStairs)
			{
				if (!IsJumping)
				{
					if (ActState != ActionState.CLIMB || !isStopClimbState)
					{
						StopClimbAction();
					}
				}
			}
			else if (ActState == ActionState.RUN || ActState == ActionState.CLIMB)
			{
				Idel();
			}
			if (moveEndCallback != null)
			{
				//目的地可能是跳跃过程中到达的，此时目的地不可行走
				if (MapParser.Instance.IsSameTile(Position.x, Position.y, moveTarget.x, moveTarget.y))
				{
					// The callback is cleared before it runs, so a StopMove triggered inside it
					// cannot fire it again. If the tiles differ, the callback stays pending.
					var call = moveEndCallback;
					moveEndCallback = null;
					call(this);
				}
			}
		}

        public void StopClimbAction()
        {
			// Freezes the climb animation at time 0, once. Nothing happens for a dead character or
			// before the action controller has started.
			if (IsDie)
				return;
            if(!actionEvent || !actionEvent.isStart)
            {
                return;
            }
            if (!isStopClimbState)
            {
                actionEvent.StopAction("climb", 0f);
				isStopClimbState = true;
            }
        }

        bool showFootShadow = true;

        public virtual void Idel()
        {
			// Plays idle only when not already idle, and turns the foot shadow back on.
			if (ActState != ActionState.IDEL)
			{
				PlayAction("idel", true);
			}

            if (!showFootShadow)
                showFootShadow = true;
        }

        public void IdelCity()
        {
            PlayAction("idel_city", true);
        }
        public void IdelCity1()
        {
            PlayAction("idel_city1", true);
        }
        public void Show()
        {
            PlayAction("show", true);
        }

        public void Float()
        {
            PlayAction("float", true);
        }

        public void Run(bool force = true)
        {
			// force is passed on to PlayAction. Move passes true when leaving a climb, so the run
			// animation replaces the climb.
			if (ActState != ActionState.RUN)
				PlayAction("run", force);
            if (!showFootShadow)
                showFootShadow = true;
        }
		
		/// <summary>
		/// 向前移动
		/// </summary>
		/// <param name="deltaTime">距上次移动经历的时间.</param>
		private void Forward(float deltaTime)
		{
			// Moves toward nextMove by MoveSpeed * deltaTime, and at 85 % of that on stairs. At
			// MoveSpeed 4 and a 0.05 s frame, the step is 0.2 normally and 0.17 on stairs.
			if (nextMove == null)
				return;
			float x, y;
			if (IsStairs)
			{
				VectorUtils.MoveTowards(Position, nextMove, deltaTime * MoveSpeed * 0.85f, out x, out y);
			}
			else
			{
				VectorUtils.MoveTowards(Position, nextMove, deltaTime * MoveSpeed, out x, out y);
			}
			SetPos(x, y);
		}

		/// <summary>
		/// 技能释放前移动
		/// </summary>
		/// <param name="deltaTime">The delta time.</param>
		private void SkillForward(float deltaTime)
		{
			// Skill movement commits the new position only when the destination tile's value
			// passes IsTypeByVal for 1 and fails it for 32. Otherwise the character stays put this
			// frame.
			if (nextMove == null)
				return;
			float x, y;
			VectorUtils.MoveTowards(Position, nextMove, deltaTime * MoveSpeed, out x, out y);

			var _mapParser = MapParser.Instance;
			
			byte curPathVal = _mapParser.GetTileVal(TileConstant.ToTile(x), TileConstant.ToTile(y));
			//检测是否可以移动到目标格
			if(_mapParser.IsTypeByVal(curPathVal, 1) && !_mapParser.IsTypeByVal(curPathVal, 32))
			{
				SetPos(x, y);
			}
		}

		/// <summary>
		/// 播放指定的动画
		/// </summary>
		/// <param name="actionName">Action name.</param>
		public bool PlayAction(string actionName, bool force = false, bool allowChangeAction = true, bool playAnimation = true)
		{
			// Returns false without playing while frozen, and for a dead character in a scene
			// unless the action is die. Before the controller starts, the request is also cached
			// for PlayInitAction. Otherwise the animation starts when forced and different, or
			// when a frozen climb must resume. The result tells whether the requested action is
			// now current.
			if(IsFrozen)
			{
				return false;
			}
			if (IsDie && isSence && actionName != "die")
				return false;
			cacheAction.Clear();
			if (!ActionEventInited)
			{
				cacheAction.action = actionName;
                cacheAction.force = force;
				return false;
			}
			if (animation == null)
			{
				return false;
			}
			// Changes are allowed during the state switch; the caller's allowChangeAction then
			// applies to what follows.
			actionEvent.AllowChangeAction = true;
			actionEvent.SetState(ActionMgr.GetState(actionName));
			if (isStopClimbState)
			{
				isStopClimbState = false;
				actionEvent.PlayAnimation(actionName);
			}
			else if (force && actionEvent.curAction != actionName)
			{
				actionEvent.PlayAnimation(actionName);
			}
			actionEvent.AllowChangeAction = allowChangeAction;
			return actionEvent.curAction == actionName;
		}

		public void RePlayAction()
		{
			if (animation == null)
			{
				return;
			}
			if (!ActionEventInited)
			{
				return;
			}
			actionEvent.RePlayAction();
		}
		/// <summary>
		/// 设置目前状态
		/// </summary>
		/// <returns><c>true</c>, if state never change, <c>false</c> for not set.</returns>
		/// <param name="state">播放动作状态</param>
        public bool SetState(int state)
        {
			// Returns false before the controller starts, and for a dead character in a scene
			// unless the state is DIE.
			if (!ActionEventInited)
			{
				return false;
			}
			if (IsDie && isSence && state != ActionState.DIE)
				return false;
			return actionEvent.SetState(state);
        }

		/// <summary>
		/// 获取当前状态
		/// </summary>
		/// <value>The action state.</value>
        public int ActState
        {
            get
            {
                // -1 before the controller has started, so comparisons with real states fail.
                if (!ActionEventInited)
                {
                    return -1;
                }
                return actionEvent.curActionState;
            }
        }

        public int TempActState
        {
            get
            {
                // 0 before the controller has started.
                if (!ActionEventInited)
                {
                    return 0;
                }
                return actionEvent.tmpActionState;
            }
        }

		/// <summary>
		/// 移动到下一个点
		/// </summary>
		public virtual void NextMove()
        {
			// Pops the front path point and steps to it, or stops when the path is empty. A point
			// with a non-zero state stays queued while a skill allows movement, so jumps are not
			// taken during an attack.
			if (path != null && path.Count > 0)
			{
				var p = path[0];
				
				if(p.state != 0)
				{
					if(IsSkillCanMove)	//攻击时的跳跃不会按行走计算
					{
						return;
					}
				}
				
				path.RemoveAt(0);
				
				NormalPlay();
				MoveStep(p.x / 100f, p.y / 100f, p.state);
			}
			else
			{
				StopMove();
			}
        }

		/// <summary>
		/// Per-frame movement: updates the jump helper and its animations, advances to the next
		/// path point once nextMove is reached, and then walks, climbs or applies skill movement.
		/// deltaTime is first scaled by PlayN.
		/// </summary>
		protected virtual void Move(float deltaTime)
        {
			if (!CanUpdate)
			{
				return;
			}
            //jumpHelper是先设置的状态，nextMove是在NextMove设置的状态
            //如果nextMove下一个点在上面，则第一次会到达下一个点Less0，则调用了NextMove，会修改nextMove
            //再执行下面的jumpHelper.IsLess0时，本来应该是false，此时变成了true
            //如果将if(nextMove != null)放在if(jumpHelper.IsLess0)判断前，会导致下一个点在下面时执行了多余的FallDown
            //为此调整判断条件的顺序来修改这个问题

			deltaTime *= PlayN;
            if (IsJumping)
            {
                jumpHelper.UpdatePos(deltaTime);
                if (jumpHelper.ActState == JumpHelper.UP)
                {
                    // Attack animations played in the air are not overridden by the jump, falling
                    // or landing animations.
                    if(ActState != ActionState.ATTACK1 && ActState != ActionState.JUMP_ATTACK )
                        PlayJumpAction();
                    jumpHelper.UpdateJumpMoreData(JumpSpeed);
                }
                else if (jumpHelper.ActState == JumpHelper.DOWN)
                {
					if(ActState != ActionState.ATTACK1 && ActState != ActionState.JUMP_ATTACK )
						Fall();
                }
                else if(jumpHelper.ActState == JumpHelper.COMPLETE)
                {
					if(ActState != ActionState.ATTACK1 && ActState != ActionState.JUMP_ATTACK )
						FallDown();
					// Resetting ActState to 0 ends IsJumping, so the ground branch below runs on
					// this same frame.
					jumpHelper.ActState = 0;
                }
            }
            
            if (nextMove == null)
            {
                StopMove();
                return;
            }

            Vector3 curPos = Position;

            // Arrival at nextMove is checked only on the ground. A point passed mid-jump is
            // handled after landing.
            if (!IsJumping && nextMove.IsReached(curPos))
            {
                NextMove();
                if (nextMove == null)
                {
                    return;
                }
            }

            if (!IsJumping)
            {
                // Position advances only while a run-type state is active. In a skill-movement
                // state, SkillForward moves the character and the animation logic below is
                // skipped.
                if (ActionMgr.IsRunState(ActState))
                {
                    Forward(deltaTime);
                }
                else if(IsSkillCanMove)
                {
                    SkillForward(deltaTime);
					return;
                }

                // On walkable tiles the animation follows the ground: climb on stairs, otherwise
                // run and face nextMove. On a non-walkable tile outside a run state, the character
                // is put back on LastTx/LastTy, idled, and CanWalk is set again.
                if (CanWalk)
                {
                    if (IsStairs)
                    {
                        if (ActState != ActionState.CLIMB || isStopClimbState)
                        {
                            Climb();
                        }
                    }
                    else
                    {
                        Run(ActState == ActionState.CLIMB);
                        if (curPos.x < nextMove.x)
                        {
                            if (IsMirror)
                                ChangeDirect(Directions.RIGHT);
                        }
                        else if (curPos.x > nextMove.x)
                        {
                            if (!IsMirror)
                                ChangeDirect(Directions.LEFT);
                        }
                    }
                }
                else if(!(ActionMgr.IsRunState(ActState)))
                {
                    SetTilePos(LastTx, LastTy);
                    Idel();
					CanWalk = true;
                }
            }
        }

        public bool IsStopped
        {
            get
            {
                //无跳动播放idel
                if (ActState == ActionState.IDEL)
                    return true;
                //当前跳动且为梯子跳动时，角色已经是完成了攀爬动作，站立
                if (IsStairs && ActState == ActionState.CLIMB && isStopClimbState)
                    return true;
                return false;
            }
        }

        protected void Fall()
        {
            // Plays falling only once per descent, and re-aims facing from the jump speed.
            if (ActState != ActionState.FALLING)
            {
                PlayAction("falling", true);
                AdjustJumpDir();
            }
        }

		protected virtual void FallDown()
		{
			if (ActState != ActionState.FALL)
            {
                PlayAction("fall", true);
            }
		}

		public virtual bool IsJumping
		{
			// Airborne whenever a helper exists and its state is not 0. Move resets that state to
			// 0 on landing.
			get { return jumpHelper != null && jumpHelper.ActState != 0; }
		}

		protected Animation animation
		{
			// Looked up on the body at every access. It is null before a body exists, which
			// PlayAction and RePlayAction treat as not ready.
			get
			{
				if (body == null)
				{
					return null;
				}
				return body.GetComponent<Animation>();
			}
		}
        
		#region 动画相关处理

		/// <summary>
		/// Identity here. It is virtual so that derived displays can map clip names to the keys
		/// used in ARole.Astates.
		/// </summary>
		protected virtual string FilterJob(string actionName)
		{
			return actionName;
		}

        /// <summary>
        /// 初始化动画formula
        /// </summary>
        /// <param name="aRole">ARole.</param>
        private void InitAnimation(ARole aRole)
		{
			// Adds the configured events from aRole only to clips that have none yet. Event times
			// in AState are fractions of the clip length: 0.5 on a 1.2 s clip fires at 0.6 s.
			Animation anim = body.GetComponent<Animation>();
			if (anim == null)
			{
				return;
			}

			foreach (AnimationState state in anim)
			{
				string action = state.name;
				action = FilterJob(action);
				if (!aRole.Astates.ContainsKey(action))
				{
					continue;
				}
				AState aState = aRole.Astates[action];
				if (aState == null)
					continue;
				if (state.clip.events.Length == 0 && aState != null)
				{
					foreach (AEvent ae in aState.AEvents)
					{
						AnimationEvent aEvent = new AnimationEvent();
						aEvent.time = state.length * ae.time;
						aEvent.functionName = ae.functionName;
						aEvent.intParameter = ae.intParameter;
						aEvent.stringParameter = ae.stringParameter;
						state.clip.AddEvent(aEvent);
					}
				}
			}
		}

		#endregion

		public void ShowFootShadow(bool val)
		{
			// Idel and Run turn the shadow back on, so a false set here lasts until the next of
			// those.
			showFootShadow = val;
		}
		protected virtual void CheckFootShadow()
		{
			// The shadow shows only on the ground, outside climbing and death, on a walkable tile,
			// and when ShowFootShadow has not turned it off.
			SetFootShowdowVisible(!IsJumping && ActState != ActionState.CLIMB && 
				                     ActState != ActionState.DIE && showFootShadow && CanWalk);
		}
		
		public override void Update (float deltaTime)
		{
			// Order per frame: base update, movement, shadow, controller manager, then restoring
			// the speed of a warned action.
			base.Update (deltaTime);
            Move(deltaTime);
			CheckFootShadow();
			if (controlerMgr != null)
			{
				controlerMgr.Update(deltaTime);
			}
			if(warnAction.action != null)
			{
				// Speed is restored only while the warned action is the one playing. If another
				// action replaced it, the warning stays pending.
				if (warnAction.action == this.CurAction)
				{
					if(CurrAnimationTime() >= warnAction.normalWarnTime)
					{
						ChangeActionSpeed(warnAction.action, 1.0f);
						warnAction.Clear();
					}
				}
			}
        }

        public void StartShowModelBeAttackedEffect()
        {
            if (StartShowModelBeAttackedEffectTask != null)
            {
                StartShowModelBeAttackedEffectTask.Stop();
                StartShowModelBeAttackedEffectTask = null;
            }
            // Restarting the flash stops the running one first, so tints from two hits do not
            // interleave.
            StartShowModelBeAttackedEffectTask = CoroutineManager.StartCoroutine(ShowModelBeAttackedEffect(), true);
        }

        IEnumerator ShowModelBeAttackedEffect()
        {
            // Tints the body over nine frames, moving between the two attack colours, then removes
            // the tint.
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep1Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep1Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep2Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep2Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.RedEnd);
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep2Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep2Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep1Color);
            yield return 0;
            ModelEffectManager.ShowSpriteColorEffect(body, ColorConst.BeAttackStep1Color);
            yield return 0;
            ModelEffectManager.RemoveSpriteColorEffect(body);
            yield return 0;
        }

		public void EndModelColorEffect()
		{
			ModelEffectManager.RemoveSpriteColorEffect(body);
		}

		public List<uint> LearnedSkills
		{
			get
			{
				return ControlerMgr.LearnedSkills;
			}
		}
		/// <summary>
		/// cd是否准备好（包括全局CD限制）
		/// </summary>
		/// <returns><c>true</c>, if skill C.D. was ised, <c>false</c> otherwise.</returns>
		/// <param name="skillId">Skill identifier.</param>
		public bool IsSkillCDReady(uint skillId)
		{
			return ControlerMgr.IsSkillCDReady(skillId);
		}

		/// <summary>
		/// 转动角色
		/// </summary>
		/// <param name="pos">Position.</param>
		public void SmoothAngleChange(Vector3 pos)
		{
			ControlerMgr.SmoothAngleChange(pos);
		}

		/// <summary>
		/// 平滑角色旋转到指定角度
		/// </summary>
		/// <param name="angle">Angle.</param>
		public void SmoothAngleChangeByAngle(int angle)
		{
			ControlerMgr.SmoothAngleChangeByAngle(angle);
		}

		public uint GetMinCDSkillID()
		{
			return ControlerMgr.GetMinCDSkillID();
		}
		
		public int GetMinCDSkillIndex()
		{
			return ControlerMgr.GetMinCDSkillIndex();
		}

		public void ShowBeAttackedEffect(ActionVo vo)
		{
			ControlerMgr.ShowBeAttackedEffect(vo);
		}
		public virtual void BeAttacked(ActionVo vo)
		{
			// Hits are ignored while airborne. Otherwise they are passed on only when the
			// controller says the action can be broken and the character is not frozen.
			if (IsJumping)
			{
				return;
			}
			if (CanBeBreak() && !IsFrozen)
			{
				ControlerMgr.BeAttacked(vo);
			}
		}

		public void GeneralAngryParam(ActionVo vo)
		{
			ControlerMgr.GeneralAngryParam(vo);
		}

		public string CurAction
		{
			get
			{
				if (!ActionEventInited)
				{
					return null;
				}
				return actionEvent.curAction;
			}
		}
		
		public float CurrAnimationTime()
		{
			if (!ActionEventInited)
			{
				return 0f;
			}
			return actionEvent.CurrAnimationTime();
		}
		
		public float CurrAnimationLength()
		{
			if (!ActionEventInited)
			{
				return 0f;
			}
			return actionEvent.CurrAnimationLength();
		}

		/// <summary>
		/// 获取状态对应动画的时长,若动画不存在默认返回1秒
		/// </summary>
		/// <returns></returns>
		public float GetAnimationLength(int state)
		{
			// Falls back to 1 s before the controller starts, or when the state's animation has
			// zero length.
			if (!ActionEventInited)
			{
				return 1f;
			}
			string action = ActionMgr.GetAction(state);
			float ret = actionEvent.GetAnimationLength(action, true);

			if (ret == 0f)
			{
				ret = 1f;
			}
			return ret;
		}

		private bool ActionEventInited
		{
			get
			{
				// Gate used throughout: the controller must exist and have started before state,
				// animation time or playback are touched.
				return actionEvent && actionEvent.isStart;
			}
		}
		
		/// <summary>
		/// 角色自身打断
		/// </summary>
		public void CheckBreak()
		{
			ControlerMgr.CheckBreak();
		}

		/// <summary>
		/// 检查伤害跌落反弹
		/// </summary>
		public virtual void CheckHurtDrop(){}
		
		public bool HasAnimation(string name)
		{
			if (!ActionEventInited)
			{
				return false;
			}
			return actionEvent.HasAnimation(name);
		}
		
		public bool HasAnimation(int state)
		{
			if (!ActionEventInited)
			{
				return false;
			}
			return actionEvent.HasAnimation(state);
		}

		public void AddHudView(bool isDodge, bool isCrit, bool isParry, long cutHp, long curHp, Color color,
		                       HeadInfoItemType type = HeadInfoItemType.HP, bool isMe = false, bool split = false)
		{
			ControlerMgr.AddHudView(isDodge, isCrit, isParry, cutHp, curHp, color, type, isMe, split);
		}

        public virtual void InitHealthView()
        {
            // Creates the health bar under the pivot once, sets its fill to CurHp / Hp and hides
            // it. With 300 of 1200 HP, the slider shows 0.25.
            InitPivot();
            if (healthView == null)
            {
                healthView = HudView.Instance.AddItem("health", pivot.transform, HudView.Type.Monster, 18, default(Vector3));
                _healthSlider = NGUITools.FindInChild<UISlider>(healthView, "health");
            }
            _healthSlider.value = (BaseRoleVo.CurHp / (float)BaseRoleVo.Hp);
            SetHealthVisible(false);
        }
		/// <summary>
		/// 隐藏或显示血条
		/// </summary>
		/// <param name="val">If set to <c>true</c> value.</param>
		public void SetHealthVisible(bool val)
		{
			if (healthView)
			{
                if (healthView.activeSelf != val)
                {
                    healthView.SetActive(val);
                }
			}
		}

		public void OnHpChange()
		{
			DelayChangeHp();
		}


		/// <summary>
		/// 血量的显示是延迟显示的
		/// </summary>
		protected virtual void DelayChangeHp()
		{
		}
       
		
		
        #region 初始化

        public override void Reset(DisplayVo vo = null)
        {
            // Reinitialises the action controller if it has started, re-enables the foot shadow
            // and resets the controller manager.
            base.Reset(vo);

			if (ActionEventInited)
			{
				actionEvent.InitAction();
			}
            showFootShadow = true;
            ResetControler();
        }

        public virtual void ResetControler()
        {
			if (ControlerMgr != null)
			{
				ControlerMgr.Reset();
			}
        }

		/// <summary>
		/// 设定动画剔除模式
		/// </summary>
		/// <param name="type">动画剔除模式.</param>
		public void SetCullingType(AnimationCullingType type)
		{
			if (ActionEventInited)
				actionEvent.SetCullingType(type);
		}



        #endregion
        protected void HurtFly()
        {
            PlayAction("hitfly", true);
        }


		public void SynUseSkill(uint skillId, Vector3 target)
		{
			ControlerMgr.SynUseSkill(skillId, target);
		}
		
		public override void DisposeHudview()
		{
			base.DisposeHudview ();
			DestoryHealth ();
		}

		public override void Clear()
		{
			// Drops every pending step, path and end callback, as well as any warned action.
			base.Clear();
			ClearWarnAction();
			ClearPath();
			ClearRoleEnterPath();
			nextMove = null;
			moveEndCallback=null;
		}

		public ulong CheckReflect(ulong cutHp, ActionDisplay enemy)
		{
			return ControlerMgr.CheckReflect(cutHp, enemy);
		}

		public List<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillBaseVo, bool excludeNMustKill = false)
		{
			return ControlerMgr.GetEnemyDisplay(skillBaseVo, excludeNMustKill);
		}

		public void OnPlayAction(string action)
		{
			if (ControlerMgr != null)
			{
				ControlerMgr.OnPlayAction(action);
			}
		}
		/// <summary>
		/// 检测到就打断技能特效
		/// </summary>
		public void ClearSkillEffect()
		{
			ControlerMgr.ClearSkillEffect();
		}

        /// <summary>
        /// Per-action speeds set through ChangeActionSpeed. They are kept whether or not the
        /// controller has started.
        /// </summary>
        private Dictionary<string, float> actionSpeed;
		/// <summary>
		/// 改变动作播放速比
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="speed">Speed.</param>
		public void ChangeActionSpeed(string action, float speed)
        {
            // The speed is remembered in actionSpeed and also pushed to the controller once it has
            // started.
            if (actionSpeed == null)
                actionSpeed = new Dictionary<string, float>();
            if (!actionSpeed.ContainsKey(action))
                actionSpeed.Add(action, speed);
            else
                actionSpeed[action] = speed;
			if (ActionEventInited)
			{
				actionEvent.ChangeActionSpeed(action, speed);
			}
        }

		/// <summary>
		/// 调整收招告警动作
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="speed">Speed.</param>
		/// <param name="normalTime">Normal time.</param>
		public void AdjustActionWarnTime(string action, float speed, float normalTime)
		{
			// Changes the speed now; Update restores speed 1 once the action reaches normalTime.
			ChangeActionSpeed(action, speed);
			warnAction.action = action;
			warnAction.normalWarnTime = normalTime;
		}

		public void ClearWarnAction()
		{
			warnAction.Clear();
		}
		public bool bStiff
		{
			get{ return ControlerMgr.bStiff; }
		}

		/// <summary>
		/// 清空移动信息
		/// </summary>
		public void StopMoveMent()
		{
			ControlerMgr.StopMoveMent();
		}

		/// <summary>
		/// 位移
		/// </summary>
		/// <param name="delay">Delay.</param>
		/// <param name="time">Time.</param>
		/// <param name="movement">Movement.</param>
		/// <param name="moveType">Move type.</param>
		public void Movement(float delay, float time, float movement, int moveType)
		{
			ControlerMgr.Movement(delay, time, movement, moveType);
		}

        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage,
                                 DamageParms parms)
        {
            // Role displays use RoleControlerMgr; any other display is sent to PetControlerMgr.
            if (this is RoleDisplay)
            {
                Mgr<RoleControlerMgr>().OnAttackOver(attacker, enemy, cutHp, damage, parms);
            }
            else
            {
                Mgr<PetControlerMgr>().OnAttackOver(attacker, enemy, cutHp, damage, parms);
            }

        }

        public void OnSkillOver(BaseDisplay attacker)
        {
            // Displays that are neither roles nor pets ignore this notification.
            if (this is RoleDisplay)
            {
                Mgr<RoleControlerMgr>().OnSkillOver(attacker);
            }
			else if (this is PetDisplay)
			{
				Mgr<PetControlerMgr>().OnSkillOver(attacker);
			}
        }

        public void BeAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage,
                                 DamageParms parms)
        {
            // Only role displays forward this notification.
            if (this is RoleDisplay)
            {
                Mgr<RoleControlerMgr>().BeAttackOver(attacker, enemy, cutHp, damage, parms);
            }
        }

		/// <summary>
		/// 检查硬直多段
		/// </summary>
		/// <param name="num">Number.</param>
		public void CheckDamage(int num)
		{
			if (ControlerMgr != null)
			{
				ControlerMgr.CheckDamage(num);
			}
		}
		public bool IsSmoothAngle
		{
			get{ return ControlerMgr.IsSmoothAngle; }
		}

		public virtual void DeathCallBack(int type) {}
        /// <summary>
        /// 检查移动到的格子类型
        /// </summary>
        protected virtual byte CheckTile()
        {
            // Reads the current tile's value: flag 2 sets IsAlpha, and MapParser decides CanWalk.
            // LastTx/LastTy record every tile entered, LastWalkTx/LastWalkTy only walkable ones.
            // Entering a non-walkable tile while climbing switches to running.
            var _mapParser = MapParser.Instance;

            byte val = _mapParser.GetTileVal(curTx, curTy);
            IsAlpha = _mapParser.IsTypeByVal(val, 2);
            CanWalk = _mapParser.IsCanMoveByVal(val);

            LastTx = curTx;
            LastTy = curTy;


			if (CanWalk)
            {
                LastWalkTx = curTx;
                LastWalkTy = curTy;
            }
			//如果从可行走格子走向不可行走格子
			else if (ActState == ActionState.CLIMB)
			{
				Run(true);
			}

            return val;
        }

		public bool IsDie{
			get
			{
				// Dead means CurHp is exactly 0. Without a role VO, the display is never dead.
				var vo = BaseRoleVo;
				return vo != null ? vo.CurHp == 0 : false;
			}
		}

		protected virtual bool IsSkillCanMove
		{
			get
			{
				return ControlerMgr.SkillCanMove;
			}
		}

        public override void SetPos(float x, float y)
        {
            base.SetPos(x, y);

            // Tile checks run only when the new position is on a different tile than
            // LastTx/LastTy, so moves within one tile skip CheckTile.
            GetTilePos(out curTx, out curTy);
            if (curTx != LastTx || curTy != LastTy)
            {
                CheckTile();
            }
        }

		public void PlayInitAction()
		{
			// Applies the request cached while the controller was not ready: a stop or a forced
			// play. With nothing cached, it idles.
			if (cacheAction.action != null)
			{
				if (cacheAction.isStop)
				{
					StopAction(cacheAction.action, cacheAction.time);
				}
				else
				{
					PlayAction(cacheAction.action, true);
				}
				cacheAction.Clear();
			}
			else
			{
				Idel();
			}
		}

		public bool StopAction(string action, float time = 0f)
		{
			// Freezes action at time. Before the controller starts, the request is cached with
			// isStop so that PlayInitAction can apply it later.
			cacheAction.Clear();
			if (!ActionEventInited)
			{
				cacheAction.action = action;
				cacheAction.time = time;
				cacheAction.isStop = true;
				return false;
			}
			actionEvent.StopAction(action, time);
			return true;
		}
		/// <summary>
		/// 角色被冰冻
		/// </summary>
		/// <returns><c>true</c>, if action was frozened, <c>false</c> otherwise.</returns>
		public bool FrozenAction()
		{
			// Breaks the current skill, then freezes. A hit reaction is replaced by a frozen idle;
			// any other action is frozen where it is now.
			BreakAction();
			if (ActionMgr.IsBeAttackState(ActState))
			{
				return StopAction("idel");
			}
			else
			{
				cacheAction.Clear();
				if (!ActionEventInited)
				{
					cacheAction.action = "idel";
					cacheAction.time = 0f;
					cacheAction.isStop = true;
					return false;
				}
				actionEvent.StopAction(CurAction, CurrAnimationTime());
				return true;
			}
		}

		public void HookRightAction()
		{
			// Faces left, hides the foot shadow and plays power on the next timer tick instead of
			// at once.
			ChangeDirect(Directions.LEFT);
			vp_Timer.In(0, delegate
			{
				PlayAction("power", true);
			});
			SetFootShowdowVisible(false);
		}

		public void HookLeftAction()
		{
			ChangeDirect(Directions.RIGHT);
			vp_Timer.In(0, delegate
			{
				PlayAction("power", true);
			});
			SetFootShowdowVisible(false);
		}

		public void ClearSkillCD()
		{
			ControlerMgr.ClearSkillCD();
		}

		public void CheckHitFly()
		{
			ControlerMgr.CheckHitFly();
		}

		public void StartSkillMove(string action)
		{
			ControlerMgr.StartSkillMove(action);
		}

		/// <summary>
		/// 查找怪物的最近阻挡怪物
		/// </summary>
		/// <param name="displayType">Display type.</param>
		/// <param name="dontCheckDir">If set to <c>true</c> dont check dir.</param>
		public ActionDisplay FindNearestCoverEnemy(int displayType = 0, bool dontCheckDir = true)
		{
			return ControlerMgr.FindNearestCoverEnemy(displayType, dontCheckDir);
		}

		/// <summary>
		/// 击飞
		/// </summary>
		/// <param name="floatTime">Float time.</param>
		public virtual void HitFly(int floatTime)
		{
			// Climbing characters cannot be knocked up, and a float time of 0 or less does
			// nothing.
			if (ActState == ActionState.CLIMB)
			{
				return;
			}
			if (floatTime > 0)
			{
				ControlerMgr.HitFly(floatTime);
			}
		}
		/// <summary>
		/// 是否可被打断
		/// </summary>
		public bool CanBeBreak()
		{
			return ControlerMgr.CanBeBreak();
		}


		#region 浮空打倒同步

		public void SynHitFloating(int dir, int action, Vector3 pos, float speedX, float speedY, float bodyY)
		{
			ControlerMgr.SynHitFloating(dir, action, pos, speedX, speedY, bodyY);
		}

		public void SynHitBack(int dir, int action, float time, Vector3 startPos, Vector3 endPos)
		{
			ControlerMgr.SynHitBack(dir, action, time, startPos, endPos);
		}

		public void SynBeAttack(int dir, int action)
		{
			ControlerMgr.SynBeAttack(dir, action);
		}

		#endregion

		#region  buff打断效果

		/// <summary>
		/// 清除英雄身上的所有特效
		/// </summary>
		public void RemoveAllBuffEffect()
		{
			// Destroyed entries are skipped before Destroy, and the dictionary is emptied either
			// way.
			foreach (var item in buffEffDic)
			{
				if(item.Value)
				{
				    GameObject.Destroy(item.Value);
				}
			}
			buffEffDic.Clear();
		}
		/// <summary>
		/// 检测到就打断技能特效
		/// </summary>
		public virtual void BreakAction()
		{
			ControlerMgr.BreakAction();
		}

		/// <summary>
		/// 打破角色技能
		/// </summary>
		/// <param name="dir">方向.</param>
		/// <param name="pos">坐标.</param>
		public void SynBreak(int dir, Vector3 pos)
		{
			ControlerMgr.SynBreak(dir, pos);
		}
		#endregion

		/// <summary>
		/// 清除英雄身上的所有特效
		/// </summary>
		public void InitAllBuffEffect()
		{
			foreach (var item in buffEffDic)
			{
				if(item.Value)
				{
				    GameObject.Destroy(item.Value);
				}
			}
			buffEffDic.Clear();
		}

        public SysBuffVo SetBuffEffect(uint buffID,bool state, bool clear = true, uint level = 1)
		{
		    // Shows, hides or removes the effect object for one buff and returns the buff's
		    // config. A buff whose effect is 0 has no visual and returns at once.
		    var vo = BaseDataMgr.instance.GetSysBuffVo(buffID,level);
            if (vo.effect == 0)
            {
                return vo;
            }
			if(state)
			{
				// An existing effect is only re-shown, and kept hidden while the role is hidden or
				// NoBeFind holds. An entry whose object is gone is removed, so the next call can
				// create it again.
				if(buffEffDic.ContainsKey(buffID))
				{
					var roleVo = BaseRoleVo;
					var b = roleVo != null && (roleVo.isHide() || NoBeFind);
					if (buffEffDic[buffID] == null)
					{
						buffEffDic.Remove(buffID);
					}
					else
						buffEffDic[buffID].SetActive(!b);
				}
				else
				{
					// New effects need the body collider to work out their height.
					if (!BoxCollider)
                    {
                        return vo;
                    }
                    float size;
                    int temEffPosition = vo.eff_position;
                    // eff_position picks the height. 3 uses 0.1, 2 uses half the collider height,
                    // and anything else uses the full height plus 0.2 for roles or 0.1 for others.
                    // A collider 2 high at ScaleN 1 on a role gives 2.2.
                    if (temEffPosition == 3)
                    {
                        size = 0.1f;
                    }
                    else if (temEffPosition == 2)
                    {
                        size = BoxCollider.size.y / 2 * ScaleN;
                    }
                    else
                    {
                        if(this is RoleDisplay)
                        {
                            size = BoxCollider.size.y * ScaleN+0.2f;
    
                        }
                        else{
                            size = BoxCollider.size.y * ScaleN+0.1f;
    
                        }
                    }
					
					// The offset starts pulled toward the camera by Layer along its forward axis
					// and is then raised by size. Effects that can turn use (-z, y, 0) instead of
					// the raw offset.
					Vector3 scale = Vector3.zero - MyCamera.MainCameraForward * Layer;
					scale.y += size;
					if(vo.can_turn)
					{

						EffectMgr.Instance.CreateMainFollowEffect(vo.effect + "", this.gameObject, new Vector3(-scale.z, scale.y, 0), false, null,(obj)=>
                            {
                                LoadBuffEffect(obj,buffID);
                            },true, false, !vo.can_turn,true, Priority.sceneEff);
					}
					else
					{
                        EffectMgr.Instance.CreateMainFollowEffect(vo.effect + "", this.gameObject, scale, false, null,(obj)=>
                            {
                                LoadBuffEffect(obj,buffID);
                            }, true, false, !vo.can_turn, false, Priority.sceneEff);
					}
				}
			}
			else
			{
				// Turning a buff off either clears and forgets its effect or, with clear false,
				// only hides it so a later call can show it again.
				if(buffEffDic.ContainsKey(buffID))
				{
					if(clear){
						if(buffEffDic[buffID]!=null)
							buffEffDic[buffID].GetComponent<EffectControler>().Clear(true);
						buffEffDic.Remove(buffID);
					}else{
						buffEffDic[buffID].SetActive(false);
					}
				}
			}
			return vo;
		}

	    public void LoadBuffEffect(GameObject obj,uint buffID)
        {
            // Load callback for a buff effect. Any earlier object for the buff is cleared first,
            // so at most one is kept.
            if (buffEffDic.ContainsKey(buffID))
            {
                if (buffEffDic[buffID] != null)
                {
                    
                    EffectControler eff = buffEffDic[buffID].GetComponent<EffectControler>();
               
                    if (eff != null)
                    {
                        eff.Clear(true);
                    }
                }
		    
                buffEffDic.Remove(buffID);
            }
            var roleVo = BaseRoleVo;
            // The new object is cleared instead when the display was destroyed or the role no
            // longer has the buff, which covers buffs that end while their effect is loading.
            if (IsDetroyed || roleVo.GetBuffForBuffId(buffID)==null)
            {
                EffectControler eff = obj.GetComponent<EffectControler>();
                if (eff != null)
                {
                    eff.Clear(true);
                }
                return;
            }
            buffEffDic.Add(buffID,obj);
            if (NoBeFind)//隐身
            {
                obj.SetActive(false);
            }
            var t_eff = obj.GetComponent<EffectControler>();
            // Effect quality uses a separate setting for the player's own display.
            if (t_eff != null)
                t_eff.UpdateBuffQuality(this is MeDisplay);
        }


	    public void ShowBuffEffect()
	    {
            // Requests an effect for every buff on the role VO. LoadModelCallBack calls it after a
            // model load.
            var roleVo = BaseRoleVo;
            if (roleVo == null)
            {
                return;
            }
            var list = roleVo.Buffer;
            for (int i = 0; i < list.Count; i++)
            {
                SetBuffEffect(list[i].id, true);
            }
	    }
		public override void CtrIsEnable(bool enabled)
		{
			base.CtrIsEnable (enabled);
			if (ControlerMgr != null)
			{
				ControlerMgr.CtrIsEnable(enabled);
			}
		}
        #region 跳跃动作
        public virtual bool CanJumpNormalAttack()
        {
            return false;
        }

        public virtual void DoJumpNormalAttack(ref int attack)
        {
        }


        /// <summary>
        /// 跳跃当前速度
        /// </summary>
        /// <value>The current jump speed.</value>
        public float CurJumpY
        {
            get
            {
                // 0 on the ground.
                if (IsJumping)
                {
                    return jumpHelper.CurVy;
                }
                return 0f;
            }
        }
        #endregion

		public void ShowActionEffect()
		{
			if (controlerMgr != null)
			{
				controlerMgr.ShowActionEffect();
			}
		}

		public void UseSkillNoneAction(uint skillId)
		{
			if (controlerMgr != null)
			{
				controlerMgr.UseSkillNoneAction(skillId);
			}
			// CheckDamage(0) runs even when no controller manager is attached; CheckDamage checks
			// for that itself.
			CheckDamage(0);
		}

		/// <summary>
		/// 不触发动作
		/// </summary>
		/// <param name="skillId">Skill identifier.</param>
		public void UseSkillNoneAnimation(uint skillId)
		{
			if (controlerMgr != null)
			{
				controlerMgr.UseSkillForce(skillId, false);
			}
		}
		public virtual bool IsCanMove
		{
			get { 
				// Checks in order: airborne may move; floating, dead or no-move roles may not;
				// fight states defer to the skill's SkillCanMove; anything else may move.
				if (IsJumping)
				{
					return true;
				}
				if (ActState == ActionState.FLOATING)
				{
					return false;
				}
				if (IsDie)
				{
					return false;
				}
				var vo = BaseRoleVo;
				if (vo != null && vo.IsNoMove())
				{
					return false;
				}
				if (ActionMgr.IsFightState(ActState))	//技能某时可能可以移动
				{
					return ControlerMgr.SkillCanMove;
				}
				return true;
			}

		}

		public bool IsNoSkill(int action, uint groupId)
		{
			if (BaseRoleVo.isNoUseSkill() && groupId != (int)SkillConst.POWER)	//禁用技能时只能使用动力武装
			{
				return true;
			}

			// Under normal-attack-only status, every action other than ATTACK1 and JUMP_ATTACK is
			// refused.
			if(BaseRoleVo.isNormalAttack())
			{
				return action != ActionState.ATTACK1 && action != ActionState.JUMP_ATTACK;
			}

			return false;
		}

        public bool IsFrozen
        {
			get {
				var vo = BaseRoleVo;
				if (vo == null)
					return false;
				return vo.IsFrozen();
			}
        }

		public bool IsRightHook
		{
			get
			{
				var vo = BaseRoleVo;
				if (vo == null)
					return false;
				return vo.IsHookRight();
			}
		}

		public bool IsLeftHook
		{
			get
			{
				var vo = BaseRoleVo;
				if (vo == null)
					return false;
				return vo.IsHookLeft();
			}
		}
		public bool IsFloating
		{
			get
			{
				return controlerMgr.IsFloating;
			}
			set
			{
				// Setting true is ignored while frozen; false always passes through.
				if (value)
				{
					if (IsFrozen)
					{
						return;
					}
				}
				ControlerMgr.IsFloating = value;
			}
		}

		public void ContinueAction()
		{
			if (ActionEventInited)
			{
				actionEvent.ContinuePlayAction();
			}
		}

        public void UpdateStateFlag(uint state, bool force = false)
        {
            // Applies a new state bit mask to the VO and reacts to it. 0 clears the special
            // states: info is shown again after invisibility or hiding, a stopped action resumes,
            // and the character idles. Otherwise frozen, left hook and right hook are handled in
            // that priority. force re-applies an unchanged flag.
            var vo = BaseRoleVo;
            if (vo == null)
            {
                return;
            }
            if (vo.StateFlag != state || force)
            {
                var orgState = vo.StateFlag;
                vo.StateFlag = state;

                if (state == 0)
                {
                    if ((orgState & StateConst.INVISIBLE) != 0 || (orgState & StateConst.HIDE) != 0)
                    {
                        (this as RoleDisplay).HideInfo(true);
                    }
					//Frozen和Stopped可能连续出现，为了不影响FrozenAnction动画，此时不需要再次动画
                    if (ActionEventInited)
                    {
						if(cacheAction.isStop)
						{
							actionEvent.ContinuePlayAction();
						}
                    }
					Idel();
                }
                else if (IsFrozen)
                {
                    FrozenAction();
                }
				else if (IsLeftHook)
				{
					(this as RoleDisplay).HideInfo(false);
					HookLeftAction();
				}
				else if (IsRightHook)
				{
					(this as RoleDisplay).HideInfo(false);
					HookRightAction();
				}
            }
        }

		
        protected override void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl,
            bool repTexture)
        {
            // A body that finishes loading after the display was destroyed is destroyed instead of
            // attached.
            if (IsDetroyed)
            {
                DestroyGo(modUrl, go);
                return;
            }
            // Steps inside the try are skipped from the first exception on, because the catch
            // below discards it.
            try
            {
                Animation anim = go.GetComponent<Animation>();
                if (anim != null)
                {
                    // An ActionEventController is added only to models that carry an Animation
                    // component.
                    actionEvent = NGUITools.AddMissingComponent<ActionEventController>(go);
                }
                base.LoadModelCallBack(go, texture, modUrl, mappingUrl, repTexture);

                // The body was loaded with mappingUrl; if the VO's texture changed in the
                // meantime, the current one is applied.
                if (mappingUrl != vo.Mapping)
                {
                    ChangeModeText(body, vo.Mapping);
                }


                // The controller is bound to this display and its ARole data only when its
                // animation changed, so the same model is not set up twice.
                if (actionEvent && actionEvent.BodyAnimation != anim)
                {
                    actionEvent.SetDisplay(this);
                    actionEvent.BodyAnimation = anim;
                    ARole aRole = ActionMgr.GetARole(GetActDataKey());
                    actionEvent.aRole = aRole;
                    if (aRole != null)
                    {
                        InitAnimation(aRole);
                    }
                }
                if (BaseRoleVo != null && BaseRoleVo.StateFlag != 0)
                {
                    UpdateStateFlag(BaseRoleVo.StateFlag, true);
                }

				ShowBuffEffect();

                SetShader();
            }
            catch
            {

            }
        }

        protected virtual void SetShader()
        {
        }

        /// <summary>
        /// 播放爬梯动作
        /// </summary>
        public void Climb()
        {
            // Climbing faces right through the base class directly, bypassing the mirroring in
            // ChangeDirect.
            PlayAction("climb", true);
            base.ChangeDirect(Directions.RIGHT);
        }

		public virtual void DoDeath()
		{
		}

		public virtual void Death()
		{
			PlayAction("die", true);
		}

		public void Relive()
		{
			DeathTime = 0f;
			Idel();
		}

		public void ResetSkill()
		{
			List<uint> list = SkillConst.AddNomalSkillList(BaseRoleVo);
			ControlerMgr.ResetSkill(list);
		}

		public ulong CurHp
		{
			get
			{
				if (BaseRoleVo != null)
				{
					return BaseRoleVo.CurHp;
				}
				return 0;
			}
			set
			{
				if (BaseRoleVo != null)
				{
					// Zero is stored as 0 and triggers DoDeath. Without a role VO, the value is
					// dropped.
					if (value > 0)
					{
						BaseRoleVo.CurHp = value;
					}
					else
					{
						BaseRoleVo.CurHp = 0;
						DoDeath();
					}
				}
			}
		}

		public ulong MaxHp
		{
			get
			{
				if (BaseRoleVo != null)
				{
					return BaseRoleVo.Hp;
				}
				return 0;
			}
			set
			{
				if (BaseRoleVo != null)
				{
					BaseRoleVo.Hp = value;
				}
			}
		}

		public virtual int GetSex()
		{
			return 1;
		}

		public uint GetSkillIdByAction(string action)
		{
			// Returns the first learned skill whose group's action maps to the given action name,
			// or 0 when none does.
			List<uint> skills = LearnedSkills;
			if (skills != null)
			{
				foreach (uint skillId in skills)
				{
					var baseVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
					if (baseVo != null)
					{
						var actionVo = BaseDataMgr.instance.GetSysSkillActionVo(baseVo.skill_group);
						if (actionVo != null && ActionMgr.GetAction(actionVo.action_id) == action)
						{
							return skillId;
						}
					}
				}
			}
			return 0;
		}

		public void RefreshAction(string action = null)
		{
			// Clears the controller's current action, so the forced PlayAction restarts the
			// animation even if it is the same one. With no action given, it replays the current
			// one, or idle.
			if (ActionEventInited)
			{
				if (action == null)
				{
					if (actionEvent.CurRealAction != null)
					{
						action = actionEvent.curAction;
					}
					else
					{
						action = "idel";
					}
				}
				actionEvent.tmpActionState = -1;
				actionEvent.curAction = null;
				PlayAction(action, true);
			}
		}

		public void PlayActionNoCheck(string action)
		{
			// Skips the state checks of PlayAction. Without a usable body, or while bodyR is set,
			// only the name is cached. Without a controller, the clip is played directly if it
			// exists.
			if (bodyR || !body)
			{
				cacheAction.action = action;
				return;
			}
			if (actionEvent)
			{
				actionEvent.ReallyPlay(action);
			}
			else
			{
				Animation anim = body.GetComponent<Animation>();
				if (anim != null && anim.GetClip(action) != null)
				{
					anim.Stop();
					anim.Play(action);
				}
			}
		}

		#region 其他显示
		protected void CreateOtherPart()
		{
			
			// Requests each part from the VO IDs, forcing a load for every part that has no object
			// yet.
			ChangeHair(PlayerVo.HairId, GoHair == null);
			ChangeHead(PlayerVo.HeadId, GoHead == null);
			ChangeWeapon(this.vo.WeaponId, GoWeapon == null, false);
			ChangeMount(this.vo.MountId, 0, GoMount == null);
			ChangeWing(this.vo.WingId, GoWing == null);

			ChangeHat(PlayerVo.HatId, GoHat == null);
			ChangeGlasses(PlayerVo.GlassesId, GoGlasses == null);
			ChangeFacepiece(PlayerVo.FacepieceId, GoFacepiece == null);

		}

        protected override void AddOtherPart()
        {
            // Re-attaches the parts already loaded to the current body.
            AddWeapon();
            AddWing();
            AddHead();
			AddMount();
			AddHair();
        }

		public override void CheckReplaceAssets ()
		{
			// For parts marked by their R flags, asks CheckReplacePart whether to load again, and
			// reloads if so. Body and head depend on each other: when both are marked, the model
			// and head reload only once both checks pass.
			if (CheckReplacePart(bodyR, bodyTextureR, vo.ClothUrl, vo.Mapping))
			{
				if ((headR || headTextureR))
				{
					if(CheckReplacePart (headR, headTextureR, headVo.modUrl, headVo.textureUrl))
					{
						LoadMode ();
						ChangeHead (PlayerVo.HeadId, true);
					}
				}
				else
				{
					LoadMode ();
				}
			}
			if (CheckReplacePart (headR, headTextureR, headVo.modUrl, headVo.textureUrl))
			{
				if ((bodyR || bodyTextureR))
				{
					if(CheckReplacePart (bodyR, bodyTextureR, vo.ClothUrl, vo.Mapping) )
					{
						LoadMode ();
						ChangeHead (PlayerVo.HeadId, true);
					}
				}
				else
				{
					ChangeHead (PlayerVo.HeadId, true);
				}
			}

			if (CheckReplacePart (mountR, mountTextureR, vo.mountUrl, vo.mountMapping))
			{
				ChangeMount (vo.MountId, 0, force: true);
			}

			if (CheckReplacePart(wingR, wingTextureR, vo.wingModelUrl, vo.wingMapping))
			{
				ChangeWing(vo.WingId, true);
			}
			
			if (CheckReplacePart(weaponR, false, vo.weaponUrl))
			{
				ChangeWeapon(vo.WeaponId, true, PlayerVo.IsFishingRod);
			}
			if(CheckReplacePart(weaponEffectR, false, vo.weaponEffectUrl))
			{
				ChangeWeaponEffect(true);
			}
		}

		#region 武器效果
		private void ChangeWeaponEffect(bool force = false)
		{
			// Computes the effect URL from weapon ID and star. On a change, the new effect starts
			// loading and the old object is destroyed immediately; a null URL just removes the old
			// effect.
			string prevURL = vo.weaponEffectUrl;
			string change = GoodsConst.GetWeaponEffectUrl(vo.WeaponId, vo.WeaponStar);
			if (change != prevURL || force)
			{
				vo.weaponEffectUrl = change;
				weaponEffectR = false;
				if (change != null)
				{ 
					BatchLoader.LoadUnit(change, 
					                     null,
					                     new CallModelObject((GameObject obj, Texture texture, bool repTexture) => 
					{
						LoadWeaponEffectCallBack(change, obj);
					}), Priority);
				}
				if (GoWeaponEffect != null)
				{
					GameObject.Destroy(GoWeaponEffect);
					GoWeaponEffect = null;
				}
			}
		}

		protected void LoadWeaponEffectCallBack(string url, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			// Stale loads, whose URL is no longer current, and loads that finish after destruction
			// are destroyed. A replaced-object result is dropped; otherwise the effect is attached
			// to the weapon.
			if (url != vo.weaponEffectUrl ||IsDetroyed)
			{
				DestroyGo(url, go);
				return;
			}
			if (GoWeaponEffect != null)
			{
				DestroyGo(GoWeaponEffect);
			}
			GoWeaponEffect = go;
			weaponEffectR = AssetManager.IsReplaceObj(GoWeaponEffect);
			if (weaponEffectR)
			{
				DestroyGo(GoWeaponEffect);
				GoWeaponEffect = null;
				return;
			}
			
			AddWeaponEffect();
		}

		private void AddWeaponEffect()
		{
			// In a scene, the effect shows only when curQ is below 9 for the player's own display
			// or below 4 for others. Without a weapon, the effect is hidden.
			if (GoWeaponEffect != null && GoWeapon != null)
			{
                if (isSence)
                {
                    ExtendUtils.SetActive_EX(GoWeaponEffect, (this is MeDisplay) ? (int)curQ < 9 : (int)curQ < 4);
                }else
                {
                    ExtendUtils.SetActive_EX(GoWeaponEffect, true);
                }
				AttachToParent(GoWeaponEffect.transform, GoWeapon.transform);
				NGUITools.SetLayer(GoWeaponEffect, GoWeapon.gameObject.layer);
				if (GoWeapon.transform.parent != null)
				{
					AdjustParticleEffectScale(GoWeaponEffect);
				}
			}
			else if (GoWeaponEffect)
			{
				ExtendUtils.SetActive_EX(GoWeaponEffect, false);
			}
		}
		#endregion

		#region 武器
		public virtual void ChangeWeapon(uint id, bool force = false, bool isFishWeapon = false)
		{
			// The fishing-rod flag is set first, so later animation setup sees it. A reload
			// happens only when the ID change alters the VO's weapon URL, or when forced.
			PlayerVo.IsFishingRod = isFishWeapon;
			if (this.vo.WeaponId != id || force)
			{
				string last = this.vo.weaponUrl;
				this.vo.WeaponId = this.vo.OrgWeaponId = id;
				if (last != this.vo.weaponUrl || force)
				{
					CreateWeapon(this.vo.weaponUrl);
				}
			}
		}

		#endregion

		#region 脸部饰品

		#region 发部
		/// <summary>
		/// 改变发形
		/// </summary>
		/// <param name="hairId">Hair identifier.</param>
		public void ChangeHair(uint hairId, bool force = false)
		{
            // Hair ID 0 always passes this check. While hat and hair are hidden, only the ID is
            // stored, and HideHairAndHat reloads it later. A new model URL starts a load; a
            // texture-only change just swaps the texture.
            if (headVo.hairId != hairId || hairId == 0 || force)
			{
				PlayerVo.HairId = hairId;
				if (isHideHatAndHair)
				{
					return;
				}
				string lastHairUrl = headVo.hairModUrl;
				string lastTextureUrl = headVo.hairTextureUrl;
				headVo.SetHairId(hairId, vo.job, PlayerVo.sex, vo.fashionId);
				bool hairChange = (headVo.hairModUrl != lastHairUrl);
				bool textureChange = (headVo.hairTextureUrl != lastTextureUrl);
				if (hairChange || force)
				{
					lastHairUrl = headVo.hairModUrl;
					lastTextureUrl = headVo.hairTextureUrl;
					hairR = hairTextureR = false;
					// The URLs are captured so that the callback can tell whether this load is
					// still the wanted one.
					BatchLoader.LoadUnit(lastHairUrl, 
					                     lastTextureUrl,
					                     new CallModelObject((GameObject go, Texture texture, bool repTexture) => 
					{
						LoadHairCallBack(go, texture, lastHairUrl, lastTextureUrl, repTexture);
					}), Priority);
				}
				else if (textureChange)
				{
					ChangeModeText(GoHair, headVo.hairTextureUrl);
				}
			}
		}
		
		/// <summary>
		/// 发型颜色，造型用到
		/// </summary>
		/// <param name="color">Color.</param>
		public void ChangeHairColor(uint color, bool force = false)
		{
			// Skin IDs pack model and colour as model * 100 + colour, so model 12 with colour 3
			// gives 1203. Without a hair model yet, the hair is reloaded first to set one.
			if (headVo.hairModel == 0)
			{
				ChangeHair (PlayerVo.HairId, true);
			}
			uint hairSkin = headVo.hairModel * 100 + color;
			ChangeHairSkin(hairSkin, force);
		}

		/// <summary>
		/// 发型模型
		/// </summary>
		/// <param name="hairModel">Hair model.</param>
		public void ChangeHairModel(uint hairModel, bool force = false)
		{
			if( headVo.hairModel != hairModel || hairModel == 0 || force)
			{
				// Keeps the current colour, the last two digits, on the new model: skin 1203
				// changed to model 15 gives 1503.
				uint hairSkin = hairModel * 100 + headVo.hairSkin % 100;
				headVo.SetHair(hairModel, hairSkin, vo.job, PlayerVo.sex);
			}
			ChangeHair(headVo.hairId, force);
		}

		protected virtual void LoadHairCallBack(GameObject go, Texture texture, string modUrl, string textureUrl, bool repTexture)
		{
			if (go == null)
			{
				return;
			}
			// Stale loads and loads made while hat and hair are hidden are destroyed. Otherwise
			// the old hair is replaced, its collider disabled and it is attached to the head bone.
			if (IsDetroyed || modUrl != headVo.hairModUrl || isHideHatAndHair)
			{
				DestroyGo(modUrl, go);
				return;
			}
			if (GoHair != null)
			{
				DestroyGo(GoHair);
			}
			CheckBox(go);
			GoHair = go;
			hairR = AssetManager.IsReplaceObj(GoHair);
			hairTextureR = repTexture;
			AddHair();

			// A texture that changed during loading is applied afterward.
			if (textureUrl != headVo.hairTextureUrl)
			{
				ChangeModeText(GoHair, headVo.hairTextureUrl);
			}
        }

		private void AddHair()
		{
			if (isHideHatAndHair)
			{
				return;
			}
			if (GoHair != null && body != null)
			{
				//头发silder未初始化会导致重复初始化而闪烁
                ExtendUtils.SetActive_EX(GoHair, !hairR && !hairTextureR && !bodyR && !bodyTextureR);
				// The head_pos bone is cached in HeadNode. Without it, the hair cannot be attached
				// and is destroyed.
				if (HeadNode == null)
				{
					HeadNode = body.transform.Find("head_pos");
				}
				if (HeadNode != null)
				{
					AttachToParent(GoHair.transform, HeadNode);
					// Hair animation is registered with the controller, and the current action is
					// replayed so the hair animates with the body.
					if (actionEvent != null)
					{
						actionEvent.HairAnimation = GoHair.GetComponent<Animation>();
						RePlayAction();
					}
					NGUITools.SetLayer(GoHair, HeadNode.gameObject.layer);
				}
				else
				{
					GameObject.Destroy(GoHair);
				}
				
			}
			else if (GoHair)
			{
				ExtendUtils.SetActive_EX(GoHair, false);
			}
		}

		private void CheckBox(GameObject go)
		{
			var bc = go.GetComponent<BoxCollider>();
			if (bc)
			{
				bc.enabled = false;
			}
		}


		/// <summary>
		/// 发型贴图
		/// </summary>
		/// <param name="hairSkin">Hair skin.</param>
		protected void ChangeHairSkin(uint hairSkin, bool force = false)
		{
			if (headVo.hairSkin != hairSkin || hairSkin == 0 || force)
			{
				headVo.SetHair(headVo.hairModel, hairSkin, vo.job, PlayerVo.sex);
				ChangeModeText(GoHair, headVo.hairTextureUrl);
			}
		}
		#endregion
		#region 脸部
		public void ChangeFace(uint face, bool force = false)
		{
			if (headVo.headModel == 0)
			{
				ChangeHead (PlayerVo.HeadId, true);
			}
			// Uses the same model * 100 + value packing as hair colour.
			uint hairSkin = headVo.headModel * 100 + face;
			ChangeFaceSkin(hairSkin, force);
		}

		/// <summary>
		/// 脸部饰物
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void ChangeFacepiece(uint id, bool force = false)
		{
			if (headVo.pieceId != id || force)
			{	//头部模型id更变则重新加载模型
				PlayerVo.FacepieceId = id;
				string lastUrl = headVo.pieceModUrl;
				headVo.SetPieceId(id);
				// A null piece URL removes the current piece instead of loading one.
				bool facepieceChange = (headVo.pieceModUrl != lastUrl);
				if (facepieceChange || force)
				{
					lastUrl = headVo.pieceModUrl;
					pieceR = false;
					if (lastUrl == null)
					{
						if (GoFacepiece)
						{
							DestroyGo(GoFacepiece);
						}
					}
					else
					{
						BatchLoader.LoadUnit(lastUrl, null, new CallModelObject( (GameObject go, Texture texture, bool repTexture) => {
							LoadPieceCallBack(lastUrl, go);
						}), Priority);
					}
				}
			}
		}

		/// <summary>
		/// 头部配饰
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void ChangeHat(uint id, bool force = false)
		{
			if(headVo.hatId != id || force)
			{
				PlayerVo.HatId = id;
				if (isHideHatAndHair)
				{
					return;
				}
				string last = headVo.hatModUrl;
				headVo.SetHatId(id);
				bool hatChange = (headVo.hatModUrl != last);
				if(hatChange || force)
				{
					last = headVo.hatModUrl;
					hatR = false;
					BatchLoader.LoadUnit(last, null, new CallModelObject( (GameObject go, Texture texture, bool repTexture) => {
						LoadHatCallBack(last, go);
					}), Priority);
				}
			}
		}

		/// <summary>
		/// 眼镜
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void ChangeGlasses(uint id, bool force = false)
		{
			// When SetGlassId sets flag, the ID is a special pair of glasses. Normal glasses are
			// cleared by a recursive call with ID 0, and the special version is applied to the
			// face. Otherwise any special glasses are removed first.
			if(headVo.glassId != id || force || specialGlasses)	//顶头的排外
			{
				PlayerVo.GlassesId = id;
				string last = headVo.glassModUrl;
				var flag = false;
				headVo.SetGlassId(id, ref flag);
				if (flag)
				{
					ChangeGlasses(0, true);
					ChangeSpecailGlasses(id, true);
				}
				else
				{
					if (specialGlasses)
					{
						ChangeSpecailGlasses(0, true);
					}
					bool glassChange = (headVo.glassModUrl != last);
					if(glassChange || force)
					{
						last = headVo.glassModUrl;
						glassR = false;
						if (last == null)
						{
							if (GoGlasses)
							{
								DestroyGo(GoGlasses);
							}
						}
						else
						{
							BatchLoader.LoadUnit(last, null, new CallModelObject( (GameObject go, Texture texture, bool repTexture) => {
								LoadGlassesCallBack(last, go);
							}), Priority);
						}
					}
				}
			}
		}

		/// <summary>
		/// 更换特殊眼镜
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="force">If set to <c>true</c> force.</param>
		public void ChangeSpecailGlasses(uint id, bool force = false)
		{
			// Special glasses animate the face texture. The wardrobe entry's other array holds the
			// face skin, then the frame interval in thousandths of a second, then pairs of values
			// in thousandths, each pair one Vector2. ID 0 restores the normal face and texture
			// transform.
			specialGlasses = id != 0;
            if (id == 0)
            {
                ChangeHead(PlayerVo.HeadId, true);//回复人脸皮肤
                if(headMaterial!=null)
                {
                    headMaterial.mainTextureOffset = new Vector2(0, 0);
                    headMaterial.mainTextureScale = new Vector2(1f, 1f);
                    headMaterial = null;
                }
				specialGlasses = false;
                glassesData = null;
				interval = 0;
            }
            else
            {
                var conf = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
                var other = conf.other;
                uint headSkin = other[0];
                uint tc = other[1];
                interval = tc / 1000f;
                glassesData = new List<Vector2>();
                for (int i = 2; i < other.Length; i += 2)
                {
                    Vector2 tSacle = new Vector2(other[i] / 1000f, other[i + 1] / 1000f);
                    glassesData.Add(tSacle);
                }
				// headSkinChanged stays false until ChangeModeText has loaded the face texture,
				// which keeps UpdateGlasses idle until then.
				headSkinChanged = false;
				ChangeFace (headSkin, force);
			}
		}
		#region 特殊眼镜更换
		/// <summary>
		/// State for special glasses, set by ChangeSpecailGlasses and read by UpdateGlasses.
		/// </summary>
		bool specialGlasses = false;
		bool headSkinChanged = false;
		Material headMaterial;
		private float interval;
		List<Vector2> glassesData;
		#endregion

		/// <summary>
		/// 更新眼镜
		/// </summary>
		public void UpdateGlasses()
		{
			// Uses glassesData entries in pairs, offset then scale, one pair per interval. With
			// interval 0.2 and four vectors (two frames), at 1.0 s the index is 5 % 2 = 1, which
			// uses entries 2 and 3.
			if (specialGlasses && headSkinChanged)
			{
				if(headMaterial == null)
				{
					SkinnedMeshRenderer smr = GoHead.GetComponentInChildren<SkinnedMeshRenderer>();
                    headMaterial = smr.material;
				}
                if (headMaterial != null)
                {
                    int tIndex = (int)((Time.realtimeSinceStartup / interval));
                    int rIndex = tIndex % (glassesData.Count / 2);
                    headMaterial.mainTextureOffset = glassesData[rIndex * 2];
                    headMaterial.mainTextureScale = glassesData[rIndex*2+1];
				}
			}
		}
		protected void ChangeFaceSkin(uint headSkin, bool force = false)
		{
			// Skin 0 or force always reapplies the face texture.
			if (headVo.headSkin != headSkin || headSkin == 0 || force)
			{
				headVo.SetHead(headVo.headModel, headSkin, vo.job, PlayerVo.sex);
				ChangeModeText(GoHead, headVo.textureUrl);
			}
		}
		
		protected void LoadPieceCallBack(string url, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			// Stale loads are destroyed; a replaced-object result is dropped instead of attached.
			if (url != headVo.pieceModUrl ||IsDetroyed)
			{
				DestroyGo(url, go);
				return;
			}
			if (GoFacepiece != null)
			{
				DestroyGo(GoFacepiece);
			}
			GoFacepiece = go;
			pieceR = AssetManager.IsReplaceObj(GoFacepiece);
			if (pieceR)
			{
				DestroyGo(GoFacepiece);
				GoFacepiece = null;
				return;
			}

			AddPiece();
		}


		private Transform GetDecorationNode()
		{
			// Finds and caches the hat_pos bone inside the head. It is null when there is no head
			// or headR is set, which makes the Add methods park decorations hidden under the root.
			if (GoHead == null || headR)
			{
				return null;
			}
			if (!DecorationNode)
			{
				DecorationNode = GoHead.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head/hat_pos");
			}
			return DecorationNode;
		}

		protected void LoadGlassesCallBack(string url, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			if (url != headVo.glassModUrl ||IsDetroyed)
			{
				DestroyGo(url, go);
				return;
			}
			if (GoGlasses != null)
			{
				DestroyGo(GoGlasses);
			}
			GoGlasses = go;
			glassR = AssetManager.IsReplaceObj(go);
			if (glassR)
			{
				DestroyGo(go);
				GoGlasses = null;
				return;
			}
			
			AddGlasses();
		}

		/// <summary>
		/// 眼镜
		/// </summary>
		public void AddGlasses()
		{
			if (GoGlasses != null)
			{
				Transform node = GetDecorationNode();
				// Without a decoration bone, the glasses wait hidden under the root until
				// AddOtherHeadDecoration runs again.
				if (!node)
				{
					AttachToParent(GoGlasses.transform, transform);
					ExtendUtils.SetActive_EX(GoGlasses, false);
					return;
				}
				AttachToParent(GoGlasses.transform, node);
				ExtendUtils.SetActive_EX(GoGlasses, true);
				NGUITools.SetLayer(GoGlasses, node.gameObject.layer);
			}
		}

		
		protected void LoadHatCallBack(string url, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			// Hats that finish loading while hat and hair are hidden are also destroyed.
			if (url != headVo.hatModUrl ||IsDetroyed || isHideHatAndHair)
			{
				DestroyGo(url, go);
				return;
			}
			if (GoHat != null)
			{
				DestroyGo(GoHat);
			}
			GoHat = go;
			hatR = AssetManager.IsReplaceObj(go);
			if (hatR)
			{
				DestroyGo(go);
				GoHat = null;
				return;
			}
			AddHat();
		}
		
		/// <summary>
		/// 帽子
		/// </summary>
		public void AddHat()
		{
			if (isHideHatAndHair)
			{
				return;
			}
			if (GoHat != null)
			{
				Transform node = GetDecorationNode();
				if (!node)
				{
					AttachToParent(GoHat.transform, transform);
					ExtendUtils.SetActive_EX(GoHat, false);
					return;
				}
				AttachToParent(GoHat.transform, node);
				ExtendUtils.SetActive_EX(GoHat, true);
				NGUITools.SetLayer(GoHat, node.gameObject.layer);
			}
		}

		/// <summary>
		/// 脸部饰物
		/// </summary>
		public void AddPiece()
		{
			if (GoFacepiece != null)
			{
				Transform node = GetDecorationNode();
				if (!node)
				{
					AttachToParent(GoFacepiece.transform, transform);
					ExtendUtils.SetActive_EX(GoFacepiece, false);
					return;
				}
				AttachToParent(GoFacepiece.transform, node);
				ExtendUtils.SetActive_EX(GoFacepiece, true);
				NGUITools.SetLayer(GoFacepiece, node.gameObject.layer);
			}
		}
		#endregion
		#endregion
		#region 头部
		/// <summary>
		/// 头部模型
		/// </summary>
		/// <param name="headId">Head identifier.</param>
		public void ChangeHead(uint headId, bool force = false)
		{
			// Head ID 0 or force always reloads. The head config can also hide hair and hat, which
			// is applied before any load.
			if (headVo.headId != headId || headId == 0 || force)
			{//头部模型id更变则重新加载模型
				PlayerVo.HeadId = headId;
				headVo.headId = headId;
				string lastHeadUrl = headVo.modUrl;
				string lastTexturelUrl = headVo.textureUrl;
				headVo.SetHeadId(headId, vo.job, PlayerVo.sex, vo.fashionId);
                HideHairAndHat(headVo.hideHairAndHat);
				bool headChange = (headVo.modUrl != lastHeadUrl);
				bool textureChange = (headVo.textureUrl != lastTexturelUrl);
				if (headChange || force)
				{ 
					lastHeadUrl = headVo.modUrl;
					lastTexturelUrl = headVo.textureUrl;
					headR = headTextureR = false;
					BatchLoader.LoadUnit(lastHeadUrl, 
					                     lastTexturelUrl,
					                     new CallModelObject((GameObject go, Texture texture, bool repTexture) => 
					{
						LoadHeadCallBack(go, texture, lastHeadUrl, lastTexturelUrl, repTexture);
					}), Priority);
				}
				else if (textureChange)
				{
					ChangeModeText(GoHead, headVo.textureUrl);
				}
                
			}
		}

        public void HideHairAndHat(bool hide)
        {
			// Acts only on a change. Hiding deactivates hair and hat; showing forces both to load
			// again from the PlayerVo IDs.
			if (isHideHatAndHair != hide)
			{
				isHideHatAndHair = hide;
	            if(hide){
	                if(GoHair)
	                {
	                    ExtendUtils.SetActive_EX(GoHair, false);
	                }
	                if(GoHat)
	                {
	                    ExtendUtils.SetActive_EX(GoHat, false);
	                }
	            }
	            else{
	                ChangeHat(PlayerVo.HatId, true);
	                ChangeHair(PlayerVo.HairId, true);
	            }
			}
        }

		private bool isHideHatAndHair = false;

		// 保存每个装饰节点的缩放值
		private Dictionary<Transform, float> partScale = null;

		/// <summary>
		/// 父节点隐藏时清除子节点
		/// </summary>
		protected void ClearHeadChildNodes()
		{
			// Detaches the head decorations from the old head, hiding them if headR is set.
			// Clearing DecorationNode makes GetDecorationNode search the new head.
			if (GoFacepiece)
			{
				ResetPartState(GoFacepiece.transform);
				if (headR)
				{
					ExtendUtils.SetActive_EX(GoFacepiece, false);
				}
			}
			if (GoGlasses)
			{
				ResetPartState(GoGlasses.transform);
				if (headR)
				{
					ExtendUtils.SetActive_EX(GoGlasses, false);
				}
			}
			if (GoHat)
			{
				ResetPartState(GoHat.transform);
				if (headR)
				{
					ExtendUtils.SetActive_EX(GoHat, false);
				}
			}
			
			DecorationNode = null;
		}

		private void ResetPartState(Transform transform)
		{
			// Moves a part back to no parent with zero position and rotation. Its scale returns to
			// the one recorded by RecordPartScale, or to 1. Parts that already have no parent are
			// left alone.
			if (transform.parent == null)
			{
				return;
			}
			transform.parent = null;
			transform.localPosition = Vector3.zero;
			transform.localEulerAngles = Vector3.zero;
			if (partScale != null && partScale.ContainsKey(transform))
			{
				transform.localScale = Vector3.one * partScale[transform];
			}
			else
			{
				transform.localScale = Vector3.one;
			}
		}
		/// <summary>
		/// 重置某个形状的贴图
		/// </summary>
		/// <param name="mode">目标形状.</param>
		/// <param name="url">贴图地址.</param>
		protected void ChangeModeText(GameObject mode, string url)
		{
			// Texture swaps are skipped for missing objects, empty URLs and replaced objects. The
			// callback sets the texture flag of whichever part mode is; a null result means the
			// texture could not be loaded.
			if (!mode || string.IsNullOrEmpty(url) || AssetManager.IsReplaceObj(mode))
			{
				return;
			}
            BatchLoader.loadModelTexture(mode, url, delegate(UnityEngine.Object obj)
            {
				bool repTexture = obj == null;
                if (mode == body)
				{
					bodyTextureR = repTexture;
				}
                else if (mode == GoHead)
				{
					headTextureR = repTexture;
					headSkinChanged = !repTexture;
				}
                else if (mode == GoWing)
				{
					wingTextureR = repTexture;
				}
                else if (mode == GoMount)
				{
					mountTextureR = repTexture;
				}
                else if (mode == GoHair)
				{
					hairTextureR = repTexture;
				}
			}, Priority);
		}
		
		protected virtual void LoadHeadCallBack(GameObject go, Texture texture, string modUrl, 
            string textureUrl, bool repTexture)
		{
			if (null == go)
			{
				return;
			}
			if (IsDetroyed || modUrl != headVo.modUrl)
			{
				DestroyGo(modUrl, go);
				return;
			}
			if (GoHead != null)
			{
				DestroyGo(GoHead);
			}
			
			CheckBox(go);
		    // headMaterial belonged to the previous head and is fetched again by UpdateGlasses.
		    headMaterial = null;
			GoHead = go;
			headR = AssetManager.IsReplaceObj(GoHead);
			headTextureR = repTexture;
			AddHead();
            if (textureUrl != headVo.textureUrl)
			{
				ChangeModeText(GoHead, headVo.textureUrl);
			}
		}

		protected virtual bool NeedAddHead
		{
			get{ return false; }
		}
		private void AddHead()
		{
			// NeedAddHead is false here, so only derived displays that override it attach a
			// separate head.
			if (!NeedAddHead)
			{
				return;
			}
            if (GoHead != null && body != null)
            {
                //头部silder未初始化会导致重复初始化而闪烁
                ExtendUtils.SetActive_EX(GoHead, !headR && !headTextureR && !bodyR && !bodyTextureR);
                // When the head is marked but the body is not, the body is hidden and
                // LoadRepModel(false) is called.
                if( (headR || headTextureR) && !bodyR && !bodyTextureR)
                {
                    ExtendUtils.SetActive_EX(body, false);
                    LoadRepModel(false);
                }
                else
                {
                    ExtendUtils.SetActive_EX(body, true);
                }
                if (HeadNode == null)
                {
                    HeadNode = body.transform.Find("head_pos");
                }
                if (HeadNode != null)
                {
                    AttachToParent(GoHead.transform, HeadNode);
                    // Decorations are moved from the old head onto the new one.
                    ClearHeadChildNodes();
                    AddOtherHeadDecoration();
                    if (actionEvent != null)
                    {
                        actionEvent.HeadAnimation = GoHead.GetComponent<Animation>();
                        RePlayAction();
                    }
                    NGUITools.SetLayer(GoHead, HeadNode.gameObject.layer);
                }
                else
                {
                    GameObject.Destroy(GoHead);
                }
            }
            else
            {
                if (body)
                    ExtendUtils.SetActive_EX(body,false);
                if (GoHead)
                    ExtendUtils.SetActive_EX(GoHead, false);
            }
		}

		protected void AddOtherHeadDecoration()
		{
			AddPiece();
			AddGlasses();
			AddHat();
			AddHair();
		}
		
		#endregion
		#region 武器
		/// <summary>
		/// 创建武器
		/// </summary>
		/// <param name="url">URL.</param>
		public virtual void CreateWeapon(string url)
		{
            weaponR = false;

            // For the player's own display, the weapon is hidden when both RoleMode weapon checks
            // are false and the weapon ID is 0. An empty URL keeps the previous visibility;
            // otherwise the weapon is shown, loaded and its effect refreshed.
            if(!Singleton<RoleMode>.Instance.m_isWeapon && this is MeDisplay && !Singleton<RoleMode>.Instance.IsWeapon() && vo.WeaponId == 0)
            {
                ShowHideWeapon(false);
                return;
            }
            if (string.IsNullOrEmpty(url))
			{
				ShowHideWeapon(showWeapon);
				return;
			}
			ShowHideWeapon(true);

			_weaponUrl = url;

			BatchLoader.LoadUnit(url, null, new CallModelObject( (GameObject obj, Texture texture, bool repTexture) => {
				LoadWeaponCallBack(url, obj);
			}), Priority);
			ChangeWeaponEffect(false);
		}
		
		protected void LoadWeaponCallBack(string url, GameObject go)
		{
			if (go == null)
			{
				return;
			}
			if (url != vo.weaponUrl || IsDetroyed)
			{
				DestroyGo(url, go);
				return;
			}
			if (GoWeapon != null)
			{
				DestroyGo(GoWeapon);
			}
			GoWeapon = go;
			// A replaced-object result is destroyed and no weapon is attached. A real weapon gets
			// its shader reloaded before it is attached.
			weaponR = AssetManager.IsReplaceObj(GoWeapon);
			if (weaponR)
			{
				DestroyGo(GoWeapon);
				GoWeapon = null;
				return;
			}

			ModelEffectManager.ReloadShader(GoWeapon);
			AddWeapon();
		}

		private String _weaponUrl;

		public Vector3 GetLeftHandPos()
		{
			Transform tempTransform=	body.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand");
				
			// Returns Vector3.zero when the hand bone is not found.
			if(tempTransform)
				return tempTransform.transform.position;
			return Vector3.zero;
		}

		public Vector3 GetRightHandPos()
		{
			// Uses the cached weapon bone when it is available.
			if (TransWeaponHand)
			{
				return TransWeaponHand.transform.position;
			}
			Transform tempTransform=	body.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/weapon_hand");
			
			if(tempTransform)
				return tempTransform.transform.position;
			return Vector3.zero;
		}
		
		/// <summary>
		/// 给角色添加武器
		/// </summary>
		public void AddWeapon()
		{
			if (GoWeapon != null && body != null)
			{
				// The weapon_hand bone is cached in TransWeaponHand; if it is missing, nothing is
				// attached.
				if (TransWeaponHand == null)
				{
					Transform trans = body.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/weapon_hand");
					if (trans != null)
					{
						TransWeaponHand = trans;
					}
					else
					{
						return;
					}
				}
				Transform hand = TransWeaponHand;
				ShowHideWeapon(showWeapon);
				AttachToParent(GoWeapon.transform, hand);
				NGUITools.SetLayer(GoWeapon, hand.gameObject.layer);
				ChangeUIDepth(GoWeapon);
				if (actionEvent != null && actionEvent.WeaponAnimation != null)
				{
					RePlayAction();
				}
				
				AdjustParticleEffectScale(GoWeapon);
                if (isSence)
                {
                    // Outside the quality threshold (curQ below 9 for the player's own display,
                    // below 4 for others), the weapon's quality effects are turned off.
                    if (!((this is MeDisplay) ? (int)curQ < 9 : (int)curQ < 4))
                    {
                        QualityMgr.SetQuality(GoWeapon, false);
                    }
                }
				AddWeaponEffect();
			}
		}

		private void InitWeaponAnimation()
		{
			if (actionEvent == null)
			{
				return;
			}
			// Only a shown fishing rod with a fish_idel child drives a weapon animation; every
			// other case clears it.
			if (showWeapon)
			{
				if (PlayerVo.IsFishingRod && GoWeapon)
				{
					GameObject obj = NGUITools.FindChild(GoWeapon, "fish_idel");
					if (obj)
					{
						actionEvent.WeaponAnimation = obj.GetComponent<Animation>();
					}
				}
				else
				{
					actionEvent.WeaponAnimation = null;
				}
			}
			else
			{
				actionEvent.WeaponAnimation = null;
			}
		}
		
		public void ShowHideWeapon(bool v)
		{
			this.showWeapon = v;
			// Visibility is applied to the hand bone, which hides the weapon and its effect
			// together.
			if (TransWeaponHand)
			{
				TransWeaponHand.gameObject.SetActive(v);
			}
			InitWeaponAnimation();
		}
		#endregion
		#region 翅膀
		/// <summary>
		/// 改变翅膀
		/// </summary>
		/// <param name="wingId">Wing identifier.</param>
		public void ChangeWing(uint wingId, bool force = false)
		{
			string last = vo.wingModelUrl;
			string wlast = vo.wingMapping;
			// Setting WingId updates the VO's URLs. A model change or force reloads; a
			// texture-only change swaps the texture.
			this.vo.WingId = this.vo.OrgWingId = wingId;
			bool texChange = (wlast != vo.wingMapping);
			bool modelChange = (last != vo.wingModelUrl);
			if (modelChange || force)
			{//外观发生改变则重新加载模型
				CreateWing(vo.wingModelUrl, vo.wingMapping);
			}
			else if (texChange)
			{
				ChangeModeText(this.GoWing, this.vo.wingMapping);
			}
		}

		/// <summary>
		/// 创建翅膀
		/// </summary>
		public void CreateWing(string modelUrl, string mappingUrl)
		{
			// The old wing is destroyed at once, so there is no wing until the load finishes. An
			// empty URL just removes it.
			wingR = wingTextureR = false;
			if (GoWing != null)
			{
				GameObject.Destroy(GoWing);
				GoWing = null;
			}
			if (string.IsNullOrEmpty(modelUrl))
			{
				return;
			}
			BatchLoader.LoadUnit(modelUrl, 
			                     mappingUrl,
			                     new CallModelObject((GameObject go, Texture texture, bool repTexture) => 
			{
				LoadWingCallBack(go, texture, modelUrl, mappingUrl, repTexture);
			}), Priority);
		}

		protected virtual void LoadWingCallBack(GameObject go, Texture texture, string modelUrl, string mappingUrl, bool repTexture)
		{
			if (go == null)
			{
				return;
			}
			// Stale loads are destroyed; a texture that changed during loading is applied after
			// attaching.
			if (modelUrl != vo.wingModelUrl || IsDetroyed)
			{
				DestroyGo(modelUrl, go);
				return;
			}
			if (GoWing != null)
			{
				DestroyGo(GoWing);
			}
			GoWing = go;
			wingR = AssetManager.IsReplaceObj(GoWing);
			wingTextureR = repTexture;
			AddWing();
			if (mappingUrl != vo.wingMapping)
			{
				ChangeModeText(GoWing, vo.wingMapping);
			}
		}

		private void ChangeUIDepth(GameObject go)
		{
			// Only for displays outside the scene: an EffectDepth on the part is set to the
			// widget's layer.
			if (!isSence && UIwidget != null)
            {
                EffectDepth ed = NGUITools.AddMissingComponent<EffectDepth>(go);
                ed.AddIntLayer(UIwidget, UILayer);
            }
		}

		private void AddWing()
		{
			// Attached only when neither wingR nor wingTextureR is set. In a scene, the wing's
			// quality effects stay on only when curQ is below 9 for the player's own display or
			// below 3 for others. SetWingScreen runs in every case.
			if (GoWing != null && body != null && !wingR && !wingTextureR)
			{
				if (TransWingBack == null)
				{
					TransWingBack = body.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/wing_back");
				}
				if (TransWingBack != null)
				{
					AttachToParent(GoWing.transform, TransWingBack);
					ChangeUIDepth(GoWing);
					if (actionEvent != null)
					{
						actionEvent.WingAnimation = GoWing.GetComponent<Animation>();
						actionEvent.WingRole = GetVo ().job;
						actionEvent.WingPlay();
					}
					NGUITools.SetLayer(GoWing, TransWingBack.gameObject.layer);
					AdjustParticleEffectScale(GoWing);
                    if (isSence)
                    {
                        if (!((this is MeDisplay) ? (int)curQ < 9 : (int)curQ < 3))
                        {
                            QualityMgr.SetQuality(GoWing, false);
                        }
                    }
                }
				else
				{
					GameObject.Destroy(GoWing);
				}
			}
			SetWingScreen();
		}

        protected bool IsChangeShowState(Quality q,out bool state)
        {
            // Compares visibility at the last applied level curQ with visibility at QualityMgr.Q.
            // state receives the new visibility, and the result says whether it differs. For
            // another display with threshold 3, moving from 2 to 4 returns true with state false.
            var t1 = ((this is MeDisplay) ? (int)curQ < 9 : (int)curQ < (int)q);
            var t2 = ((this is MeDisplay) ? (int)QualityMgr.Q < 9 : (int)QualityMgr.Q < (int)q);
            state = t2;
            return t1 != t2;
        }
        protected override void UpdateQuality()
        {
            if (isSence)
            {
                // Only attached parts are updated, and curQ then records the new level.
                if (QualityMgr.Equals(curQ))
                {
                    return;
                }
                var state = false;
                if (GoWing != null && GoWing.transform.parent && IsChangeShowState(Quality.wing,out state))
                {
                    QualityMgr.SetQuality(GoWing, state);
                }
                if (GoWeapon != null && GoWeapon.transform.parent && IsChangeShowState(Quality.weapon, out state))
                {
                    QualityMgr.SetQuality(GoWeapon, state);

                }
                if (GoMount != null && GoMount.transform.parent  && IsChangeShowState(Quality.mount, out state))
                {
                    QualityMgr.SetQuality(GoMount, state);
                }
                if (GoWeaponEffect != null && GoWeaponEffect.transform.parent != null)
                    ExtendUtils.SetActive_EX(GoWeaponEffect, ((this is MeDisplay) ? (int)curQ < 9 : (int)curQ < 4));
                curQ = QualityMgr.Q;
            }
        }
		

		private void SetWingScreen()
		{
			if (isSence && TransWingBack)
			{
				ExtendUtils.SetActive_EX(TransWingBack.gameObject, !screenWingState);
			}
		}
		#endregion

		#region 坐骑
		/// <summary>
		/// 改变坐骑 可能需要调整角色高度
		/// </summary>
		/// <param name="mountId">Mount identifier.</param>
		public void ChangeMount(uint mountId, byte mountGrade = 0, bool force = false)
		{
			string last = vo.mountUrl;
			string wlast = vo.mountMapping;
			// Setting MountId updates the VO's URLs. A model change or force reloads; a
			// texture-only change swaps the texture.
			this.vo.MountId = this.vo.OrgMountId = mountId;
			bool texChange = (wlast != vo.mountMapping);
			bool modelChange = (last != vo.mountUrl);
			if (modelChange || force)
			{//外观发生改变则重新加载模型
				CreateMount(vo.mountUrl, vo.mountMapping);
			}
			else if (texChange)
			{
				ChangeModeText(this.GoMount, vo.mountMapping);
			}
		}

        /// <summary>
        /// 创建坐骑
        /// </summary>
        public void CreateMount(string modelUrl, string mappingUrl)
        {
			// DisposeMount also hides the mount, so the body returns to the root until the new
			// mount loads and is shown.
			mountR = mountTextureR = false;
			DisposeMount();

            if (!string.IsNullOrEmpty(modelUrl))
            {
				BatchLoader.LoadUnit(modelUrl, 
				                     mappingUrl,
				                     new CallModelObject((GameObject go, Texture texture, bool repTexture) => 
            	{
					LoadMountCallBack(go, texture, modelUrl, mappingUrl, repTexture);
            	}), Priority);
            }
        }

		private void LoadMountCallBack(GameObject go, Texture texture, string modelUrl, string mappingUrl, bool repTexture)
		{
			if (go == null)
			{
				return;
			}
			// Stale loads and loads after destruction are destroyed instead of attached.
			if (modelUrl != vo.mountUrl || IsDetroyed)
			{
				DestroyGo(modelUrl, go);
				return;
			}
			if (GoMount)
			{
				DestroyGo(GoMount);
			}
			GoMount = go;
			mountR = AssetManager.IsReplaceObj(GoMount);
			mountTextureR = repTexture;
			if (string.IsNullOrEmpty(vo.mountUrl))
			{
				if (GoMount)
				{
					GameObject.Destroy(GoMount);
					GoMount = null;
					ResetBodyPos();
				}
				return;
			}
			AddMount();
			if (mappingUrl != vo.mountMapping)
			{
				ChangeModeText(GoMount, vo.mountMapping);
			}
		}

        /// <summary>
        /// 调整角色的父节点
        /// </summary>
		protected void ResetBodyPos()
		{
			// Parents the body to the mount bone while the mount is visible, and sets MountSpeed
			// from the VO. Otherwise it returns the body to the root at OrignalLocalPos with
			// MountSpeed 0. Either way MoveSpeed is recomputed and the pivot height adjusted.
			if (body != null)
			{
				if (MountVisible && GoMount && MountNode)
				{
					body.transform.parent = MountNode;
					body.transform.localPosition = Vector3.zero;
					body.transform.localEulerAngles = Vector3.zero;
					MountSpeed = GetVo ().MountSpeed;
				}
				else
				{
					body.transform.parent = transform;
					body.transform.localPosition = OrignalLocalPos;
					body.transform.localEulerAngles = Vector3.zero;
					MountSpeed = 0;
				}
                AdjustPivotPos();
			}
		}


        /// <summary>
        /// 删除之前的坐骑
        /// </summary>
        public void DisposeMount()
        {
            if (GoMount != null)
            {
                GameObject.Destroy(GoMount);
                GoMount = null;
            }
            SetMountVisible(false);
        }

        /// <summary>
        /// 显示坐骑
        /// </summary>
        public void SetMountVisible(bool visible)
        {
			// A request to show is overridden while screenMountState is set. Nothing happens
			// unless the visibility actually changes.
			if (visible)
			{
				visible = !screenMountState;
			}
			if (MountVisible != visible)
			{
				MountVisible = visible;
				if(GoMount != null)
                	GoMount.SetActive(MountVisible);
				ResetBodyPos();
				RePlayAction();
				if (mountBox)
				{
					mountBox.SetActive(visible);
				}
			}
        }

		GameObject mountBox = null;
		private void AdjustMountBox(GameObject mount)
		{
			// Moves the mount's collider onto a child of BoxGo named mountBox, so it mirrors with
			// the hit box and follows MountVisible. The mount's own collider is destroyed.
			var bc = mount.GetComponent<BoxCollider>();
			if (bc && BoxGo)
			{
				if (mountBox == null)
				{
					mountBox = new GameObject("mountBox");
					AttachToParent(mountBox.transform, BoxGo.transform);
				}
				mountBox.SetActive(MountVisible);
				BoxCollider newBc = NGUITools.AddMissingComponent<BoxCollider>(mountBox);
				newBc.center = bc.center;
				newBc.size = bc.size;
				GameObject.Destroy(bc);
			}
		}
        /// <summary>
        /// 将坐骑加入到body
        /// </summary>
        public void AddMount()
        {
            if ((GoMount != null) && body != null && !mountR && !mountTextureR)
            {
                // Attaches the mount under the root at OrignalLocalPos and finds MountNode from
                // the VO's bone path. ResetBodyPos then parents the body onto that bone.
                AttachToParent(GoMount.transform, transform);
				GoMount.SetActive(MountVisible);
				AdjustMountBox(GoMount);
                // On a non-zero layer, the mount is scaled by MountRatio percent: 150 gives 1.5.
                if (gameObject.layer!=0)
                    GoMount.transform.localScale = Vector3.one * (GetVo().MountRatio / 100f);
                NGUITools.SetLayer(GoMount, gameObject.layer);
                if(Type==900)
                {
                    GoMount.name = body.name;
                }
                else {
                    GoMount.name = "mount";
                }
                GoMount.transform.localPosition = OrignalLocalPos;
                MountNode = GoMount.transform.Find(GetVo().mountBonePath);
				NGUITools.AddMissingComponent<MountAdapter>(GoMount);
				ResetBodyPos();
                ActionEventController actionEvent = body.GetComponent<ActionEventController>();
                if (actionEvent != null)
                {
                    actionEvent.MountType = GetVo().mountType;
                    actionEvent.MountAnimation = GoMount.GetComponent<Animation>();
                    // The mount animation follows the body state: run stays run, anything else
                    // becomes idle.
                    actionEvent.SetState(actionEvent.curActionState == ActionState.RUN ? ActionState.RUN : ActionState.IDEL);
                }
				if (MountVisible)
				{
					RePlayAction();
				}
				AdjustParticleEffectScale(GoMount);
                if (isSence)
                {
                    if (!((this is MeDisplay) ? (int)curQ < 9 : (int)curQ < 5))
                    {
                        QualityMgr.SetQuality(GoMount, false);
                    }
                }
            }else if(GoMount)

            {
                GoMount.SetActive(false);
            }
        }

        protected void AdjustPivotPos()
        {
            if (!pivot)
            {
                return;
            }
            BoxCollider boxCollider = BoxCollider;
            if (boxCollider == null)
            {
                return;
            }
            // Pivot height is the collider height times ScaleN, plus the mount's height in
            // thousandths when mounted: 1.8 plus 500 / 1000 gives 2.3.
            float y = boxCollider.size.y * ScaleN;
            
			if (vo.MountId != 0 && MountVisible)
			{
				var mountVo = BaseDataMgr.instance.GetDataById<SysMount>(vo.MountId);
                int over = (int)mountVo.height;
				float overPts = over / 1000f;
				
				y = y + overPts;
			}
			
			pivot.transform.localPosition = new Vector3(0, y, 0);
		}
        #endregion
		#region 翅膀特效
        protected GameObject ShowWingEffect(bool show)
        {
            if (GoWing != null)
            {
                // The wing_effect child is shown only when show is true and WingMode reports an
                // awakening effect for the wing's ID and star.
                bool isShow = WingMode.getWingAwakenEffectId(this.vo.WingId, this.vo.WingStar);
                GameObject wingEffector = NGUITools.FindChild(GoWing, "wing_effect");
                if (wingEffector != null)
                {
                    wingEffector.SetActive(isShow && show);
                }
                return wingEffector;
			}
			return null;

        }
		#endregion

		public void UpdateMyBloodInfo()
		{
		}

        #region 翅膀隐藏
        public void UpdateWingScreenState(bool state)
        {
            // Stores the hide state and applies it to the wing bone at once.
            screenWingState = state;
            SetWingScreen();
        }
        #endregion
        #region 坐骑隐藏
        public void UpdateMountScreenState(bool state)
        {
            // Stores the hide state and applies it through SetMountVisible.
            screenMountState = state;
            SetMountScreen();
        }

		void SetMountScreen()
		{
			SetMountVisible(!screenMountState);
		}
        #endregion
        #region 时装

        /// <summary>
        /// 模型是否屏蔽时装
        /// </summary>
        bool screenFashionState = false;

        public void UpdateFashionState(bool state)
        {
            screenFashionState = state;
            SetScreenFashion();
        }
        protected void SetScreenFashion()
        {
        }
		#endregion
        #region 特效相关

        /// <summary>
        /// Original start size and speed per particle system, so that repeated scaling starts from
        /// the originals.
        /// </summary>
        private Dictionary<ParticleSystem, PSScale> scaleDic;
        private void AdjustParticleEffectScale(GameObject effect)
        {
            // Records each system's start size and speed the first time it is seen, then reapplies
            // them multiplied by ts and restarts the system. ts is 1, so the originals are
            // restored.
            float ts = 1f;
            ParticleSystem[] pss = effect.GetComponentsInChildren<ParticleSystem>(true);
            PSScale p;
            if (scaleDic == null)
            {
                if (pss.Length > 0)
                    scaleDic = new Dictionary<ParticleSystem, PSScale>();
            }
            else if (scaleDic.Count > 10) //清除无效引用,避免无限制增加
            {
                // Destroyed particle systems are pruned once more than 10 are cached.
                List<ParticleSystem> nullList = null;
                foreach (var item in scaleDic.Keys)
                {
                    if (!item)
                    {
                        if (nullList == null)
                        {
                            nullList = new List<ParticleSystem>();
                        }
                        nullList.Add(item);
                    }
                }
                if (nullList != null)
                {
                    foreach (var item in nullList)
                    {
                        scaleDic.Remove(item);
                    }
                }
            }
            foreach (ParticleSystem ps in pss)
            {
                if (scaleDic.ContainsKey(ps))
                {
                    p = scaleDic[ps];
                }
                else
                {
                    p.startSize = ps.startSize;
                    p.startSpeed = ps.startSpeed;
                    scaleDic.Add(ps, p);
                }
                ps.Clear();
                ParticleSystem.MainModule main = ps.main;
                main.startSize = p.startSize * ts;
                main.startSpeed = p.startSpeed * ts;
                ps.Play();
            }
        }
        #endregion
        protected override void AttachToParent(Transform child, Transform parent)
        {
            // Records the wing's own scale before moving it. Parts currently under another parent
            // are reset first, so they arrive with zero offset.
            RecordPartScale(child);
            if (child.parent != null && child.parent != transform)
            {
                ResetPartState(child);
            }
            base.AttachToParent(child, parent);
        }

		/// <summary>
		/// 记录装饰节点自身的缩放
		/// </summary>
		/// <param name="child">Child.</param>
		private void RecordPartScale(Transform child)
		{
			// Only the wing's scale is remembered, taken once from its absolute world X scale;
			// ResetPartState restores it.
			if(child.gameObject == GoWing){
				if (partScale == null)
				{
					partScale = new Dictionary<Transform, float>();
				}
				
				if (partScale.ContainsKey(child) == false)
				{
					partScale.Add(child, Math.Abs(child.lossyScale.x));
				}
				
				//删除无效引用(避免内存泄漏)
				if (partScale.Count > 1)
				{
					List<Transform> list = null;
					foreach (var item in partScale)
					{
						if (!item.Key)
						{
							if (list == null)
							{
								list = new List<Transform>();
							}
							list.Add(item.Key);
						}
					}
					if (list != null)
					{
						for (int i = 0; i < list.Count; i ++)
						{
							partScale.Remove(list[i]);
						}
					}
				}
			}
		}

        protected override void CleayBodyChildNodes()
        {
            // Detaches head, weapon, wing and hair from the body, hiding them if bodyR is set. The
            // cached bones are then forgotten, so the next Add methods look them up on the new
            // body.
            if (GoHead)
            {
                ResetPartState(GoHead.transform);
				if (bodyR)
				{
					ExtendUtils.SetActive_EX(GoHead, false);
				}
            }
            if (GoWeapon)
            {
                ResetPartState(GoWeapon.transform);
				if (bodyR)
				{
					ExtendUtils.SetActive_EX(GoWeapon, false);
				}
            }
            if (GoWing)
            {
                ResetPartState(GoWing.transform);
				if (bodyR)
				{
					ExtendUtils.SetActive_EX(GoWing, false);
				}
            }
			if (GoHair)
			{
				ResetPartState(GoHair.transform);
				if (bodyR)
				{
					ExtendUtils.SetActive_EX(GoHair, false);
				}
			}

			TransWeaponHand = null;
			TransWingBack = null;
			HeadNode = null;
		}

		#endregion
    }
}
