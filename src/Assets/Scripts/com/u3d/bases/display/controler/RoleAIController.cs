/*
 * Drives automatic combat for a role display on a throttled tick. Update first checks for pause,
 * robot revival and whether AI may run. It then picks a target: the attacker being retaliated
 * against, a charm target, or the nearest valid enemy found through FindNearestEnemyInMapRange,
 * FindNearestFromList and WithinTileDis. With a target it repositions, casts a skill, makes a
 * common attack, or moves toward the enemy or back to the born point. With no target it follows a
 * follow target, walks to a task monster or open barrier, or asks the map to locate enemies.
 * InitControler must run before the first tick, because it caches the player data, display cast
 * and born point the tick reads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.game.manager;
using com.game.module.fight;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Hud;
using com.game.Public.Message;
using com.game;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.Guide;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.autoroad;
using com.game.module.Task;
using Com.Game.Module.GuardShengZong;
using PCustomDataType;
using Random = UnityEngine.Random;
using XLua;
using Assets.Scripts.com.game.manager;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    public class RoleAIController : BaseAIController
    {
        /// <summary>
        /// Seconds between AI decisions. It starts at 0.2, and for non-local roles outside the fast
        /// action states listed in Update it is redrawn between 0.8 and 1.1.
        /// </summary>
        private float curAiTime = aiTime;
        /// <summary>
        /// While true, CanUseAi refuses to run; InitControler clears it.
        /// </summary>
        private bool _hasAiTask;
        protected PlayerVo _mePlayerVo;
        private Transform _meTransform;
        private RoleDisplay _display;
        private float _normalAttackRange;
        private float _stopTime;
        private const float aiTime = 0.2f;
        /// <summary>
        /// Time.time of the last AI decision that passed the throttle.
        /// </summary>
        private float curTime;
        /// <summary>
        /// Set once a random interval has been drawn. It is cleared on every throttled frame, so a
        /// fresh interval is drawn on each waiting frame.
        /// </summary>
        private bool curAiTimeChanged;
        /// <summary>
        /// Time.time used to pace the idle enemy search; Update moves it back or ahead to shorten
        /// or lengthen the wait.
        /// </summary>
        protected float m_FindEnemyLastTime;
        protected const float FIND_ENEMY_TIME = 5.0f;
        /// <summary>
        /// Position captured in InitControler; guard-map roles that may not chase walk back here.
        /// </summary>
        private Vector3 bornPoint;
        /// <summary>
        /// Compared against squared world distances to a follow target, so 40 is about 6.3 units.
        /// </summary>
        public const int MAX_TILE_DISTANCE = 40;
        /// <summary>
        /// Tile budget passed to WithinTileDis while following, where horizontal tiles count once
        /// and vertical tiles twice.
        /// </summary>
        public const int MAX_FINDMONTER_DISTANCE = 55;
        protected bool _canUseSkill = true;
        /// <summary>
        /// True when this controller's player data is the MeVo instance of the local player.
        /// </summary>
        private bool isMe;
        /// <summary>
        /// Set true at the start of every tick and false when the tick ends paused or idle without
        /// an enemy.
        /// </summary>
        protected bool updateIsEnd;
        /// <summary>
        /// Earliest curTime at which another same-tile position adjustment may run.
        /// </summary>
        private float adjustPosTime = 0;
        public RoleAIController( ActionDisplay display ) : base(display) { }

        /// <summary>
        /// Caches the values the tick reads every frame. Update dereferences _mePlayerVo and
        /// _display without null checks, so this must run first.
        /// </summary>
        public override void InitControler()
        {
            _mePlayerVo = display.PlayerVo;
            _hasAiTask = false;
            this._display = (RoleDisplay)display;
            BaseRoleVo = _mePlayerVo;
            _meTransform = transform;
            _normalAttackRange = 2.0f;
            isMe = _mePlayerVo == MeVo.instance;
            bornPoint = transform.position;
        }

        /// <summary>
        /// Revives machine-controlled players 10 real-time seconds after death. A zero DeathTime or
        /// a map flagged MachineNotRelive returns early and leaves them dead.
        /// </summary>
        private void CheckRobotAutoRelife()
        {
            if(display.PlayerVo.isMachine)
            {
                RoleDisplay roleDisplay = (RoleDisplay)display;
                if(roleDisplay.DeathTime == 0)
                    return;
                if(MapParser.Instance.MachineNotRelive)
                {
                    return;
                }

                if(Time.realtimeSinceStartup - roleDisplay.DeathTime >= 10)
                { 
                    // On this map type the robot is removed instead, scheduled through vp_Timer
                    // with zero delay rather than disposed inside the tick.
                    if (MapParser.Instance.IsFalseDarkBoss)
                    {
                        vp_Timer.In(0, this.display.Dispose);
                    }
                    else
                    {
                        // HP is restored to maximum before the revive request and the local Relive
                        // call.
                        roleDisplay.PlayerVo.CurHp = roleDisplay.PlayerVo.Hp;
                        Singleton<RoleMode>.Instance.ReLife((uint)roleDisplay.ID * 10);

                        roleDisplay.Relive();
                    }
                }
            }
        }

        public override void Update( float deltaTime )
        {
            // Assume the tick completes; the paused and idle paths below reset this.
            updateIsEnd = true;
            if( MapMode.AIPause )
            {
                updateIsEnd = false;
                return;
            }

            CheckRobotAutoRelife();

            // Subclass hook. It runs before the AI checks, so it also runs when AI is disabled.
            UpdateOther();

            // Charmed roles skip the eligibility check, and meditating roles carry on even when AI
            // is otherwise not allowed.
            if( !_mePlayerVo.IsCharm() && !CanUseAi() )
            {
                // Puts the last search 4 seconds in the past, so with the 5-second limit an idle
                // search is allowed about 1 second after AI resumes.
                m_FindEnemyLastTime = Time.time - 4f;                
                if( !_mePlayerVo.IsMeditation() )
                {
                    return;
                }                
            }

            // In these action states decisions run every 0.2 s; in other states non-local roles
            // use a random interval of 0.8 to 1.1 s.
            if( display.ActState == 3 || display.ActState == 4 || display.ActState == 2003 || display.ActState == 5 )
            {
                curAiTime = aiTime;
            }
            else
            {
                if( !curAiTimeChanged && !isMe )
                {
                    curAiTime = Random.Range( 0.8f, 1.1f );
                    curAiTimeChanged = true;
                }
            }
            // The local player does nothing while in action state 2.
            if( isMe )
            {
                if (display.ActState == 2)
                {
                    return;
                }
            }
            // Throttle. For example, with curTime 10.0 and curAiTime 0.9 the next decision runs
            // once Time.time passes 10.9.
            float nowTime = Time.time;
            if (nowTime > this.curTime + this.curAiTime)
            {
                this.curTime = nowTime;
            }
            else
            {
                curAiTimeChanged = false;
                return;
            }


            ActionDisplay nextEnemy = null;
            // Retaliation: when the display records an attacker and its attack-role state is 1,
            // that attacker becomes the target and no search runs.
            bool hitBackRetaliate = this._display.AttackRoleDis != null && this._display.GetAttackRoleState() == 1;
            // Squared distance to the follow target. It stays 0 when it is not computed, and then
            // the follow-movement branches below do not move the role.
            float sqrTile = 0;
            //副本内挑选攻击目标
            if (!hitBackRetaliate)
            {
                bool isMission = false;
                // Robots with no follow target search only on the listed map kinds. Robots
                // following the local player search within 55 tiles, and only while within squared
                // distance 40 of it. Robots following anything else skip the tick.
                if (_display.IsRobot)
                {
                    if (_display.MyFollowTarget == null || _display.MyFollowTarget == AppMap.Instance.me )
                    {
                        if (_display.MyFollowTarget == null)
                        {
                            if (MapParser.Instance.IsSoloMap || MeVo.instance.mapId == 12012 || MapParser.Instance.IsWildLeaderMap || MapParser.Instance.IsDarkBoss ||
                                MapParser.Instance.IsKingWarMap || MapParser.Instance.IsFalseWildLeaderMap || MapParser.Instance.Is3_10)
                            {
                                nextEnemy = FindNearestEnemyInMapRange(out isMission);
                            }
                        }
                        else
                        {
                            sqrTile = Vector3.SqrMagnitude(display.Position - _display.MyFollowTarget.Position);
                            if (sqrTile < MAX_TILE_DISTANCE)
                            {
                                nextEnemy = FindNearestEnemyInMapRange(out isMission, MAX_FINDMONTER_DISTANCE);
                            }
                        }                           
                    }
                    else
                    {
                        return;
                    }
                }
                else if (this is MeAIController)
                {
                    // The local player under this AI: with a follow point, enemies are searched
                    // within 55 tiles only while near that point; without one, the whole map is
                    // searched.
                    Vector3 pos = Vector3.zero;
                    MeDisplay d = (MeDisplay)this.display;
                    if (d.FollowTarget != Vector3.zero)
                    {
                        sqrTile = Vector3.SqrMagnitude(display.Position - ((MeDisplay)display).FollowTarget);
                        if (sqrTile <= MAX_TILE_DISTANCE)
                        {
                            nextEnemy = FindNearestEnemyInMapRange(out isMission, MAX_FINDMONTER_DISTANCE);
                        }
                    }
                    else
                    {
                        nextEnemy = FindNearestEnemyInMapRange(out isMission);
                    }                        
                    if (pos != Vector3.zero && isMission == false)
                    {
                        nextEnemy = null;
                        AppMap.Instance.me.MoveByPoint(pos);
                        return;
                    }
                }
                else
                {
                    // All other roles search the whole map.
                    nextEnemy = FindNearestEnemyInMapRange(out isMission);                    
                }
            }
            else
            {
                nextEnemy = _display.AttackRoleDis;
            }

            // A charm replaces whatever target was chosen above.
            if (_mePlayerVo.IsCharm())
            {
                nextEnemy = GetCharmTarget();
            }

            // No target: the role follows its target, heads for a task monster or barrier, or
            // makes a throttled request to locate enemies.
            if (nextEnemy == null)
            {
                // A machine follower at squared distance 40 or more from its target paths toward
                // it with AutoRoad, unless it is jumping.
                if (_mePlayerVo.isMachine && _display.MyFollowTarget != null)
                {
                    if (sqrTile >= MAX_TILE_DISTANCE && !display.IsJumping)
                    {
                        List<PPath> m_pList = AutoRoad.intance.FindPath(display.Position, _display.MyFollowTarget.Position, 3);
                        _display.MoveByPath(m_pList);
                    }
                }
                else if (_display is MeDisplay && ((MeDisplay) _display).FollowTarget != Vector3.zero)
                {
                    if (sqrTile >= MAX_TILE_DISTANCE && !display.IsJumping)
                    {
                        List<PPath> m_pList = AutoRoad.intance.FindPath(display.Position, ((MeDisplay)_display).FollowTarget, 3);
                        _display.MoveByPath(m_pList);
                    }
                }
                else
                {
                    // The search is paced by FIND_ENEMY_TIME. Setting the stamp 5 seconds ahead
                    // means the next attempt comes about 10 seconds later.
                    if (Time.time - m_FindEnemyLastTime > FIND_ENEMY_TIME)
                    {
                        m_FindEnemyLastTime = Time.time + 5;
                        if (taskMonster != null)
                        {
                            // The z component of monsterPos is compared with the map id. A
                            // different map hands the task to TaskUtil; the same map walks to the
                            // monster's tile.
                            if (taskMonster.monsterPos.z != MapParser.Instance.MapId)
                            {
                                TaskVo taskVo = TaskModel.Instance.GetTaskVoById(taskMonster.TaskId);
                                TaskUtil.DoTask(taskVo);
                            }
                            else
                            {
                                if (!display.IsJumping)
                                {
                                    MoveToPosition((int) taskMonster.monsterPos.x, (int) taskMonster.monsterPos.y);
                                }
                            }
                        }
                        else if( !_mePlayerVo.isMachine)
                        {
                            // Without a task monster, non-machine roles ask the map control to
                            // locate enemies.
                            MapControl.Instance.WhereEnemy();
                        }
                       
                    }
                    if (isMe)
                    {
                        // When the local player has a nonzero monster wave, it heads for the
                        // opening point of the barrier that is currently open, with the
                        // coordinates placed in x and y and z set to 0.
                        if (MeVo.instance.monWave != 0)
                        {
                            MapElementVo vo = MapParser.Instance.GetCurrentOpenBarrier();
                            if (vo != null)
                            {
                                if (!display.IsJumping)
                                {
                                    MoveToAttackRange(new Vector3(vo.openPtX, vo.openPtZ, 0), 0);
                                }                                
                            }                         
                        }
                    }

                    // Marks the tick as ending idle with no enemy.
                    updateIsEnd = false;
                }

                return;
            }


            // An enemy was found, so the idle search timer restarts.
            m_FindEnemyLastTime = Time.time;

            // No combat actions run while the map's auto move is active.
            if (MapMode.StartAutoMove==true) return;
            bool useSkillFlag = _canUseSkill;
            if (display.GetVo().Id != MeVo.instance.Id)
            {
                if (UnityEngine.Random.Range(0, 1) > aiTime)
                {
                    useSkillFlag = false;
                }
            }
            else
            {
                // The local player takes no action while a guide is shown.
                if (GuideModel.Instance.IsShowGuide)
                {
                    return;
                }
               
            }

            // In half-AI mode a subclass can veto the action; the base check always allows it.
            if (isHalfAi && !CheckCanHalfAi())
            {
                return;
            }

            RoleDisplay role = this.display as RoleDisplay;
            int skillResult = 0;
            // Charmed or meditating roles skip both the skills and the repositioning before them,
            // and go straight to the common-attack check.
            if (useSkillFlag && !_mePlayerVo.IsCharm() && !_mePlayerVo.IsMeditation())
            {
                #region 调整位置避免双方技能无法对攻
                // When CheckRoleInSameTile reports the role shares a tile, it steps two tiles
                // sideways at most once per second: toward the enemy if out of attack range, away
                // if in range. Example: x 10 and enemy x 14, in range, give newX 8; if tile 8 is
                // blocked the retry uses 12.
                if (AppMap.Instance.CheckRoleInSameTile(role) && this.curTime > this.adjustPosTime)
                {
                    ushort x, y, enemyX, enemyY;
                    int newX = 0;

                    role.GetTilePos(out x, out y);
                    nextEnemy.GetTilePos(out enemyX, out enemyY);

                    if (!VectorUtils.IsInAttackRange(role, nextEnemy.Position))
                    {
                        newX = x + (enemyX > x ? 2 : -2);
                    }
                    else
                    {
                        newX = x - (enemyX > x ? 2 : -2);
                    }

                    // Clamp before the ushort cast. For example, x 1 stepping left gives -1,
                    // clamped to 0, and a failed move then retries at 3.
                    if (newX < 0)
                        newX = 0;

                    bool moveToTileSuccess = role.MoveToTile((ushort)newX, y);
                    if(!moveToTileSuccess) //说明newX是个障碍点 换个方向
                    {
                        newX = x + (newX > x ? -2 : 2);
                        role.MoveToTile((ushort)newX, y);
                    }

                    adjustPosTime = this.curTime + 1f;
                    return;
                }
                #endregion

                //首先让 role对象 尝试释放技能，不能释放技能后，再进行普通攻击
                skillResult = role.TryToUseSkill(nextEnemy);
                if(skillResult == 1)
                {
                    //已经释放或者正在释放 本次AI不需要继续执行了
                    return;
                }
                // Result 3 moves the role toward the enemy, or back to its born point when guard
                // rules forbid chasing. A role with no skill controller gets 4, which is handled
                // below like any other non-1 result.
                if (skillResult == 3)
                {
                    if (_mePlayerVo.Id == MeVo.instance.Id || GuardMode.Instance.CheckRoleCanGo(bornPoint, nextEnemy.Position))
                    {
                        if (!display.IsJumping)
                        {
                            MoveToAttackRange(nextEnemy);
                        }
                    }
                    else
                    {
                        if (!display.IsJumping)
                        {
                            ReturnToBornPoint();
                        }
                    }
                }
            }
            // && binds tighter than ||. A result of 3 ends the tick, since movement was already
            // handled. Otherwise a common attack is tried only when no skill group is cached, and
            // a successful attack ends the tick.
            if (skillResult == 3 || !role.HasChooseSkill() && role.TryCommonAttack(nextEnemy))
            {
                return;
            }
            
            // Fallback: the local player always approaches. Other roles approach only if GuardMode
            // allows going from their born point to the enemy; otherwise they go home, which acts
            // only on guard maps.
            if (_mePlayerVo.Id == MeVo.instance.Id || GuardMode.Instance.CheckRoleCanGo(bornPoint, nextEnemy.Position))
            {
                if (!display.IsJumping)
                {
                    MoveToAttackRange(nextEnemy);
                }
            }
            else
            {
                if (!display.IsJumping)
                {
                    ReturnToBornPoint();
                }
            }
        }

        /// <summary>
        /// Returns false when neither full nor half AI is on, when an AI task is pending, or when
        /// HP is 0. Action states 0, 1, 3, 4, 5, 6 and 2003 pass whether or not the display can
        /// move; any other state passes only if IsCanMove is true.
        /// </summary>
        protected virtual bool CanUseAi()
        {
            if ((!IsAi && !isHalfAi) || _hasAiTask)
            {
                return false;
            }
            if (_mePlayerVo.CurHp == 0)
            {
                return false;
            }
            int ActState = display.ActState;
            if ((ActState != 0) &&
                (ActState != 1) &&
                (ActState != 3) &&
                (ActState != 4) &&
                (ActState != 5) &&
                (ActState != 6) &&
                (ActState != 2003) &&
                (!display.IsCanMove))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the nearest enemy within tileDis; the default of 1000000 is in effect unlimited.
        /// In PVP mode or on solo maps, enemy roles come first, and other enemies count only when
        /// no role is in range, even if they are closer. isTaskMonster is true only when the result
        /// is a monster whose id matches the task monster.
        /// </summary>
        public  ActionDisplay FindNearestEnemyInMapRange(out bool isTaskMonster, int tileDis = 1000000)
        {
            List<ActionDisplay> list = display.GetEnemyDisplay(null, true);
            ActionDisplay result = null;
            isTaskMonster = false;
            if (AppMap.Instance.me.PlayerVo.FightMode == FightMode.PVP || MapParser.Instance.IsSoloMap)
            {
                List<ActionDisplay> enemyRoles = list.FindAll(o=>o is RoleDisplay && o.isSence);
                result = WithinTileDis(FindNearestFromList(enemyRoles), tileDis);
                if (result == null)
                {
                    List<ActionDisplay> otherEnemies = list.FindAll(o => !(o is RoleDisplay) && o.isSence);
                    result = WithinTileDis(FindNearestFromList(otherEnemies), tileDis);
                }
            }
            else
            {
                result = WithinTileDis(FindNearestFromList(list), tileDis);
            }
            if (taskMonster != null && result is MonsterDisplay)
            {
                MonsterDisplay monDis = (MonsterDisplay)result;
                isTaskMonster = taskMonster.monsterId == monDis.MonsterVo.monsterId;
            }
            
            return result;
        }

        /// <summary>
        /// Returns the enemy only if its weighted tile distance fits tileDis. For example, dx 3 and
        /// dy 4 give 3 + 8 = 11, which fits a budget of 55. Null input returns null.
        /// </summary>
        private ActionDisplay WithinTileDis(ActionDisplay enemy, int tileDis)
        {
            if (enemy == null)
            {
                return null;
            }
            ushort tileX, tileY, enemyTileX, enemyTileY;
            display.GetTilePos(out tileX, out tileY);
            enemy.GetTilePos(out enemyTileX, out enemyTileY);
            int distance = Math.Abs(enemyTileX - tileX) + (Math.Abs(enemyTileY - tileY)) * 2;
            return distance <= tileDis ? enemy : null;
        }

        /// <summary>
        /// Linear scan for the lowest weighted tile distance, where strict &lt; keeps the first of
        /// equal distances. It skips off-scene entries, action state 116, zero HP, roles or pets
        /// that PlayerConst says cannot be damaged, any monster but the task monster when one is
        /// set, and type-11 monsters for machine players. Returns null when nothing qualifies.
        /// </summary>
        private ActionDisplay FindNearestFromList(IList<ActionDisplay> list)
        {
            int i = 0;
            ActionDisplay result = null;
            int minDistance = 1000000;
            ushort tileX, tileY;
            display.GetTilePos(out tileX, out tileY);
            ushort enemyTileX, enemyTileY;
            int distance;
            foreach (ActionDisplay enemy in list)
            {
                if (!enemy.isSence)
                {
                    continue;
                }
                if (enemy.ActState == 116)
                { 
                    continue;                
                }
                if (enemy.BaseRoleVo.CurHp == 0)
                {
                    continue;
                }
                if (enemy is RoleDisplay && !PlayerConst.CheckCanDamage( enemy as RoleDisplay ))
                {
                    continue;
                }
                if( enemy is PetDisplay && !PlayerConst.CheckPetCanDamage( enemy as PetDisplay ) )
                {
                    continue;
                }
                if( enemy is MonsterDisplay )
                {
                    if (null != taskMonster && taskMonster.monsterId != enemy.MonsterVo.monsterId)
                    {
                        continue;
                    }

                    if (enemy.MonsterVo.SysMonsterVO.type == 11 && _mePlayerVo.isMachine)
                    {
                        //机器人不再攻击机关类型的怪物
                        continue;
                    }
                }

                i++;
                enemy.GetTilePos(out enemyTileX, out enemyTileY);
                distance = Math.Abs(enemyTileX - tileX) + (Math.Abs(enemyTileY - tileY)) * 2; //* 2 处理一格宽相当于两格高
                if (distance < minDistance)
                {
                    result = enemy;
                    minDistance = distance;
                }
            }
            return result;
        }

        /// <summary>
        /// Requests movement with cut 1, and only when the enemy is outside attack range.
        /// </summary>
        public virtual void MoveToAttackRange( ActionDisplay enemyDisplay )
        {
            if ( !VectorUtils.IsInAttackRange( this.display, enemyDisplay.Position ) )
            {
                MoveToAttackRange( enemyDisplay.Position ,1);
            }
        }

        /// <summary>
        /// Converts tile indices to the tile centre at 0.2 units per tile; for example, tile 10
        /// gives (10 + 0.5) * 0.2 = 2.1.
        /// </summary>
        public void MoveToPosition(int orgx, int orgy)
        {
            float x = (orgx + 0.5f) * 0.2f;
            float y = (orgy + 0.5f) * 0.2f;
            MoveToAttackRange(new Vector3(x, y, 0), 1);
        }

        /// <summary>
        /// Does nothing in action state 1 or when the display cannot move. Action state 116 forces
        /// cut to 0, and the cut value is passed on to AutoRoad.MoveDislayToTarget.
        /// </summary>
        private void MoveToAttackRange( Vector3 position,int cut)
        {
            int ActState = display.ActState;
            if ((ActState == 1) || !this.display.IsCanMove)
            {
                return;
            }
            if (ActState == 116)
            {
                cut = 0;
            }
            AutoRoad.intance.MoveDislayToTarget(display, position, cut);
        }
        

        /// <summary>
        /// Acts only on guard maps, and only when the role is more than 2 units from its born point
        /// (squared distance over 4).
        /// </summary>
        private void ReturnToBornPoint()
        {
            if (!GuardMode.Instance.bGuardMap)
            {
                //防止别的场景类型调用
                return;
            }
            int ActState = display.ActState;
            if ((ActState == 1) || !this.display.IsCanMove)
            {
                return;
            }

            if ((display.Position - bornPoint).sqrMagnitude > 4 && this.display.IsCanMove)
            {
                AutoRoad.intance.MoveDislayToTarget(display, bornPoint);
			}
        }

        #region PlayerController的protected方法

        /// <summary>
        /// Fills in the cached player data if InitControler has not run yet. For the local player
        /// it then triggers an HP/MP data update after the HUD entry is added.
        /// </summary>
        public override void AddHudView(bool isDodge, bool isCrit, bool isParry, long cutHp, long curHp,
            Color color, HeadInfoItemType type = HeadInfoItemType.HP, bool isMe = false, bool split = false)
        {
            base.AddHudView(isDodge, isCrit, isParry, cutHp, curHp, color, type, isMe, split);
            if (null == _mePlayerVo)
            {
                _mePlayerVo = display.PlayerVo;
                BaseRoleVo = _mePlayerVo;
                this.isMe = _mePlayerVo == MeVo.instance;
            }
            if( _mePlayerVo.Id == MeVo.instance.Id )
            {
                MeVo.instance.DataUpdate( MeVo.DataHpMpUpdate );
            }
        }

        /// <summary>
        /// Empty hook called on each unpaused tick before the AI checks.
        /// </summary>
        public virtual void UpdateOther()
        {

        }

        /// <summary>
        /// Half-AI veto hook; returning false skips the action part of the tick.
        /// </summary>
        protected virtual bool CheckCanHalfAi()
        {
            return true;
        }
        #endregion
    }
}
