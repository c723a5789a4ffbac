/*
 * Handles a role being hit. BeAttacked cancels the local player's collecting and records the hit.
 * When hurt stiffness applies, it breaks the current action, plays the hit animation and slides
 * the role to the hurt destination, and it sends a sync message when the map needs one. MoveTo
 * stores the slide, and Update advances it each frame by linear interpolation, snapping to the
 * destination when time runs out. GetMoveEndPosition reports where the current slide will end.
 */
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.utils;
using com.u3d.bases.controller;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.module.fight;
using com.game.data;
using com.u3d.bases.pool;
using com.game;
using com.u3d.bases.debug;
using UnityEngine;
using Com.Game.Module.Buff;
using com.game.Public.Message;
using Com.Game.Module.Pet;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    public class RoleBeAttackedController : BaseBeAttackedController
    {
        private float _beAttackedTimes;
        private float _lastBeAttackedInterval;
        private const float BeAttackedCheckInterval = 7f;
        private const int MaxHurtActionInInterval = 3;
        private const float BeAttackedMinInterval = 1.5f;

        private bool _isMoving;
        private float _startMovingTime;
        private float _movingTime;
        private Vector3 _dest;
        private Vector3 _start;
        private float _dis;
        public RoleBeAttackedController(ActionDisplay display)
            : base(display) { }

        public override void BeAttacked(ActionVo actionVo)
        {
			base.BeAttacked( actionVo );
            StopCollect();
            actionVo.Target = display.gameObject;
            // Only the local player breaks its current state and wakes buffs that react to being
            // hit.
            if (display.GetVo().Id == MeVo.instance.Id)
            {
                display.CheckBreak();
                Singleton<BuffMode>.Instance.AwakeAfterBeAttack( display, true);
            }
            // The hit count and real-time stamp are updated before the stiffness check, so hits
            // that cause no stiffness are still recorded.
            _beAttackedTimes++;
            _lastBeAttackedInterval = Time.realtimeSinceStartup;
            if(!CheckHurtStiff(actionVo.SkillId, actionVo.isFollow))
                return;
            // Captured before any movement, so the knockback test compares against where the hit
            // landed.
            Vector3 oldPos = transform.position;
            // In action states 116 and 19 there is no hit reaction and no sync.
            if (display.ActState == 116)
            {
                return;
            }
            else if (display.ActState == 19)
            {
                return;
            }

            display.BreakAction();
            display.PlayAction("hit", true, true);  //受击只播放一次

            float time = 0;
            // A hurt destination that differs from the current position means knockback; for
            // example, an animation length of 1.6 gives a 0.2 s slide.
            if (oldPos != actionVo.HurtDestination)
            {
                time = this.display.GetAnimationLength(10) / 8f;    //目前，系统的受击动画时间（1.33346灰烬）是击飞动画时间（10.166灰烬）的13%，得到的结果比较自然。如果不需要这个比例，请修改这个数字
                MoveTo(time, actionVo.HurtDestination);
                if(MapParser.Instance.NeedSyn)
                {
                    MapControl.Instance.SendSynHitBack(display.ID, display.Type, display.GetDirect(), 10, time, oldPos, actionVo.HurtDestination);
                }
            }
            else
            {
                // Without knockback, only the be-attacked sync is sent.
                if (MapParser.Instance.NeedSyn)
                {
                    MapControl.Instance.SendSynBeAttack(display.ID, display.Type, display.GetDirect(), 10);
                }
            }
        }

        /// <summary>
        /// Interrupts collecting only for the local player and only while collecting, showing a
        /// message first.
        /// </summary>
        public void StopCollect()
        {
            if (display.GetVo().Id == MeVo.instance.Id && Singleton<CollectMode>.Instance.IsCollecting())
            {
                MessageManager.Show(LanguageManager.GetWord("PlayerBeAttackedController_100"), MessageManager.ShowType.NORMAL);
                Singleton<CollectMode>.Instance.CollectOut();
            }
        }
            

        public override void Update(float deltaTime)
        {
            if (_isMoving)
            {
                float cur = Time.time;
                // A slide time of 0 finishes on the next Update.
                if (cur - _startMovingTime >= _movingTime)
                {
                    transform.position = _dest;
                    StopMove();
                    return;
                }

                // Fraction of elapsed time; for example, 0.1 s into a 0.2 s slide puts the role
                // halfway.
                Vector3 next = Vector3.Lerp(_start, _dest, (cur - _startMovingTime) / _movingTime);
                // Unwalkable points are skipped for that frame, but the timer keeps running and
                // the last frame snaps to _dest anyway.
                if (MapParser.Instance.isCanMove(next.x, next.z))
                {
                    transform.position = next;
                }
            }
        }

        public override void StopMove()
        {
            _isMoving = false;
        }

        /// <summary>
        /// While sliding this is the destination; otherwise it is the current position.
        /// </summary>
        public Vector3 GetMoveEndPosition()
        {
            if (_isMoving)
                return _dest;
            else
                return transform.position;
        }

        /// <summary>
        /// Starts a slide from the current position and replaces any slide already in progress.
        /// </summary>
        public override void MoveTo(float time, Vector3 dest)
        {
            _isMoving = true;
            _startMovingTime = Time.time;
            _movingTime = time;
            _dest = dest;
            _start = transform.position;
            _dis = (_dest - _start).magnitude;
        }
    }
}
