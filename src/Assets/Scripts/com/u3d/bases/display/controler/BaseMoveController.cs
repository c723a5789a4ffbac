/*
 * Drives scripted motion for an action display: a vertical knock-up arc on the body's local y with
 * optional knockback, a death variant of that arc, timed skill dashes toward a point, and forward
 * or go-and-return movement along the facing. Each motion runs as a coroutine started through
 * CoroutineManager. Its handle is kept in task, skillMoveRoutine or routine, so a restart or
 * StopAllCoroutines can cancel it. The float speeds, hang counter and flags are shared by the
 * IsFloating setter, HitFly, SynFloat, DeathFloating and the StartFloating loop, so callers can
 * change the arc while it runs.
 */
using System;
using System.Collections;
using UnityEngine;

using com.game.data;
using com.game;
using com.game.module.test;
using com.game.module.map;
using com.game.public_enum;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
	public class BaseMoveController : BaseControler
	{
		/// <summary>
		/// Signature of _dropCallBack; EffectCallback and OnMoveEnd pass it the controlled display.
		/// </summary>
		public delegate void DropCallBack (global::com.u3d.bases.display.BaseDisplay display);
		/// <summary>
		/// Receives the horizontal speed _speedX as it stood when the arc landed, before the loop
		/// clears it.
		/// </summary>
		public delegate void FloatEndCallback(float param);
		public bool IsSmoothAngle = false;
		private DropCallBack _dropCallBack = null;//done over callback to display
		private bool _isFloating = false;
		private IEnumerator _floatingEnum;
		private bool _isDeathFloating;
		private float _speedY = 0f;
		private float _speedX = 0f;
		
		/// <summary>
		/// Vertical deceleration per second while rising; falling after the hang frames uses twice
		/// this.
		/// </summary>
		const float aY = 20f;
		const float floatSpeed = 10f;
        /// <summary>
        /// A boss gets 5 * 2 / 3 ≈ 3.33 extra lift on top of floatSpeed, so 13.33 instead of 10.
        /// </summary>
        const float floatSpeedAtFloating = 5f;
		/// <summary>
		/// Number of frames the arc hangs at its apex before it starts to fall.
		/// </summary>
		const int floatMaxTime = 2;
		public bool doArround = true;
		/// <summary>
		/// Hang frames used so far; every new float or hit resets it to 0.
		/// </summary>
		int _nowFloatMaxTime = 0;
		
		private CoroutineTask task;
		private CoroutineTask routine;
		private CoroutineTask skillMoveRoutine;
		
		public BaseMoveController (global::com.u3d.bases.display.ActionDisplay display): base (display)
		{}
		
		/// <summary>
		/// Clears the float flags and enumerator only; the CoroutineTask handles are not stopped
		/// here.
		/// </summary>
		void OnDisable ()
		{			 
			_floatingEnum = null;
			_isFloating = false;
			_isFloating = false;
			_isDeathFloating = false;
		}
		
		/// <summary>
		/// 重置飘浮状态
		/// </summary>
		public void Reset ()
		{
			// Zeroes only the speeds; flags and any running float coroutine are left as they are.
			_speedY = 0f;
			_speedX = 0f;			
		}
		public bool IsFloating {
			get { return _isFloating; }
			// Only true does anything: it interrupts the current action, plays the float pose and
			// adds lift, so repeated hits stack speed.
			set { 
				if (value) {
					display.BreakAction ();
					display.Float ();
					global::com.game.vo.MonsterVo monsterVo = display.MonsterVo;
					if (monsterVo != null) {
						if(monsterVo.SysMonsterVO.quality == (int)EnumMonsterQuality.BOSS){
							_speedY += floatSpeedAtFloating*2/3;//boss需要像上飘多一点
						}
					}
					_speedY += floatSpeed;
					_nowFloatMaxTime = 0;
					// A fresh float starts the loop; during a float a negative sum is mirrored,
					// e.g. -12 + 10 = -2 becomes 2 and the body rises again.
					if (!_isFloating) {
                        DoFloatMove();
                    }
                    else if (_speedY < 0f)
                    {
                        _speedY = -_speedY;
					}
					
					//这里为了解决优化造成的同步问题所做，只有主角拥有管理权时发送
					if(MapParser.Instance.NeedSyn ){
						// Body height is clamped at 0 before sending, so a body below its local
						// origin is reported as 0.
						float bodyY = 0;
						if(display.body){
							bodyY = display.body.transform.localPosition.y;
							if(bodyY<0){
								bodyY = 0;
							}
						}
						// 19 is the same action state that StartFloating checks before returning
						// the display to idle.
						Singleton<MapControl>.Instance.SendSynHitFloat(display.GetVo().Id, display.Type, display.GetDirect (), 19,
						                                     display.Position, _speedX, _speedY, bodyY);
					}
					
				}
			}
		}

		/// <summary>
		/// 开始飘起协程
		/// </summary>
		private void DoFloatMove(){
			// Cancelling the previous float first keeps one float coroutine per controller.
			StopFloating ();
			_isFloating = true;
			_floatingEnum = StartFloating ();
			task = CoroutineManager.StartCoroutine (_floatingEnum, true);				
		}
		/// <summary>
		/// Deaths the floating.
		/// </summary>
		/// <returns>The floating.</returns>
		/// <param name="floatEndCallback">Float end callback.</param>
		public IEnumerator DeathFloating (FloatEndCallback floatEndCallback)
		{
			// Death arc: lift of 2 (floatSpeed / 5) plus a horizontal push of 8.
			_speedY = floatSpeed / 5f;
			_speedX = 8f;//击飞速度
			_nowFloatMaxTime = 0;
			
			// StopAllCoroutines also cancels movement and skill dashes, not only the float.
			if (_isFloating) {
				if (_floatingEnum != null) {
					StopAllCoroutines();
					_floatingEnum = null;
					_isFloating = false;
				}				
			}
			_isFloating = true;
			_isDeathFloating = true;		
			// The caller's coroutine waits here until the arc lands and the callback has run.
			yield return CoroutineManager.StartCoroutine (StartFloating (floatEndCallback), true);
		}
		
		/// <summary>
		/// Starts the floating.
		/// </summary>
		/// <returns>The floating.</returns>
		/// <param name="floatEndCallback">Float end callback.</param>
		public IEnumerator StartFloating (FloatEndCallback floatEndCallback = null)
		{
			// Ground level of the body; the arc ends once the body is back at or below it.
			float originalY = display.OrignalLocalPos.y;
			Vector3 pos;
            do {
                // If the body has gone, the loop exits at once and the end-of-float steps below
                // are not run.
                if (!display.body)
                {
                    yield break;
                }
                pos = display.body.transform.localPosition;
                // With speed 10 and aY 20 the rise lasts 0.5 s and reaches about 100 / 40 = 2.5,
                // the height cap.
                pos.y += (this._speedY) * Time.deltaTime;
                if (this._speedY > 0f)
                {
                    this._speedY -= aY * Time.deltaTime   ;
                }
                else if (this._nowFloatMaxTime < floatMaxTime)
                {
                    this._nowFloatMaxTime++;
                    pos.y -= (this._speedY) * Time.deltaTime;
                }
                else
                {
                    // After the hang frames the body falls at twice the rising deceleration.
                    this._speedY -= aY * 2f * Time.deltaTime;
                }
                if (pos.y < originalY)
                {
                    pos.y = originalY;                    
                }
                else if (pos.y > 2.5f)
                {
                    pos.y = 2.5f;
                    this._speedY = 0f;
                }
                // The knockback moves the display's root opposite to the forward that Movement_
                // uses for the same IsMirror value.
                if (this._speedX > 0f)
                {
                    Transform _p = display.transform;                    
                    if (display.IsMirror)
                    {
                        _p.localPosition += Vector3.right * _speedX * Time.deltaTime;
                    }
                    else
                    {
                        _p.localPosition += Vector3.left * _speedX * Time.deltaTime;
                    }
                }
                display.body.transform.localPosition = pos;
                yield return 0;
            } while ((pos.y>originalY)&& (display.body!=null)); 
			// Only a normal float still in state 19 goes back to idle; a death arc keeps whatever
			// state the death set.
			if (display.ActState == 19 && !_isDeathFloating) {
				display.Idel ();
			}
			_isFloating = false;
			_isDeathFloating = false;
            this._floatingEnum = null;
            this._speedY = 0f;			
			// The callback gets the horizontal speed before it is zeroed below.
			if (floatEndCallback != null) {
				floatEndCallback (_speedX);
			}
            this._speedX = 0f;
            this.task = null;
		}

        /// <summary>
        /// 加速该显示对象、或产生斥力飘浮效果
        /// </summary>
        /// <param name="point">Point.</param>
        /// <param name="vo">Vo.</param>
        /// <param name="action">Action.</param>
        public void StartSkillMove(Vector3 point, SysSkillBaseVo vo, string action)
		{
			// A moveSkillType of 0 means the skill has no dash.
			if (0 == vo.moveSkillType)
			{
				return;
			}

            StopSkillMove();
            skillMoveRoutine = CoroutineManager.StartCoroutine(SkillMove(point, vo, action), true);
		}

		private IEnumerator SkillMove(Vector3 point, SysSkillBaseVo vo, string action)
		{
			bool stop = false;
			// moveSkillParam[0] is in milliseconds, e.g. 300 gives a 0.3 s dash.
			float moveTime = vo.moveSkillParam[0] * 0.001f;
			float startTime = Time.time;
			Vector3 startPos = display.Position;
			Vector3 vec = Vector3.zero;
			// On the same tile the offset stays zero: the dash still lasts moveTime and still
			// fires the action, but does not move.
			if (!MapParser.Instance.IsSameTile(startPos.x, startPos.y, point.x, point.y))
			{
				vec = point - startPos;
			}

			while (!stop)
			{
				yield return 0;

				float t = Time.time - startTime;
				// Clamping t to moveTime makes the last frame land exactly on startPos + vec.
				if (t >= moveTime)
				{
					t = moveTime;
					stop = true;
				}

				// Linear in time: halfway through moveTime the display is at the midpoint.
				Vector3 pos = startPos + vec * (t / moveTime);

				// Blocked frames are skipped but the loop goes on, so a later walkable point can
				// still be reached.
				if (MapParser.Instance.isCanMove(pos.x, pos.y))
				{
					display.SetPos(pos.x, pos.y);
				}
			}

			if (!string.IsNullOrEmpty(action))
			{
				uint skillId = display.GetSkillIdByAction(action);
				display.UseSkillForce(skillId);
			}
		}

		/// <summary>
		/// Stops only this controller's three coroutine handles; _isFloating is left as it is.
		/// </summary>
		private void StopAllCoroutines()
		{
			StopFloating();
			StopMoveMent();
			StopSkillMove();
		}

		private void StopSkillMove()
		{
            if (skillMoveRoutine != null)
            {
                CoroutineManager.StopCoroutine(skillMoveRoutine);
                skillMoveRoutine = null;
            }
		}
		private void StopFloating(){
			if (task != null) {
						if (task != null) {
								CoroutineManager.StopCoroutine (task);
								task = null;
						}				
			}
		}

        void EffectCallback() {
            if (_dropCallBack != null)
            {				
                _dropCallBack(display);
            }			
        }

        /// <summary>
        /// 移动结束回调
        /// </summary>
        private void OnMoveEnd()
        {
            if (_dropCallBack != null)
            {
                _dropCallBack(display);
            }
        }
		
		/// <summary>
		/// 移动函数
		/// </summary>
		/// <param name="delay">发起移动请求后，对象的移动等待时间</param>
		/// <param name="time">完成一次移动的总时长</param>
		/// <param name="movement">一次移动的方向和距离，传入移动方向相反的值代表后退，distance的正负对movementAdd无影响</param>
		/// <param name="moveType">操作对象移动的方式</param>
		public void Movement (float delay, float time, float movement, int moveType) {
			// The handle is kept so StopMoveMent or StopAllCoroutines can cancel the movement.
			routine = CoroutineManager.StartCoroutine(Movement_(delay, time, movement, moveType), true);
        }

        /// <summary>
        /// 中断移动协程
        /// </summary>
        public void StopMoveMent()
        {
            if (routine != null)
            {
                CoroutineManager.StopCoroutine(routine);
                routine = null;
            }
        }
        
		IEnumerator Movement_(float delay, float time, float movement, int moveType, bool isReturn = false)
        {
            // Forward is computed before the delay, so a facing change during the wait is ignored.
            var forward = display.IsMirror ? Vector3.left : Vector3.right;
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            float originalX = 0f;
            // Go-and-return: half the time goes out, half comes back.
            if (moveType == 2)
            {
                time /= 2f;
                originalX = display.Position.x;
            }
            // Signed movement: a negative value sets a target behind the display.
            Vector3 targetPoint = transform.position + forward * movement;

            var startTime = Time.time;
            var curTime = startTime;
            // Speed from the unsigned distance, e.g. 3 units over 0.5 s gives 6 units per second.
            var tmovement = time > 0f ? System.Math.Abs(movement) / time : 0f;
            while (Time.time - startTime < time)
            {
            	yield return 0;
                

            	// Each step covers the real time since the previous frame, so the pace holds when
            	// frames vary.
            	Vector3 point = Vector3.MoveTowards(transform.position, targetPoint, tmovement*(Time.time-curTime));

            	if (MapParser.Instance.isCanMove(point.x, point.y))
                {
                    transform.position = point;
                }
                else
                {
                	// A blocked step ends the outgoing leg early; the return leg then covers only
                	// what was travelled.
                	break;
                }
                curTime=Time.time;
            }

            // time 0 means instant: steps of 0.2 run within one frame until the target is reached
            // or blocked.
            while (time == 0 && transform.position!=targetPoint)
            {
                Vector3 point = Vector3.MoveTowards(transform.position, targetPoint, 0.2f);

				if (MapParser.Instance.isCanMove(point.x, point.y))
	            {
	                transform.position = point;
	            }
                else
                {
                    break;
                }
            }            

            if (moveType == 2)
            {
                if (isReturn)
                {
                    display.ChangeDirect(display.IsMirror ? 2 : 4);
                }
                else
                {
                    // Example with time 0.5 after halving and movement 4: blocked at 2 gives time2
                    // 0.25 and disTime 0.25, so the return starts at 0.75 s and takes 0.25 s, a
                    // total of 1 s either way.
                    float disX = System.Math.Abs(display.Position.x - originalX);
                    float time2 = disX / System.Math.Abs(movement) * time;

                    float disTime = time - time2;

                    while (Time.time - startTime < time + disTime)
                        yield return 0;

                    display.ChangeDirect(originalX > display.Position.x ? 2 : 4);
                    // time2 * 2 is halved again inside the nested call, so the return leg lasts
                    // time2.
                    yield return Movement_(0f, time2 * 2f, disX, moveType, true);
                }

            }
        }
        

        /// <summary>
        /// 角度变化
        /// </summary>
        public void SmoothAngleChangeByAngle(int angle)
        {
            if (!IsSmoothAngle)//必须打开开关
            {
                return;
            }
        }

        /// <summary>
        /// 角度变化
        /// </summary>
        public void SmoothAngleChange(Vector3 target)
        {
            // Turns at once through LookAt; the IsSmoothAngle switch is not checked here.
            display.LookAt(target);
        }

        public virtual void DoDeath()
        {
            // Only the movement routine is stopped; a running float continues.
            StopMoveMent();
			display.Death();
			display.SetFootShowdowVisible (false);			
		}
		
		/// <summary>
		/// Ignored while already floating. The rise lasts time / 2000 seconds, e.g. time 1000 gives
		/// lift 10 and a 0.5 s rise; _speedX is hitBack / time.
		/// </summary>
		public  void HitFly(int time, int hitBack = 0)
		{
			if (!IsFloating) 
            {
				this.IsFloating = true;
                this._speedY = aY * time / 2000f;
                this._speedX = (float)hitBack / time;
			}
		}
		
		/// <summary>
		/// Applies another client's float state: position, action, facing, body height and speeds,
		/// then restarts the float loop. Nothing happens when there is no body.
		/// </summary>
		public void SynFloat(Vector3 pos, float bodyY, float speedX, float speedY, int state, int direct){
			
			display.SetPos(pos.x, pos.y);
			if(display.body){
				display.PlayAction(ActionMgr.GetAction(state),true, true, true);
				display.ChangeDirect(direct);
				Vector3 p = display.body.transform.localPosition;
				p.y = bodyY;
				display.body.transform.localPosition = p;
				this._speedX = speedX;
				this._speedY = speedY;
				DoFloatMove();
			}			
		}
		
		public override bool IsEnabled {
			set {
				// Enabling and disabling both cancel every running motion coroutine.
				base.IsEnabled = value;
				StopAllCoroutines();
			}
			get { return base.IsEnabled; }
		}
	}
}
