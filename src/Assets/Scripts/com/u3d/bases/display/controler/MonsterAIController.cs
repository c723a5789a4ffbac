/*
 * Runs the per-frame behaviour of one monster. InitControler reads the monster's configuration and
 * converts it into ranges and timers, scales attack interval and move speed by how far the
 * player's fight point falls short of the map's, and prepares the hurt-drop thresholds; it also
 * creates aiListActived and behaviour, which Reset, Update and getAiBehaviour use, so it must run
 * first. Update is the entry point: a chain of early exits sends special monster kinds to
 * self-bomb, circling, fleeing, run-to-point or follow logic. Other monsters first try
 * HP-triggered extra behaviours, then re-pick a target once per accuracy interval, try skills
 * according to the AI mode, and finally move through a three-state cruise/ZHUIJI/FANHUI machine.
 * Every skill test goes through the single reused damage object, which is filled just before each
 * DamageCheck call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.Public.Message;
using com.game.utils;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using System.Linq;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Guide;
using com.game.vo;
using PCustomDataType;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.fight.vo;
using com.game.module.copy;
using com.game.module.Task;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Buff;
using com.game.public_enum;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    //怪物的AI
    public class MonsterAIController : BaseAIController
    {
        /// <summary>
        /// Cast from the config's ai value. AI_NORMAL tries every learned skill through
        /// TryToUseSkill; AI_ORDER and AI_PROBABILITY try only the skill at _aiIndex through
        /// TryToUseSpecialSkill, stepping the index forward or picking it by weight.
        /// </summary>
        public enum MonsterAi
        {
            AI_NORMAL = 0,
            AI_ORDER = 1,
            AI_PROBABILITY = 2,
        }
        /// <summary>
        /// Type code held in the first element of a behaviour pair from getAiBehaviour;
        /// doAiBehaviour acts only on Skill and returns -1 for any other value.
        /// </summary>
        private enum ExtAiBehaviour
        {
            Skill = 1,
        }
        /// <summary>
        /// Condition code held in the first element of each ai_list row; getAiBehaviour skips every
        /// row whose condition is not Hp.
        /// </summary>
        private enum ExtAiCondition
        {
            Hp = 1,
        }
        /// <summary>
        /// States of the movement machine at the end of Update; assigning them through
        /// CurrentStatus also switches the display's cruise animation.
        /// </summary>
        public enum MonsterStatus
        {
            STATUS_CRUISE = 0,
            STATUS_ZHUIJI = 1,
            STATUS_FANHUI = 2,
        }
        /// <summary>
        /// Follow radius for protect NPCs: within it the NPC only turns to match the player, and
        /// GetCanGoPoint places the follow point at 0.7 of it, i.e. 1.4 units from the player.
        /// </summary>
        public const float MAX_DISTANCE = 2;
        /// <summary>
        /// Minimum number of seconds between two facing corrections in DoProtectLogic.
        /// </summary>
        public const float SMOOTH_ANGLE_TIME = 5;

        private MonsterAi _ai;
        /// <summary>
        /// Index into display.LearnedSkills for AI_ORDER and AI_PROBABILITY; it goes up after a
        /// cast and TryToUseSpecialSkill sets it back to 0 once it runs past the end.
        /// </summary>
        private int _aiIndex;
        /// <summary>
        /// Running totals of the skill weights; for example, weights 30 and 70 give [30, 100], and
        /// _totalProbability becomes 100.
        /// </summary>
        private int[] _probability;
        private int _totalProbability;
        /// <summary>
        /// Set once a weighted pick has been made, so the same skill is tried on later passes until
        /// it is cast; TryToUseSpecialSkill clears it after a cast.
        /// </summary>
        private bool _hasProbabilitied;
        private global::com.game.vo.MonsterVo monsterVo;
        private Transform _selfTransform;
        private bool _isStart;
        /// <summary>
        /// Smallest mon_spacing among learned skills, in world units and never above 10; in state
        /// ZHUIJI the monster stops closing in once it is nearer than this times its x scale.
        /// </summary>
        private float _attackRange;
        private bool _isLongAttackMonster;
        private bool _isBoss;
        /// <summary>
        /// Seconds between target re-evaluations in Update; it can drop to 0, and then the
        /// re-evaluation happens on every pass.
        /// </summary>
        private float _attackAccuracy;
        private float _lastAccuracyTime;
        private float _cruiseRange; 
        /// <summary>
        /// Bounds of the random x offset around the born point used by GetPointInCruise; they
        /// shrink toward zero each time a try hits an unreachable point.
        /// </summary>
        private float cruiseLeft;
        private float cruiseRight;
        /// <summary>
        /// Maximum distance from the monster itself at which an enemy counts as seen.
        /// </summary>
        private float _sightRange;
        /// <summary>
        /// Maximum distance of the enemy from the born point; past it the enemy is not seen,
        /// however close it is to the monster.
        /// </summary>
        private float _trackRange;
        /// <summary>
        /// Chance, from 0 to 1, that after a skill the monster steps toward its target instead of
        /// releasing HasUseSkill at once.
        /// </summary>
        private float _attackMovePro;
        /// <summary>
        /// Destination for RunToPointLogic; Vector3.zero means no destination yet, and the arrival
        /// test is skipped until one is set.
        /// </summary>
        private Vector3 _targetPoint = Vector3.zero;

        /// <summary>
        /// Target picked by the last re-evaluation; it is also used on the passes in between to
        /// decide whether to stop inside attack range.
        /// </summary>
        private ActionDisplay lockEnemy;
        /// <summary>
        /// Spawn position that acts as the anchor for cruise points, track range and return moves.
        /// </summary>
        private Vector3 _bornPoint;
        private MonsterStatus _currentStatus;
        /// <summary>
        /// Target and own positions at the last chase move; in ZHUIJI a new move is issued only
        /// when either of them has changed.
        /// </summary>
        private Vector3 _lastZhuiJiPoint = new Vector3();
        private Vector3 _lastMePoint = new Vector3();
        /// <summary>
        /// Time of the last chase move; together with _AttackRunTimeInterval it limits chase moves
        /// to at most one every 0.6 seconds.
        /// </summary>
        private float _lastAttackRunTime;
        private float _AttackRunTimeInterval = 0.6f;
        /// <summary>
        /// Angry state: GeneralAngryParam raises the speed, and Update brings it back to
        /// _myMoveSpeed once _angryLast seconds have passed since _lastAngryTime.
        /// </summary>
        private float _lastAngryTime;
        private int _angrySpeed;
        private float _angryLast;
        private bool isAngry;
        private float _myMoveSpeed;
        /// <summary>
        /// True while TurningArroundRequestUseSkill waits before casting; Update does nothing
        /// during that time.
        /// </summary>
        public bool _isTurningArround = false;   
        private bool _isWaitingAi;
        private const float WAIT_INTERVAL = 0.5f;
        /// <summary>
        /// Becomes true on the first sighting in cruise, so angry speed and the GTH marker start
        /// only once.
        /// </summary>
        public bool _hasFindEnermy = false;
        /// <summary>
        /// Time the GTH marker was shown, or 0 when it is hidden; Update hides it GTH_TIME (0.8 s)
        /// later. GTH_TIME is also the re-target interval for self-bombing monsters.
        /// </summary>
        private float _startGTHTime = 0;
        private const float GTH_TIME = 0.8f;
        /// <summary>
        /// Seconds lived so far; compared with the config's expire value in Update.
        /// </summary>
        private float lifeTime = 0f; 
        public bool IsRunAI;
        /// <summary>
        /// Scratch object shared by all skill checks; each check overwrites skillVo, actionVo,
        /// transform and checkedTime before calling DamageCheck, so no value carries over between
        /// checks.
        /// </summary>
        private Damage damage = new Damage();
        /// <summary>
        /// Self-bomb deadline; 0 means not yet armed, and Reset sets it back to 0.
        /// </summary>
        private float bombTime;
        /// <summary>
        /// The behaviour pair in progress, kept across passes while doAiBehaviour returns a
        /// non-zero result.
        /// </summary>
        private List<uint> curExtAiBehaviour;
        /// <summary>
        /// Setter tells MonsterDisplay to use the cruise animation for every state except
        /// STATUS_ZHUIJI; InitControler writes _currentStatus directly, so the display is not
        /// notified then.
        /// </summary>
        private MonsterStatus CurrentStatus
        {
            get
            {
                return _currentStatus;
            }
            set
            {
                _currentStatus = value;
                //change cruise animation state according to current monster states   
                (display as MonsterDisplay).ChangeCruiseState(value != MonsterStatus.STATUS_ZHUIJI);
            }

        }
        /// <summary>
        /// All setup is in InitControler, which must run before Update or Reset.
        /// </summary>
        public MonsterAIController(ActionDisplay display) : base(display)
        {
        }

        /// <summary>
        /// Adds angry_speed to the base speed recorded in InitControler; the action argument is not
        /// read. isAngry stays true, so once the duration has passed, Update writes the base speed
        /// back on every pass.
        /// </summary>
        public override void GeneralAngryParam(ActionVo action)
        {
            isAngry = true;
            _lastAngryTime = Time.time;
            display.ChangeMoveSpeed(_angrySpeed + _myMoveSpeed);
        }

        /// <summary>
        /// 初始化怪物AI
        /// </summary>
        public override void InitControler()
        {
            // Spawn position used as the anchor for cruising, tracking and returning home.
            _bornPoint = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            this.monsterVo = display.MonsterVo;
            SysMonsterVo sysMonsterVo = monsterVo.SysMonsterVO;
            // Config value is a percentage; 150 becomes 1.5.
            modelRadio = sysMonsterVo.model_radio * 0.01f;

            // Created here and nowhere else in this class; Reset clears aiListActived and
            // getAiBehaviour clears behaviour, so both need this call first.
            aiListActived = new Dictionary<string, bool>();
            aiList = sysMonsterVo.ai_list;
            behaviour = new List<uint>();

            BaseRoleVo = this.monsterVo;
            _selfTransform = transform;
            // Per-map AI tuning, looked up by the current map's monster_ai id; it supplies the
            // fight-point factors used below.
            SysMonsterAiVo monsterAi = BaseDataMgr.instance.getMonsterAiVo((uint)MapParser.Instance.MapVo.monster_ai);
            // Unit conversions: milliseconds to seconds, hundredths to world units, and a 1/10000
            // value to a probability from 0 to 1.
            _attackAccuracy = sysMonsterVo.attackAccuracy / 1000f;
            _cruiseRange = sysMonsterVo.cruise_range / 100f;
            cruiseLeft = -_cruiseRange;
            cruiseRight = _cruiseRange;
            _sightRange = sysMonsterVo.sight_range / 100f;
            _trackRange = sysMonsterVo.track_range / 100f;
            _attackMovePro = sysMonsterVo.attackMovePro / 10000f;
            _lastAccuracyTime = 0;
            _currentStatus = MonsterStatus.STATUS_CRUISE;
            _angrySpeed = sysMonsterVo.angry_speed;
            _angryLast = sysMonsterVo.angry_last / 1000f;

            //地图战力影响
            int myPoint = (int)MeVo.instance.FightPoint;
            int mapPoint = MapParser.Instance.MapVo.fight_capacity;
            int fcInfluence = monsterAi.fight_capacity_influence;
            float monsterSpeed = sysMonsterVo.speed[0];
            int fcMoveSpeedAdd = monsterAi.move_speed_add;
            float fcAttackSpeedReduce = monsterAi.attack_speed_reduce;
            // Takes effect only when the player is weaker than the map. Example: player 8000, map
            // 10000, influence 5 gives udiff = 2000/10000*100/5 = 4; with attack_speed_reduce 10
            // the interval becomes ×(1 - 0.4) = 0.6 of its value, and with move_speed_add 5 the
            // speed becomes ×1.2. udiff is capped at 10, and the interval is clamped at 0.
            int pointDiff = myPoint - mapPoint;
            if (pointDiff < 0)
            {
                float udiff = (-pointDiff) * 1f / mapPoint * 100 / fcInfluence;
                if (udiff > 10)
                {
                    udiff = 10;
                }
                _attackAccuracy = _attackAccuracy * (1 - udiff * fcAttackSpeedReduce / 100f);
                if (_attackAccuracy < 0)
                {
                    _attackAccuracy = 0;
                }
                monsterSpeed = monsterSpeed * (1 + udiff * fcMoveSpeedAdd / 100f);
            }
            display.ChangeMoveSpeed(monsterSpeed);
            // Base speed that angry mode adds to and later goes back to.
            _myMoveSpeed = monsterSpeed;
            //end of 地图战力影响

            _ai = (MonsterAi)sysMonsterVo.ai;
            // Each entry of skill_ids gives its weight in the second comma field. Entries are
            // turned into running totals in the order they appear, and this order must match the
            // order of LearnedSkills, because the picked index is used there.
            if (_ai == MonsterAi.AI_PROBABILITY)
            {
                string[] skills = StringUtils.GetValueListFromString1(sysMonsterVo.skill_ids);
                _probability = new int[skills.Length];
                for (int i = 0; i < skills.Length; i++)
                {
                    string[] skill = StringUtils.GetValueListFromString(skills[i], ',');
                    _totalProbability += int.Parse(skill[1]);
                    _probability[i] = _totalProbability;
                }
            }

            List<uint> skillIds = display.LearnedSkills;
            // Starts at 10, so with no skills, or only skills with spacing above 10, the range
            // stays 10; skills with no base config are skipped.
            _attackRange = 10;
            _isLongAttackMonster = sysMonsterVo.attack_long;
            _isBoss = sysMonsterVo.quality == (int)EnumMonsterQuality.BOSS;
            foreach (uint skillID in skillIds)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(skillID);
                if (vo == null)
                {
                    continue;
                }
                SysSkillActionVo skillAction = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", vo.skill_group);
                // mon_spacing is in thousandths; 1500 gives 1.5 units.
                float distance = vo.mon_spacing * 0.001f;
                if (_attackRange > distance)
                {
                    _attackRange = distance;
                }
            }

            // goods_normal comes in groups of four: HP share in 1/10000 of max HP, item id, count
            // and roll threshold. Leftover values beyond a full group are ignored. Hurt drops are
            // set up only on maps that are not synced.
            int[] drops = StringUtils.GetArrayStringToInt(sysMonsterVo.goods_normal);
            const int minItemNum = 4;
            if (drops.Length >= minItemNum && !MapParser.Instance.NeedSyn)
            {
                _hurtDrop = true;
                dropNum = drops.Length / minItemNum;
                lastHps = new long[dropNum];
                dropHps = new long[dropNum];
                dropIds = new int[dropNum];
                dropRates = new int[dropNum];
                dropNums = new int[dropNum];
                for (int i = 0; i < dropNum; i++)
                {
                    lastHps[i] = (long)monsterVo.Hp;
                    // Example: max HP 50000 and a share of 2000 give a step of 10000 HP lost per
                    // roll.
                    dropHps[i] = (long)((drops[i * minItemNum] * (double)lastHps[i] / 10000));
                    dropIds[i] = drops[i * minItemNum + 1];
                    dropNums[i] = drops[i * minItemNum + 2];
                    dropRates[i] = drops[i * minItemNum + 3];     
                }
                dropItems = new Dictionary<int, uint>();
            }

            //是否需要初始化Buff
            if (MapParser.Instance.NeedSyn && monsterVo.InitBuffList != null && monsterVo.InitBuffList.Count > 0)
            {
                // On synced maps the buffs the monster spawns with are applied here.
                Singleton<BuffMode>.Instance.BuffListChange(display, monsterVo.InitBuffList);
            }
        }

        /// <summary>
        /// Model size factor taken from the config in InitControler.
        /// </summary>
        private float modelRadio;

        /// <summary>
        /// 是否伤害掉落
        /// </summary>
        /// <returns></returns>
        private bool CheckDropType()
        {           
            // True only when InitControler found at least one full drop group on a non-synced map.
            return _hurtDrop;
        }

        #region 伤害掉落
        /// <summary>
        /// Parallel arrays indexed by drop group; lastHps holds the HP mark of each group's last
        /// roll, and dropHps holds the HP step between rolls.
        /// </summary>
        private bool _hurtDrop;
        long[] lastHps;
        long[] dropHps;
        int[] dropIds;
        int[] dropNums;
        int[] dropRates;
        int dropNum;
        Dictionary<int, uint> dropItems;

        /// <summary>
        /// 检测伤害掉落
        /// </summary>
        public void CheckHurtDrop()
        {
            // Meant to run after the monster loses HP; each group gets a roll for every full step
            // of HP lost since its last mark.
            if (!CheckDropType())
            {
                return;
            }

            // Collected item/count pairs are handed on together, only when at least one roll hit.
            List<PKeyValue> drops = new List<PKeyValue>();
            for (int i = 0; i < dropNum; i++)
            {
                CheckHurtDropOne(i, drops);
            }

            if (drops.Count > 0)
            {
                DropHurtItems(drops);
            }
        }

        /// <summary>
        /// 获得掉落物品
        /// </summary>
        /// <returns></returns>
      public  List<PGoodsSimple> GetDropItems()
        {
            // Returns an empty list when hurt drop is off; otherwise it makes one entry per item
            // id in dropItems, with its stored count.
            List<PGoodsSimple> PGoodsSimpleList = new List<PGoodsSimple>();
            if (!CheckDropType())
            {
                return PGoodsSimpleList;
            }
            foreach (int dropId in dropItems.Keys)
            {
                PGoodsSimple Vo = new PGoodsSimple();
                Vo.id = (uint)dropId;
                Vo.count = dropItems[dropId];
                PGoodsSimpleList.Add(Vo);
            }
            return PGoodsSimpleList;
        }
        /// <summary>
        /// 检测单次伤害掉落
        /// </summary>
        /// <param name="index"></param>
        /// <param name="drops"></param>
        private void CheckHurtDropOne(int index, List<PKeyValue> drops)
        {
            // Loops so that one large hit can pass several steps. Example: mark 50000, step 10000,
            // CurHp 24000: 26000 lost gives two rolls and a new mark of 30000, with 6000 carried
            // toward the next roll. The check on dropHps > 0 keeps a step that rounded to 0 from
            // looping forever.
            while (dropHps[index] > 0 && (lastHps[index] - (long)monsterVo.CurHp) >= dropHps[index])
            {
                lastHps[index] -= dropHps[index];

                // A roll from MathUtils.Random at or below the group's threshold adds the item.
                int rate = MathUtils.Random();
                if (rate <= dropRates[index])
                {
                    PKeyValue Vo = new PKeyValue();
                    Vo.key = (uint)dropIds[index];
                    Vo.val = (uint)dropNums[index];
                    drops.Add(Vo);
                }
            }
        }

        private void DropHurtItems(List<PKeyValue> drops)
        {
        }
        #endregion

        /// <summary>
        /// These fields are static and shared by every monster; the first one to call circle builds
        /// the path from its own boom config, and later monsters reuse it.
        /// </summary>
        private static List<Vector3> listCirclePos;
        private static float radius = 10;
        private static Vector3 center = new Vector3(0, 0, 0);
        private static bool isInited = false;

        /// <summary>
        /// Waypoint this monster is heading for; int.MaxValue means it has not yet locked onto the
        /// nearest waypoint.
        /// </summary>
        private int index = int.MaxValue;
        /// <summary>
        /// boom holds three integers, scaled by 0.2: centre x, centre y and radius. It samples x
        /// every 0.5 units: upper-arc points are added left to right, and lower-arc points are
        /// added to the front of a second list so they run right to left. Joining the two lists
        /// gives one loop. Example: centre 0 and radius 1 give five top points from -1 to 1, then
        /// five bottom points from 1 back to -1.
        /// </summary>
        private void initCircle()
        {
            listCirclePos = new List<Vector3>();
            List<Vector3> rlistCirclePos = new List<Vector3>();
            string[] circles = StringUtils.GetValueListFromString(monsterVo.SysMonsterVO.boom, ',');
            center.x = int.Parse(circles[0]) * 0.2f;
            center.y = int.Parse(circles[1]) * 0.2f;
            radius = int.Parse(circles[2]) * 0.2f;
            for (float x = center.x - radius; x <= center.x + radius; x += 0.5f)
            {
                Vector3 temp;
                temp = new Vector3();
                Vector3 rtemp;
                rtemp = new Vector3();
                temp.x = x;
                rtemp.x = x;
                float j = (float)Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(x - center.x, 2));
                temp.y = j + center.y;
                rtemp.y = -j + center.y;
                listCirclePos.Add(temp);
                rlistCirclePos.Insert(0, rtemp);
            }
            listCirclePos.AddRange(rlistCirclePos);
        }

        /// <summary>
        /// The first call picks the nearest waypoint. After that, each call issues a move to the
        /// current waypoint and moves on, with wrap-around, once the monster is within 0.05 of it.
        /// </summary>
        private void circle()
        {
            if (!isInited)
            {
                isInited = true;
                initCircle();
            }
            if (index == int.MaxValue)
            {
                float mindistance = float.MaxValue;
                for (int i = 0; i < listCirclePos.Count; i++)
                {
                    float curdistance = Vector3.Distance(listCirclePos[i], transform.position);
                    if (mindistance > curdistance)
                    {
                        mindistance = curdistance;
                        index = i;
                    }
                }
            }
            if (Vector3.Distance(listCirclePos[index], transform.position) < 0.05)
            {
                index++;
                index %= listCirclePos.Count;
                display.MoveTo(listCirclePos[index].x, listCirclePos[index].y);
            }
            else
            {
                display.MoveTo(listCirclePos[index].x, listCirclePos[index].y);
            }
        }

        /// <summary>
        /// Compared with a squared distance, so 25 stands for 5 world units from the player.
        /// </summary>
        private const float FLEE_SAFE_DISTANCE = 25;
        /// <summary>
        /// Does nothing while the action state is 1, without a main camera, or under a no-move
        /// effect, and only flees while the monster is on screen or within a 0.2 viewport margin of
        /// it.
        /// </summary>
        private void Flee()
        {
            if (display.ActState == 1 || Camera.main == null ||
                display.BaseRoleVo.IsNoMove())
            {
                return;
            }

            Vector3 viewPoint = Camera.main.WorldToViewportPoint(transform.position);
            if (viewPoint.x < -0.2 || viewPoint.x > 1.2 || viewPoint.y < -0.2 || viewPoint.y > 1.2)
            {
                return;
            }

            // GetFleePoint returns Vector3.zero when no walkable candidate exists; then no move is
            // issued.
            Vector3 fleePoint = GetFleePoint();
            if (fleePoint != Vector3.zero)
            {
                display.MoveTo(fleePoint.x, fleePoint.y);
            }
        }
        /// <summary>
        /// 获取安全点
        /// </summary>
        /// <returns></returns>
        private Vector3 GetFleePoint()
        {
            // World coordinates are turned into tiles at 5 tiles per unit, and candidates are
            // centred back at (tile + 0.5) * 0.2. The loops visit the border of a 7×7 square, but
            // only the x offset goes into the tile tested and the point built, so candidates lie
            // on the monster's own tile row and an offset of ±3 is visited seven times.
            List<Vector3> safePoints = new List<Vector3>();
            Vector3 fallBackPoint = Vector3.zero;
            float fallBackDis = 0;
            float playerx = AppMap.Instance.me.Position.x;
            float playery = AppMap.Instance.me.Position.y;
            float monsterx = display.Position.x;
            float monstery = display.Position.y;
            int tilex = (int)(monsterx * 5);
            int tiley = (int)(monstery * 5);
            for (int x = -3; x <= 3; x++)
            {
                for (int y = -3; y <= 3; y++)
                {
                    if (Math.Abs(x) != 3 && Math.Abs(y) != 3)
                    {
                        continue;
                    }

                    if (MapParser.Instance.isCanMoveByTile(tilex + x, tiley))
                    {
                        float safex = (tilex + x + 0.5f) * 0.2f;
                        float safey = (tiley + 0.5f) * 0.2f;
                        Vector3 tryPoint = new Vector3(safex, safey, 0);
                        float sqrMag = (tryPoint - AppMap.Instance.me.Position).sqrMagnitude;
                        // Points at least 5 units from the player count as safe; among the rest,
                        // the farthest one is kept as a fallback.
                        if (sqrMag >= FLEE_SAFE_DISTANCE)
                        {
                            safePoints.Add(tryPoint);
                        }
                        else if (sqrMag > fallBackDis)
                        {
                            fallBackDis = sqrMag;
                            fallBackPoint = tryPoint;
                        }
                    }
                    
                }
            }

            //随机安全点
            if (safePoints.Count > 0)
            {
                // Picks one of the safe points at random; points visited more than once appear
                // more than once in the list.
                return safePoints[MathUtils.Random(safePoints.Count)];
            }

            //如无安全点 选跑最远的点
            return fallBackPoint;
        }

        /// <summary>
        /// bRuning becomes true once the destination has been found and the move issued; bFadingOut
        /// becomes true once the monster has arrived and died, and then blocks every later pass.
        /// </summary>
        bool bRuning = false;
        bool bFadingOut = false;
        /// <summary>
        /// mainAI：怪物一直向目标点跑，只是走路，不会使用技能
        /// </summary>
        private void RunToPointLogic()
        {
            // Skips the pass during a fade-out or while the action state is 1.
            if (bFadingOut || display.ActState == 1)
            {
                return;
            }

            //已全部跑到目标点
            float dis = Vector3.Distance(
                transform.position,_targetPoint);
            // Arrival means within 0.2 units of a destination that has been set; the monster dies
            // once, and on guard maps the guard mode is told first.
            if (_targetPoint != Vector3.zero &&
                dis < 0.2f)
            {
                bFadingOut = true;
                if (Singleton<GuardMode>.Instance.bGuardMap)
                {
                    Singleton<GuardMode>.Instance.MonsterRunEnd(
                        monsterVo.SysMonsterVO.id, monsterVo.SysMonsterVO.quality);
                }
                display.DoDeath();
            }
            else
            {
                if (!bRuning)
                {
                    // The path is found only on the first pass; later passes only keep the run
                    // animation going.
                    bRuning = true;
               
                    if(Singleton<GuardMode>.Instance.bGuardMap)
                    {
                        Vector3 targetPoint;
                        // Guard maps take the end of a cached path as the destination and register
                        // the monster with the guard mode.
                        var path = Singleton<GuardMode>.Instance.GetCacheMovePath(transform.position,
                            out targetPoint);
                        _targetPoint = targetPoint;
                        Singleton<GuardMode>.Instance.MonsterBorn(monsterVo);
                    }
                    else
                    {
                        // Other maps find a path with A* from the monster's tile (position × 5) to
                        // the map mode's target, then take its last node, converted through
                        // GetPPathList, as the destination.
                        Vector2 target = Singleton<MapMode>.Instance.GetMonsterTargetPos();
                        Vector2 source = new Vector2(
                            transform.position.x * 5f, transform.position.y * 5f);

                        List<Vector3> movePath =
                            AutoRoad.intance.GetAstar().FindPath(source, target, 2, true);

                        List<PPath> path = GetPPathList(movePath);
                        if (path.Count > 0)
                        {
                            _targetPoint.x = path[path.Count - 1].x / 100f;
                            _targetPoint.y = path[path.Count - 1].y / 100f;
                        }
                        display.MoveTo(_targetPoint.x, _targetPoint.y);
                    }

                    display.MoveTo(_targetPoint.x, _targetPoint.y);

                }

                // Starts the run animation again only while idle, movable and not floating.
                if (display.ActState == 0 &&
                    display.IsCanMove &&
                   !display.IsFloating && display.ActState != 1)
                {
                    display.Run(true);
                }
            }
           
        }

        /// <summary>
        /// Returns per-life state to its starting values and reads the VO from the display again.
        /// Speed, ranges, weights and drop tables set by InitControler are not recalculated, and
        /// neither are the cruise bounds narrowed by GetPointInCruise. Clearing aiListActived lets
        /// HP-triggered behaviours fire again.
        /// </summary>
        public override void Reset()
        {
            bFadingOut = false;
            bRuning = false;
            lifeTime = 0.0f;
            monsterVo = display.MonsterVo;
            SysMonsterVo sysMonsterVo = monsterVo.SysMonsterVO;
            BaseRoleVo = monsterVo;
            _selfTransform = transform;
            curExtAiBehaviour = null;
            bombTime = nextTime = 0;
            aiListActived.Clear();
        }
        /// <summary>
        /// haveTriggerShield ensures the shield is added once each time HP falls to 20%;
        /// shieldEndTime is the real time when it is removed, or 0 when no shield is active.
        /// </summary>
        private bool haveTriggerShield;
        private float shieldEndTime;
        /// <summary>
        /// 瘴气巨石：触发无敌状态
        /// </summary>
        private void TriggerShield()
        {
            // Applies only on the two map kinds checked here.
            if (MapParser.Instance.IsFalseWildLeaderMap||
                MapParser.Instance.IsFalseDarkBoss)
            {
                // At or below 20% of max HP, the buff is added once. Its val of 5000 is read as
                // milliseconds, so the shield lasts 5 real-time seconds.
                if (display.CurHp * 1f / display.MaxHp <= 0.2f)
                {
                    if (!haveTriggerShield)
                    {
                        haveTriggerShield = true;
                        
                        List<BuffData> buffs = display.BaseRoleVo.Buffer;
                        PBuff pb = new PBuff();
                        pb.id = 400001;
                        pb.lvl = 1;
                        pb.type = 22;
                        pb.val = 5000;
                        shieldEndTime = Time.realtimeSinceStartup + pb.val / 1000.0f;
                        BuffData buff = new BuffData(pb);
                        buffs.Add(buff);

                        display.SetBuffEffect(buff.id, true);
                    }
                }
                else if (haveTriggerShield)
                {
                    // HP back above 20% re-arms the trigger, so a later drop adds the shield
                    // again.
                    haveTriggerShield = false;
                }
                
                // Removal is timed on realtimeSinceStartup, so time scaling does not stretch it;
                // every buff with this id is removed.
                if (shieldEndTime > 0 && shieldEndTime < Time.realtimeSinceStartup)
                {
                    List<BuffData> buffs = display.BaseRoleVo.Buffer;
                    buffs.RemoveAll(o => { return o.id == 400001; });
                    shieldEndTime = 0;

                    display.SetBuffEffect(400001, false);
                }
            }
        }

        /// <summary>
        /// Next real time at which the self-bomb target is picked again.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// 战意高昂：自爆模式
        /// </summary>
        private void RunToAttackNearestEnmey()
        {
            // Picks a target at most once every GTH_TIME (0.8 s); FindNearestEnemyPosInLine
            // returns Vector3.zero when nothing is found, and then no move is issued.
            if (Time.realtimeSinceStartup > nextTime)
            {
                MonsterDisplay monster = display as MonsterDisplay;

                nextTime = Time.realtimeSinceStartup + GTH_TIME;
                //寻找可达的距离最近的敌方目标
                Vector3 destPos = monster.FindNearestEnemyPosInLine(30);
                if (destPos != Vector3.zero)
                {
                    //移动到目标点
                    monster.MoveTo(destPos.x, destPos.y);
                }
            }
        }

        /// <summary>
        /// The order of the early exits matters: self-bombing comes first and ignores guides, death
        /// and every other flag; the special types 9, 5 and 6 come before the generic switches; and
        /// the general AI runs only after all guards pass.
        /// </summary>
        public override void Update(float deltaTime)
        {
            MonsterDisplay monster = display as MonsterDisplay;

            //自爆模式 比如战意高昂怪物
            if (monsterVo.callType.type == MonsterCallType.selfBomb)
            {
                // While the bomb is going off, nothing else runs; the first pass arms a 5-second
                // countdown, and each pass until then runs toward the nearest enemy.
                if (monsterVo.callType.IsBombing)
                {
                    return;
                }

                if (bombTime == 0)
                {
                    bombTime = Time.realtimeSinceStartup + 5;
                }
                //开始自爆
                if (Time.realtimeSinceStartup >= bombTime)
                {
                    monster.SelfBomb();
                    return;
                }
                //未到自爆时间，快速向周边可达的距离最近的敌方目标移动
                else
                {
                    RunToAttackNearestEnmey();
                    return;
                }
            }

            //遇到第一个指引停止开始AI
            if (Singleton<GuideModel>.Instance.IsShowGuide)
            {
                // A guide on screen pauses the AI of every monster that is not self-bombing.
                return;
            }

            //CD怪
            if (monsterVo.SysMonsterVO.type == 2)
            {
                return;
            }
            //死了
            if (monsterVo.CurHp <= 0)
            {
                return;
            }
            //机关怪物
            if (monsterVo.NoAi)
            {
                return;
            }

            // Speech runs for every monster that got past the checks above, including protect NPCs
            // and monsters on synced maps.
            monster.SpeakWordByState();

            //NPC怪物
            if (monsterVo.isProtectTaskNpc)
            {
                // Protect NPCs only follow the player and never fight.
                DoProtectLogic();
                return;
            }
            if (MapParser.Instance.NeedSyn)
            {
                // On synced maps the rest of the AI is not run here.
                return;
            }

            _isStart = true;
            // Expiry is counted in seconds and truncated, so death comes when less than one second
            // remains. Example: expire 30 after 29.5 s gives 0, and DoDeath is called.
            if (monsterVo.SysMonsterVO.expire > 0)
            {
                lifeTime += Time.deltaTime;
                int leaveTime = (int)(monsterVo.SysMonsterVO.expire - lifeTime);
                monster.CountDownLeftTime(leaveTime);
                if (leaveTime <= 0)
                {
                    monster.DoDeath();
                }
            }

            //怪物做无敌判定
           TriggerShield();

            //怪物类型：周身爆炸型(boss)
            if (monsterVo.SysMonsterVO.type == 9)
            {
                // Circling monsters do not return here; clearing HasUseSkill lets them also use
                // the general skill logic below on the same pass.
                circle();
                HasUseSkill = false;
            }
            //逃跑型怪物
            if (monsterVo.SysMonsterVO.type == 5)
            {
                // Fleeing and run-to-point monsters use only their own logic.
                Flee();
                return;
            }
            //默认跑到指定点

            if (monsterVo.SysMonsterVO.type == 6)
            {
                RunToPointLogic();
                return;
            }
            //生存异变  守护山海
            if (Singleton<GuardMode>.Instance.bGuardMap && monsterVo.SysMonsterVO.id == 710091)
            {
                // This monster id on guard maps has no AI.
                return;
            }
        
            if (!MonsterMgr.CanSetAi)
            {
                return;
            }

            //技能对决是否结束
            if (CopyClearManager.Instance.HasOvered)
            {
                return;
            }
            //转身怪物做打判定
            if (_isTurningArround)
            {
                return;
            }
            //AI开关功能关闭
            if (!IsAi || monsterVo.IsVertigo || monsterVo.isNoUseSkill() || display.bStiff)
            {
                // Stunned monsters, monsters that cannot use skills, stiff monsters, or a
                // switched-off AI all skip the rest.
                return;
            }

            // 战斗AI原地存在的时候可以做攻击逻辑
            if (display.ActState != 0 && display.ActState != 1)
            {
                // The general AI runs only in action states 0 and 1.
                return;
            }

            #region 如果不是普通怪物
            // getAiBehaviour returns a non-empty pair only when an HP row is newly met. The pair
            // is tried, and a result of 0 ends it; any other result, including -1 for unknown
            // types, keeps it so it is tried again next pass. Both branches return, so the normal
            // logic waits while a pair is active.
            if (curExtAiBehaviour == null)
            {
                List<uint> tempAiBehaviour = getAiBehaviour();
                if (tempAiBehaviour.Count > 0)
                {
                    curExtAiBehaviour = tempAiBehaviour;
                    if (doAiBehaviour(curExtAiBehaviour) == 0)
                    {
                        curExtAiBehaviour = null;
                    }
                    return;
                }
            }
            else
            {
                if (doAiBehaviour(curExtAiBehaviour) == 0)
                {
                    curExtAiBehaviour = null;
                }
                return;
            }
            #endregion

            #region 如果是普通怪
            // Hides the GTH marker 0.8 seconds after it was shown.
            if (_startGTHTime != 0 && Time.time - _startGTHTime >= GTH_TIME)
            {
                _startGTHTime = 0;
                (display as MonsterDisplay).SetGTHVisible(false);
            }

            if (isAngry)
            {
                if (Time.time - _lastAngryTime >= _angryLast)
                {
                    display.ChangeMoveSpeed(_myMoveSpeed);
                }
            }

            // Checked on every pass, even between re-evaluations, so a monster that has reached
            // attack range stops right away.
            bool ISINSIDE_ATTACKRANGE = false;
            if (lockEnemy != null && !lockEnemy.IsDetroyed)
            {
                ISINSIDE_ATTACKRANGE = VectorUtils.IsInAttackRange(display, lockEnemy.Position);
            }

            if (ISINSIDE_ATTACKRANGE)
            {
                display.StopMove();
            }

            // Example: with an interval of 0.6 s, target choice, skills and movement below run at
            // most about once every 0.6 seconds.
            if (Time.time - _lastAccuracyTime < _attackAccuracy)
            {
                return;
            }
            _lastAccuracyTime = Time.time;

            // A charmed monster takes its target from GetCharmTarget and uses only its minimum-CD
            // skill; otherwise the hatred list is checked first, then the nearest enemy.
            bool charm = monsterVo.IsCharm();
            lockEnemy = null;
            if (charm)
            {
                //魅惑处理目标
                lockEnemy = GetCharmTarget();
            }
            else
            {
                //默认目标
                lockEnemy = FindNearestEnemyInMapRange();
            }

            if (lockEnemy == null)
            {
                IsRunAI = false;
                return;
            }

            // Shows whether the last re-evaluation found a target.
            IsRunAI = true;

            Vector3 distination = lockEnemy.Position;
            Vector3 source = transform.position;

            // Sight needs the same row (unless the enemy is jumping), the track range from the
            // born point and the sight range from the monster.
            bool isInSight = isEnermyInMySight(lockEnemy);

            #region 如果已经使用了技能并且不在动作中，等几秒上前攻击目标
            // HasUseSkill and HasUseSkillTime come from the base class and mark a finished cast.
            // Example with _attackMovePro 0.3: a roll of 0.5 releases the monster at once, while
            // 0.2 makes it step toward a seen target. The move-end callback then releases it, so
            // the next cast waits until the step is done.
            if (HasUseSkill && display.ActState == 0 && HasUseSkillTime != 0)
            {
                HasUseSkillTime = 0;
                float rand = UnityEngine.Random.Range(0f, 1f);
                if (rand > _attackMovePro)
                {
                    HasUseSkill = false;
                }
                else if (isInSight)
                {
                    Vector3 canGotoDest = GetCanGoDest(source, distination);
                    if (canGotoDest != Vector3.zero)
                    {
                        if (!ISINSIDE_ATTACKRANGE)
                        {
                            display.MoveStep(canGotoDest.x, canGotoDest.y);
                        }
                        display.SetMoveEndCall(delegate (BaseDisplay obj)
                        {
                            HasUseSkill = false;

                        });
                        // Type 4 monsters that are transparent become visible when they start
                        // moving toward a target.
                        if (monster.isTransparent && monsterVo.SysMonsterVO.type == 4)
                        {
                            monster.isTransparent = false;
                        }
                    }
                    else
                    {
                        HasUseSkill = false;
                        return;
                    }
                }
                else
                {
                    HasUseSkill = false;
                }
                return;
            }

            // A monster still in action state 1 after a cast waits for it to finish.
            if (HasUseSkill && display.ActState == 1)
            {
                return;
            }

            if (HasUseSkillTime == 0)
            {
                HasUseSkill = false;
            }
            #endregion

            // Transparent type 4 monsters do not cast. Sleeping monsters do not cast either; they
            // only stop in place when some skill already covers the target.
            if (isInSight)
            {
                if (!(monster.isTransparent && monsterVo.SysMonsterVO.type == 4))
                {
                    if (!monsterVo.isSleep())
                    {
                        //魅惑使用平砍技能
                        if (charm)
                        {
                            if (TryToUseNormalSkill(lockEnemy))
                            {
                                return;
                            }
                        }
                        else
                        {
                            switch (_ai)
                            {
                                case MonsterAi.AI_NORMAL:
                                    // A result of 2 (casting, turning or closing in) or 1 (covered
                                    // but waiting on cooldown) ends the pass; 0 or 3 falls through
                                    // to the movement below.
                                    int result = TryToUseSkill(lockEnemy);
                                    if (result == 2)
                                    {
                                        return;
                                    }
                                    if (result == 1)
                                    {
                                        return;
                                    }
                                    break;
                                case MonsterAi.AI_ORDER:
                                    if (TryToUseSpecialSkill(ref lockEnemy))
                                    {
                                        return;
                                    }
                                    break;
                                case MonsterAi.AI_PROBABILITY:
                                    // t is drawn from [0, total), and the first running total
                                    // above t wins. Example: totals [30, 100] and t = 45 pick
                                    // index 1. If all weights are zero, nothing can be selected,
                                    // so an error is logged and index 0 is used.
                                    if (!_hasProbabilitied)
                                    {
                                        _hasProbabilitied = true;
                                        int t = UnityEngine.Random.Range(0, _totalProbability);
                                        bool selected = false;
                                        for (int i = 0; i < _probability.Length; i++)
                                        {
                                            if (t < _probability[i])
                                            {
                                                _aiIndex = i;
                                                selected = true;
                                                break;
                                            }
                                        }
                                        if (!selected)
                                        {
                                            Debug.LogError("Monster AI_PROBABILITY not select one!!!");
                                            _aiIndex = 0;
                                        }
                                    }
                                    if (TryToUseSpecialSkill(ref lockEnemy))
                                    {
                                        return;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        //被睡眠就会判断技能能否覆盖其位置 做到自动攻击
                        if (checkSkillCover(lockEnemy))
                        {
                            return;
                        }
                    }
                }
            }

            // Monsters with zero speed or under a no-move effect skip the movement states.
            if (display.MoveSpeed == 0 || display.BaseRoleVo.IsNoMove())
            {
                return;
            }

            if (display.ActState != 0 && display.ActState != 1)
            {
                return;
            }

            #region 如果没使用技能
            // In cruise, a seen and reachable target starts state ZHUIJI: the monster steps toward
            // it, angry speed and the GTH marker start on the first sighting, and both positions
            // are recorded. Without a target in sight, an idle monster walks to a random cruise
            // point.
            if (CurrentStatus == MonsterStatus.STATUS_CRUISE)
            {
                if (isInSight)
                {
                    Vector3 canGotoDest = GetCanGoDest(source, distination);
                    if (canGotoDest != Vector3.zero)
                    {
                        if (!ISINSIDE_ATTACKRANGE)
                        {
                            display.MoveStep(canGotoDest.x, canGotoDest.y);
                        }
                        if (!_hasFindEnermy)
                        {
                            _hasFindEnermy = true;
                            GeneralAngryParam(null);
                            (display as MonsterDisplay).SetGTHVisible(true);
                            _startGTHTime = Time.time;
                        }

                        _lastZhuiJiPoint.x = distination.x;
                        _lastZhuiJiPoint.y = distination.y;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.y = transform.position.y;
                        CurrentStatus = MonsterStatus.STATUS_ZHUIJI;
                        // Resetting the timer delays the next re-evaluation by a full interval
                        // after the state changes.
                        _lastAccuracyTime = Time.time;

                        if (monster.isTransparent && monsterVo.SysMonsterVO.type == 4)
                        {
                            monster.isTransparent = false;
                        }
                    }
                }
                else if (display.ActState == 0)
                {
                    Vector3 point = GetPointInCruise();
                    if (point != Vector3.zero)
                    {
                        display.MoveStep(point.x, point.y);
                    }
                    _lastAccuracyTime = Time.time;
                }
            }
            else if (CurrentStatus == MonsterStatus.STATUS_ZHUIJI)
            {
                // In ZHUIJI, a new move is made only if the target or the monster has moved since
                // the last recorded positions, and only if 0.6 s have passed since the last chase
                // move.
                if (_lastZhuiJiPoint.x != distination.x || _lastZhuiJiPoint.y != distination.y ||
                    _lastMePoint.x != transform.position.x || _lastMePoint.y != transform.position.y)
                {
                    float of = Time.time - _lastAttackRunTime;
                    if ((Time.time - _lastAttackRunTime) <= _AttackRunTimeInterval)
                    {
                        return;
                    }
                    if (isInSight)
                    {
                        float distance = (transform.position - distination).magnitude;
                        // Already nearer than the smallest skill spacing (scaled by x scale), so
                        // the monster holds position.
                        if (distance < _attackRange * transform.localScale.x)
                        {
                            return;
                        }
                        Vector3 canGotoDest = GetCanGoDest(source, distination);
                        if (canGotoDest != Vector3.zero)//可以走到玩家位置
                        {
                            if (!ISINSIDE_ATTACKRANGE)
                            {
                                _lastZhuiJiPoint.x = distination.x;
                                _lastZhuiJiPoint.y = distination.y;
                                display.MoveStep(canGotoDest.x, canGotoDest.y);
                            }

                            _lastMePoint.x = transform.position.x;
                            _lastMePoint.y = transform.position.y;
                            _lastAttackRunTime = Time.time;
                        }
                    }
                    else
                    {//回家
                        // Target lost while moving: the monster heads back to its born point and
                        // enters STATUS_FANHUI.
                        display.MoveStep(_bornPoint.x, _bornPoint.y);
                        CurrentStatus = MonsterStatus.STATUS_FANHUI;
                    }
                    return;
                }

                // Target lost while both sides are standing still: the monster heads back to its
                // born point.
                if (!isInSight && display.ActState == 0)
                {
                    display.MoveStep(_bornPoint.x, _bornPoint.y);
                    CurrentStatus = MonsterStatus.STATUS_FANHUI;
                    return;
                }

            }
            else if (CurrentStatus == MonsterStatus.STATUS_FANHUI)
            {
                // In STATUS_FANHUI, seeing a reachable target again switches back to ZHUIJI; once
                // the monster is idle with no target in sight, it goes back to cruising.
                if (isInSight)
                {
                    Vector3 canGotoDest = GetCanGoDest(source, distination);
                    if (canGotoDest != Vector3.zero)
                    {
                        if (!ISINSIDE_ATTACKRANGE)
                        {
                            display.MoveStep(canGotoDest.x, canGotoDest.y);
                        }
                        _lastZhuiJiPoint.x = distination.x;
                        _lastZhuiJiPoint.y = distination.y;
                        _lastMePoint.x = transform.position.x;
                        _lastMePoint.y = transform.position.y;
                        CurrentStatus = MonsterStatus.STATUS_ZHUIJI;
                    }
                }
                else if (display.ActState == 0)
                {
                    CurrentStatus = MonsterStatus.STATUS_CRUISE;
                }
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Turns A* tile nodes into hundredths of world units at each tile's centre: tile 10
        /// becomes (10 + 0.5) * 0.2 * 100 = 210, which RunToPointLogic divides by 100 to get 2.1
        /// units. z carries the node state.
        /// </summary>
        private static List<PPath> GetPPathList(List<Vector3> movePath)
        {
            List<PPath> path = new List<PPath>();
            for (int i = 0; i < movePath.Count; i++)
            {
                PPath point = new PPath();
                point.x = (ushort)((movePath[i].x + 0.5f) * 100 * 0.2f);
                point.y = (ushort)((movePath[i].y + 0.5f) * 100 * 0.2f);
                point.state = (byte)movePath[i].z;
                path.Add(point);
            }
            return path;
        }

        /// <summary>
        /// Returns false as soon as one test fails. Example: with a track range of 8, an enemy 9
        /// units from the born point is not seen, even when it is next to the monster.
        /// </summary>
        private bool isEnermyInMySight(ActionDisplay enemy)
        {
            Vector3 position = transform.position;
            Vector3 un = enemy.Position;
            if (!enemy.IsJumping && !VectorUtils.IsInLine(position.y, un.y, 0.5f))
            {
                return false;
            }
            float distToRoot = Mathf.Sqrt((un.x - _bornPoint.x) * (un.x - _bornPoint.x) + (un.y - _bornPoint.y) * (un.y - _bornPoint.y));
            if (distToRoot > _trackRange)
            {
                return false;
            }
            float distToMe = Mathf.Sqrt((un.x - position.x) * (un.x - position.x) + (un.y - position.y) * (un.y - position.y));
            if (distToMe > _sightRange)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Element 0 is the behaviour type and element 1 is the skill id; the return value is what
        /// the skill request reports, and doAiBehaviour uses it to decide whether to keep the pair.
        /// </summary>
        private int doAiBehaviour(List<uint> extAiBehaviour)
        {
            MonsterAIController.ExtAiBehaviour behaviourType = (MonsterAIController.ExtAiBehaviour)((int)extAiBehaviour[0]);
            switch (behaviourType)
            {
                case MonsterAIController.ExtAiBehaviour.Skill:
                    return TryToUseSpecialSkill(extAiBehaviour[1], true);
            }
            return -1;
        }

        private Dictionary<string, bool> aiListActived;
        private uint[][] aiList;
        private List<uint> behaviour;
        /// <summary>
        /// Each ai_list row reads [condition, HP threshold in 1/10000 of max HP, behaviour type,
        /// parameter]. Example: [1, 3000, 1, skillId] with max HP 10000 matches at CurHp ≤ 3000.
        /// The first match stops the scan, its key is stored in aiListActived so it is skipped
        /// until Reset, and elements 2 and 3 become the returned pair. Without a match, the cleared
        /// shared list comes back empty.
        /// </summary>
        private List<uint> getAiBehaviour()
        {            
            behaviour.Clear();
            bool flag = false;
            string key = string.Empty;
            uint[] temp = new uint[2];
            foreach (uint[] ai in aiList)
            {
                if (flag)
                {
                    break;
                }
                foreach (uint v in ai)
                {
                    key += v + "_";
                }

                if (aiListActived.ContainsKey(key))
                {
                    continue;
                }
                temp = ai;
                MonsterAIController.ExtAiCondition aiConditionType = (MonsterAIController.ExtAiCondition)((int)ai[0]);
                if (aiConditionType != MonsterAIController.ExtAiCondition.Hp)
                {
                    continue;
                }
                if (monsterVo.CurHp <= ai[1] * 0.0001f * monsterVo.Hp)
                {
                    flag = true;
                }
            }
            if (flag)
            {
                aiListActived[key] = true;
                behaviour = new List<uint>();
                for (int i = 2; i < 4; i++)
                {
                    behaviour.Add(temp[i]);
                }
            }
            return behaviour;
        }

        /// <summary>
        /// 获得巡逻点
        /// </summary>
        /// <returns></returns>
        private Vector3 GetPointInCruise()
        {
            // Makes up to five tries along the born point's row. Each unreachable try narrows the
            // bound on its side to that offset, and the narrowing carries over to later calls.
            // Example: bounds ±3 and an unreachable 2.4 leave later tries in [-3, 2.4). Returns
            // zero after five failures.
            int tryTimes = 5;
            Vector3 source = display.Position;
            while (tryTimes > 0)
            {
                tryTimes--;
                float rand = UnityEngine.Random.Range(cruiseLeft, cruiseRight);
                if (AutoRoad.intance.GetAstar().checkCanGo(source.x, source.y, _bornPoint.x + rand, _bornPoint.y))
                {
                    return new Vector3(_bornPoint.x + rand, _bornPoint.y, _bornPoint.z);
                }
                else if (rand >= 0)
                {
                    cruiseRight = rand;
                }
                else
                {
                    cruiseLeft = rand;
                }

            }
            return Vector3.zero;
        }

        
        /// <summary>
        /// 寻找可达点
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        private Vector3 GetCanGoDest(Vector3 source, Vector3 dest)
        {
            // Moves along the source's row only: the destination y is flattened and the walk goes
            // tile by tile in x. Example: from tile 10 toward tile 15 with tile 13 blocked, it
            // returns the world position of tile 12; with no blocking tile, it returns the
            // flattened destination.
            dest.y = source.y;
            Vector3 sourceTile = TileConstant.ToTile(source);
            Vector3 destTile = TileConstant.ToTile(dest);
            int ydelta = (int)(destTile.x - sourceTile.x);
            if (ydelta == 0)
            {
                return dest;
            }
            else
            {
                ydelta = ydelta / Mathf.Abs(ydelta);
                while (sourceTile.x != destTile.x)
                {
                    sourceTile.x += ydelta;
                    if (!MapParser.Instance.isCanMoveByTile((int)sourceTile.x, (int)sourceTile.y))
                    {
                        sourceTile.x -= ydelta;
                        return TileConstant.ToPiexls(sourceTile);
                    }
                }
            }
            return dest;
        }

        /// <summary>
        /// 在地图上找最近的敌人（单人）
        /// </summary>
        /// <param name="skillVo">可以指定一个技能索引找目标,以便满足不同技能的锁怪范围; 如果为null, 再在所有可释放技能与ai技能中找</param>
        /// <returns></returns>
        private ActionDisplay FindNearestEnemyInMapRange(SysSkillBaseVo skillVo = null)
        {
            // The first entry of the hatred list takes priority; an entry whose display is missing
            // or dead is dropped (one per call), and the search falls back to the nearest enemy
            // within 1000. A monster that keeps hatred and has an empty list adds the found target
            // to it.
            if (monsterVo.HatredValues.Count > 0)
            {
                Hatred h = monsterVo.HatredValues[0];
                BaseDisplay enemy = null;
                //类型100为自己
                if (h.type == 100)
                {
                    if (h.id == MeVo.instance.Id)
                        enemy = AppMap.Instance.me;
                }
                else if (h.type == 402)
                {
                    enemy = AppMap.Instance.me.GetPetDisplay((uint)h.id);
                }

                if (enemy == null)
                {
                    enemy = AppMap.Instance.GetDisplay(h.id.ToString(), h.type);
                }

                if (enemy == null || enemy.BaseRoleVo.CurHp <= 0)
                {
                    monsterVo.HatredValues.RemoveAt(0);
                }
                else
                    return enemy as ActionDisplay;
            }

            ActionDisplay target = display.FindNearestEnemy(1000f, skillVo);
            if (monsterVo.isHaveHatred && monsterVo.HatredValues.Count == 0)
            {
                monsterVo.AddHatred(target);
            }
            return target;
        }
      

        /// <summary>
        /// 当前释放的技能是否被覆盖
        /// 也就是说，只要有技能能覆盖，就能停下来释放这个技能
        /// </summary>
        /// <param name="nearestEnemy"></param>
        /// <returns></returns>
        private bool checkSkillCover(ActionDisplay nearestEnemy)
        {
            // Stops the monster as soon as any learned skill, on cooldown or not, covers the
            // enemy; nothing is cast here, and ids of 0 are skipped.
            List<uint> skillIds = display.LearnedSkills;
            Vector3 source = transform.position;
            Vector3 enemy = nearestEnemy.Position;
            for (int i = 0; i < skillIds.Count; i++)
            {
                if (skillIds[i] == 0)
                {
                    continue;
                }

                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillIds[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = transform;
                damage.checkedTime = 0;
                if (DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, true, false, false))
                {
                    display.StopMove();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 特殊技能流程
        /// 如果是范围技能，先面向目标；
        /// 如果是非技能，面向到一定角度，再朝目标冲;
        /// </summary>
        /// <param name="nearestEnemy"></param>
        /// <returns></returns>
        private bool TryToUseSpecialSkill(ref ActionDisplay nearestEnemy)
        {
            // Tries the skill at _aiIndex first; if it is not ready, it tries the minimum-CD skill
            // instead. Buff skills pick their own target through the ref parameter, which also
            // replaces the caller's lockEnemy, and return false when none is found.
            List<uint> skillIds = display.LearnedSkills;
            if (_aiIndex >= skillIds.Count)
            {
                _aiIndex = 0;
            }
            if (display.IsSkillCDReady(skillIds[_aiIndex]))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillIds[_aiIndex]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = transform;
                damage.checkedTime = 0;

                if (BaseSkillControler.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }

                bool covered = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, true, false, false);
                bool shouldUse = false;
                if (!_isBoss && covered)
                {//普通怪，直接释放
                    // Normal monsters cast once the skill covers the target; bosses also need a
                    // second test: a sector check with fixed arguments for bullet skills, one
                    // using special_data[4] for ground-target skills, or a stricter cover check
                    // for all others.
                    shouldUse = true;
                    DamageCheck.Instance.LookAt(transform, nearestEnemy);
                }
                else if (covered)
                {
                    if (damage.actionVo.IsBullet)//如果释放的是扇形子弹技能
                    {
                        shouldUse = DamageCheck.Instance.IsInCircularSector(display, 1000, 15, nearestEnemy);
                    }
                    else if (damage.skillVo.target_type == 3)//如果是怪物地面选取技能
                    {
                        shouldUse = DamageCheck.Instance.IsInCircularSector(display, 1000, damage.skillVo.special_data[4], nearestEnemy);
                    }
                    else
                    {
                        shouldUse = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, false, false, true);
                    }
                }

                //向目标看 释放技能
                if (shouldUse)
                {
                    // After a cast, the next skill in order is used next time, and a new weighted
                    // pick will be made.
                    display.StopMove();
                    display.LookAt(nearestEnemy.Position);
                    display.RequsetUseSkillByIndex(_aiIndex);
                    _hasProbabilitied = false;
                    _aiIndex++;

                    return true;
                }
                //向目标看，未调整到完成SmoothAngle 时不进入判断逻辑；
                else if (covered && display.ActState == 0)
                {
                    // Covered but not yet allowed to cast: the monster turns toward the target and
                    // reports success, so Update makes no move this pass. When IsSmoothAngle reads
                    // false after the turn, the index moves on.
                    display.SmoothAngleChange(nearestEnemy.transform.position);

                    if (!display.IsSmoothAngle)
                    {
                        _aiIndex++;
                    }

                    return true;
                }
            }
            else if (display.IsSkillCDReady(display.GetMinCDSkillID()))
            {
                uint skillID = display.GetMinCDSkillID();
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillID);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = transform;
                damage.checkedTime = 0;

                if (BaseSkillControler.IsBuffSkill(damage.skillVo))
                {
                    nearestEnemy = FindNearestEnemyInMapRange(damage.skillVo);
                    if (nearestEnemy == null)
                    {
                        return false;
                    }
                }

                bool covered = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, true, false, false);
                bool shouldUse = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, false, false, false);
                // In the fallback, normal monsters always cast their minimum-CD skill, even when
                // it does not cover the target.
                if (!_isBoss)
                {
                    shouldUse = true;
                    DamageCheck.Instance.LookAt(transform, nearestEnemy);
                }

                if (shouldUse)
                {
                    display.StopMove();

                    int minSkillIndex = display.GetMinCDSkillIndex();
                    Transform enemyTransform = nearestEnemy.transform;
                    // A negative local y means the target is on the far side of the monster's
                    // local frame. The monster then flags a turn and casts through a coroutine one
                    // second later, and Update is paused until then.
                    if (transform.InverseTransformPoint(enemyTransform.position).y < 0)
                    {
                        _isTurningArround = true;
                        global::com.game.module.test.CoroutineManager.StartCoroutine(TurningArroundRequestUseSkill(minSkillIndex));
                    }
                    else
                    {
                        display.RequsetUseSkillByIndex(minSkillIndex);
                    }
                    return true;
                }
                else if (covered && display.ActState == 0)
                {
                    display.SmoothAngleChange(nearestEnemy.transform.position);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Waits one second, casts by index, then clears the flag that paused Update.
        /// </summary>
        private IEnumerator TurningArroundRequestUseSkill(int skillType)
        {
            yield return new WaitForSeconds(1);
            display.RequsetUseSkillByIndex(skillType);
            _isTurningArround = false;
        }

        /// <summary>
        /// 在ai行为选择的根据情况选择技能
        /// </summary>
        /// <param name="skillId"></param>
        /// <returns></returns>
        public int TryToUseSpecialSkill(uint skillId, bool unconventSkill = false)
        {
            // Fills the shared damage object and requests the skill by id; the result goes back
            // through doAiBehaviour, where 0 ends the current pair.
            damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
            damage.transform = transform;
            damage.checkedTime = 0;
            return display.RequsetUseSkillById(skillId, unconventSkill);
        }

        /// <summary>
        /// 普通技能流程
        /// 如果是范围技能，先面向目标；
        /// 如果是非技能，面向到一定角度，再朝目标冲
        /// </summary>
        /// <param name="nearestEnemy"></param>
        /// <returns></returns>
        private bool TryToUseNormalSkill(ActionDisplay nearestEnemy)
        {
            // Charm path: only the minimum-CD skill is tried, with the same rules for normal
            // monsters and bosses as TryToUseSpecialSkill; false lets Update move on to movement.
            Vector3 enemy = nearestEnemy.Position;
            uint index = display.GetMinCDSkillID();

            if (display.IsSkillCDReady(index))
            {
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(index);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = transform;
                damage.checkedTime = 0;
                bool covered = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, true, false, false);
                bool shouldUse = false;

                if (!_isBoss && covered)
                {
                    shouldUse = true;
                    DamageCheck.Instance.LookAt(transform, nearestEnemy);
                }
                else if (covered)
                {
                    if (damage.actionVo.IsBullet)//如果释放的是扇形子弹技能
                    {
                        shouldUse = DamageCheck.Instance.IsInCircularSector(display, 1000, 15, nearestEnemy);
                    }
                    else if (damage.skillVo.target_type == 3)//如果是怪物地面选取技能
                    {
                        shouldUse = DamageCheck.Instance.IsInCircularSector(display, 1000, damage.skillVo.special_data[4], nearestEnemy);
                    }
                    else
                    {
                        shouldUse = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, false, false, false);
                    }
                }

                if (shouldUse)
                {
                    display.StopMove();
                    display.LookAt(nearestEnemy.Position);
                    int minSkillIndex = display.GetMinCDSkillIndex();
                    display.RequsetUseSkillByIndex(minSkillIndex);

                    return true;
                }
                else if (covered && display.ActState == 0)
                {
                    display.SmoothAngleChange(enemy);
                    return true;
                }
            }



            return false;
        }

        /// <summary>
        /// 怪物通用技能流程
        /// </summary>
        /// <param name="nearestEnemy"></param>
        /// <returns></returns>
        private int TryToUseSkill(ActionDisplay nearestEnemy)
        {
            // Return codes: 2 for casting, turning, closing in or waiting out the move interval; 3
            // when no step toward the target is possible; 1 when some skill covers the target but
            // none could be used; 0 when nothing applies.
            Vector3 source = transform.position;
            Vector3 enemy = nearestEnemy.Position;
            SysSkillBaseVo tvo = null;
            SysSkillActionVo taction = null;
            float distance = 0f;
            List<uint> skillIds = display.LearnedSkills;
            for (int i = 0; i < skillIds.Count; i++)
            {
                if (skillIds[i] == 0)
                {
                    continue;
                }
                //if cd is ok, request use skill
                if (display.IsSkillCDReady(skillIds[i]))
                {
                    damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillIds[i]);
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = transform;
                    damage.checkedTime = 0;
                    bool covered = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, true, false, false);
                    bool shouldUse = false;

                    if (!_isBoss && covered)
                    {
                        shouldUse = true;
                        DamageCheck.Instance.LookAt(transform, nearestEnemy);
                    }
                    else if (covered)
                    {
                        if (damage.actionVo.IsBullet)//如果释放的是扇形子弹技能
                        {
                            shouldUse = DamageCheck.Instance.IsInCircularSector(display, 1000, 15, nearestEnemy);
                        }
                        else if (damage.skillVo.target_type == 3)//如果是怪物地面选取技能
                        {
                            shouldUse = DamageCheck.Instance.IsInCircularSector(display, 1000, damage.skillVo.special_data[4], nearestEnemy);
                        }
                        else
                        {
                            shouldUse = DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, false, false, false);
                        }
                    }

                    // The first ready skill that passes the tests is cast by its position in
                    // LearnedSkills.
                    if (shouldUse)
                    {
                        display.StopMove();
                        display.LookAt(nearestEnemy.Position);
                        display.RequsetUseSkillByIndex(i);
                        return 2;
                    }
                    else if (covered && display.ActState == 0)
                    {
                        display.SmoothAngleChange(enemy);
                        return 2;
                    }

                    // Among ready skills that do not cover the target, the one with the largest
                    // spacing is kept. Example: spacings 1.5 and 3.0 keep 3.0 and its skill.
                    float tempd = damage.skillVo.mon_spacing * 0.001f;
                    if (distance < tempd)
                    {
                        distance = tempd;
                        tvo = damage.skillVo;
                        taction = damage.actionVo;
                    }

                }

            }

            //do not has skill used
            if (tvo != null)
            {
                // A ready skill that was out of reach makes the monster move toward the target, at
                // most once per 0.6 s and only with non-zero speed; it also records both positions
                // and enters ZHUIJI.
                float interval = Time.time - _lastAttackRunTime;
                if (interval > _AttackRunTimeInterval && display.MoveSpeed != 0)
                {
                    float temp = _attackRange;
                    _attackRange = distance;
                    Vector3 canGotoDest = GetCanGoDest(transform.position, nearestEnemy.Position);
                    _attackRange = temp;
                    if (canGotoDest != Vector3.zero)
                    {
                        _lastAttackRunTime = Time.time;
                        display.MoveTo(canGotoDest.x, canGotoDest.y);
                        Vector3 vector = nearestEnemy.Position;
                        _lastZhuiJiPoint.x = vector.x;
                        _lastZhuiJiPoint.y = vector.y;
                        vector = display.Position;
                        _lastMePoint.x = vector.x;
                        _lastMePoint.y = vector.y;
                        CurrentStatus = MonsterStatus.STATUS_ZHUIJI;
                    }
                    else
                    {
                        return 3;
                    }
                }
                return 2;
            }

            //cd is not ok. use the leatest skill to cover
            for (int i = 0; i < skillIds.Count; i++)
            {
                if (skillIds[i] == 0)
                {
                    continue;
                }
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillIds[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = transform;
                damage.checkedTime = 0;
                if (DamageCheck.Instance.IsSkillCovered(damage, display, nearestEnemy, true, false, false))
                {
                    display.StopMove();
                    return 1;
                }
            }

            return 0;

        }

        /// <summary>
        /// Follow state for protect NPCs: the player position at the last action, the time of the
        /// last facing correction, seconds gathered since the last action, the transform being
        /// followed, and whether the fade-out has started.
        /// </summary>
        Vector3 _lastMasterPosition;
        private float _lastSmoothAngleTime;
        private float _readyTime;
        private Transform _protectTarget;
        private bool _hasFadeOut;
        /// <summary>
        /// 怪物跟随逻辑
        /// </summary>
        private void DoProtectLogic()
        {
            // Follows the local player's transform, picked up on the first call.
            if (_protectTarget == null)
            {
                _protectTarget = AppMap.Instance.me.transform;
            }

            // Acts only after WAIT_INTERVAL (0.5 s) has built up; _readyTime goes back to 0 only
            // after an action, so between actions the checks run on every pass.
            _readyTime += Time.deltaTime;
            if (_readyTime < WAIT_INTERVAL)
            {
                return;
            }

            // Once the protect task has ended, the NPC fades out and is removed a single time.
            if (!TaskUtil.IsProtectTask())
            {
                if (!_hasFadeOut)
                    DoFadeOut();
                _hasFadeOut = true;
                return;
            }

            // Nothing happens until the player has moved away from the position recorded at the
            // last action.
            if (_lastMasterPosition == _protectTarget.position)
            {
                return;
            }

            float xDistance = transform.position.x - _protectTarget.position.x;
            float yDistance = transform.position.y - _protectTarget.position.y;
            float distance = Mathf.Sqrt(xDistance * xDistance + yDistance * yDistance);

            //在有效距离之内, 面朝主玩家
            if (distance < MAX_DISTANCE)
            {
                Debug.LogWarning("haha111:" + _readyTime);
                // Within MAX_DISTANCE, the NPC turns to the player's y rotation at most every 5
                // seconds, and only while both are idle.
                if (Time.time - _lastSmoothAngleTime > SMOOTH_ANGLE_TIME
                    && display.ActState == 0
                    && AppMap.Instance.me.ActState == 0)
                {
                    display.SmoothAngleChangeByAngle((int)_protectTarget.rotation.eulerAngles.y);
                    _lastSmoothAngleTime = Time.time;
                    _lastMasterPosition = _protectTarget.position;
                    _readyTime = 0;
                }

                return;
            }

            //需要向主玩家靠拢
            Vector3 canGotoDest = GetCanGoPoint();
            // The NPC moves to the follow point at the player's speed minus 50, so it trails
            // slightly behind.
            if (canGotoDest != Vector3.zero)
            {
                _lastMasterPosition = _protectTarget.position;
                Debug.LogWarning("haha:" + AppMap.Instance.me.MoveSpeed);
                display.MoveSpeed = AppMap.Instance.me.MoveSpeed - 50;
                display.MoveTo(canGotoDest.x, canGotoDest.y);
                _readyTime = 0;
            }
        }

        /// <summary>
        /// Fades the model to transparent over 1.2 s, then removes the monster from MonsterMgr at
        /// 1.3 s, after the fade has ended.
        /// </summary>
        public void DoFadeOut()
        {
            iTween.FadeTo(transform.gameObject, 0f, 1.2f);
            vp_Timer.In(1.3f, () =>
            {
                Singleton<MonsterMgr>.Instance.RemoveMonster(display.GetVo().Id.ToString());
            });
        }

        /// <summary>
        /// 获取跟随点
        /// </summary>
        /// <returns></returns>
        private Vector3 GetCanGoPoint()
        {
            // The follow point is the player's backward direction, rotated by -0.1π radians (18°)
            // relative to the player's right (a negative step in RotateTowards turns away from the
            // target vector), and set 1.4 units from the player. It is returned if A* reports that
            // it can be reached, and Vector3.zero is returned after 20 failed tries.
            Vector3 source = _protectTarget.position;

            int tryTimes = 20;
            while (tryTimes > 0)
            {
                float maxDistance = 0.7f;
                tryTimes--;
                float rand = 0f;
                rand = -0.2f;
                Vector3 dest =
                    Vector3.RotateTowards(-_protectTarget.forward, _protectTarget.right, rand * Mathf.PI / 2, 1f);
                dest = dest.normalized;

                //不会超出宠物可见距离范围 主要针对宠物
                //不会超出怪物寻主的距离 主要针对怪物
                dest = dest * MAX_DISTANCE * maxDistance + _protectTarget.position;


                if (AutoRoad.intance.GetAstar().checkCanGo(source.x, source.y, dest.x, dest.y))
                {
                    return dest;
                }
            }
            return Vector3.zero;
        }
    }

}
