/*
 * Runs the per-frame behaviour of one trap display, picked by the trap's configured type.
 * Depending on the type, it watches the local player's distance to open or close collection, pick
 * up a buff or start a story, or it deals damage equal to a share of max HP to players and pets.
 * InitData parses the type-specific numbers from the trap config once, in the constructor, and
 * Update then sends each frame to a single check. Most checks throttle themselves through
 * _lastCheckCollide or damgeCheckTime, so frames inside the interval do nothing. For the
 * tile-rectangle story type, FastTrigger and the IsEnabled setter both call ChangeTiles.
 * ChangeTiles overwrites the trap's tile rectangle with 1 while the trap is visible and enabled,
 * and restores the saved values otherwise.
 */
using com.game;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;
using com.u3d.bases.display;
using com.game.data;
using Assets.Scripts.com.game.utils;
using PCustomDataType;
using com.game.module.effect;
using com.game.utils;
using Assets.Scripts.com.u3d.bases.display.controler;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.fight.arpg;
using Com.Game.Module.Story;



namespace Assets.Scripts.com.game.module.Collect
{
    public class TrapAIController : BaseControler
    {
        /// <summary>
        /// Time.time of the last throttled proximity check, shared by CheckCollect, CheckBuff and
        /// CheckTriggerStory; the type is fixed per trap, so only one of them ever writes it.
        /// </summary>
        private float _lastCheckCollide = 0;
        private TrapVoIdType type;
        private TrapSubType subType;
        /// <summary>
        /// Last cycle index, computed as server milliseconds divided by interval; 0 means not yet
        /// recorded, so the first UpdateModelAction call only stores it and does not attack.
        /// </summary>
        private int actionCount;
        /// <summary>
        /// Time.realtimeSinceStartup at which the model goes back to idle after an attack; 0 means
        /// no return is pending.
        /// </summary>
        private float recoverTime;
        /// <summary>
        /// Latest bullet object, set only through EffectCreateCallback; CheckBulletPercentDamage
        /// tests this object for collisions.
        /// </summary>
        private GameObject bulletEffect;

        /// <summary>
        /// Time.realtimeSinceStartup before which no damage check runs; only CheckDamage moves it
        /// forward, so a pass that hits nobody retries on the next frame.
        /// </summary>
        private float damgeCheckTime;
        private Rectangle myRect;

        /// <summary>
        /// Share of max HP taken per hit; config gives it in hundredths, so 15 becomes 0.15.
        /// </summary>
        private float percent;
        /// <summary>
        /// Hit box size in world units for bullet collisions, given in thousandths in config (500
        /// becomes 0.5).
        /// </summary>
        private float damageWidth;
        private float damgeHeight;
        private float stayTime;
        /// <summary>
        /// Length of one attack cycle in milliseconds, used as the divisor in UpdateModelAction.
        /// </summary>
        private int interval;

        private string bulletId;
        private float bulletSpeed;
        private float bulletLastTime;
        private float bulletDelayTime;
        private float bulletX;
        private float bulletY;
        private uint angle;
        /// <summary>
        /// Config value written straight into the bullet's x Euler angle.
        /// </summary>
        private int bulletAngle;


        /// <summary>
        /// Default only; InitData overwrites it for the HP-percent type with config milliseconds
        /// times 0.001.
        /// </summary>
        private float checkInterval = 0.5f;

        /// <summary>
        /// Inclusive tile bounds of the trap's rectangle, read from the TrapDisplay data.
        /// </summary>
        private uint minTx, maxTx, minTy, maxTy;
        /// <summary>
        /// Flat triples of (x, y, original tile value), saved so that ChangeTiles can restore each
        /// tile it overwrote.
        /// </summary>
        private List<int> changeTileValues;
        /// <summary>
        /// Whether the tiles are currently overwritten; ChangeTiles acts only when this differs
        /// from the wanted state.
        /// </summary>
        private bool canChangeTile;

        /// <summary>
        /// Set while the player was in collect range at the last check, so leaving range resets
        /// collectClick and closes the view only once.
        /// </summary>
        private bool isCollider;

        private float lastDistance = 0;


        public TrapAIController(ActionDisplay display) : base(display)
        {
            InitData();
        }

        /// <summary>
        /// Reads data.data as ints, scaling times and sizes from thousandths (1500 becomes 1.5) and
        /// the percent from hundredths. Index 0 is the percent and index 1 is the check interval
        /// for both subtypes; MODEL then reads indices 2-4 and MODEL_BULLET reads indices 2-10.
        /// Other types parse nothing except the tile bounds of the tile story type.
        /// </summary>
        private void InitData()
        {
            SysTrapVo data = display.TrapVo.SysTrapVo;
            type = (TrapVoIdType)data.type;
            subType = (TrapSubType)data.subType;

            if (type == TrapVoIdType.TYPE_HP_PERCENT)
            {
                int[] a = StringUtils.GetArrayStringToInt(data.data);
                percent = a[0] * 0.01f;
                checkInterval = a[1] * 0.001f;
                interval = data.interval;
                if (subType == TrapSubType.MODEL)
                {
                    damageWidth = a[2] * 0.001f;
                    damgeHeight = a[3] * 0.001f;
                    stayTime = a[4] * 0.001f;

                }
                else if (subType == TrapSubType.MODEL_BULLET)
                {
                    // Kept as a string because it builds the effect URL, and CreateBulletEffect
                    // parses it back to uint for the effect id.
                    bulletId = a[2].ToString();
                    bulletSpeed = a[3] * 0.001f;
                    bulletAngle = a[4];
                    damageWidth = a[5] * 0.001f;
                    damgeHeight = a[6] * 0.001f;
                    bulletLastTime = a[7] * 0.001f;
                    bulletDelayTime = a[8] * 0.001f;
                    bulletX = a[9] * 0.001f;
                    bulletY = a[10] * 0.001f;
                }
            }
            else if (type == TrapVoIdType.TYPE_TITLE_TRIGGER_STORY)
            {
                // Indices 1 to 4 of the display data hold the inclusive tile bounds; index 0 is
                // not read here.
                var data1 = ((TrapDisplay)display).data;
                minTx = data1[1];
                maxTx = data1[2];
                minTy = data1[3];
                maxTy = data1[4];
            }
        }

        /// <summary>
        /// Types not listed in the switch get no behaviour beyond the base update.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            switch (type)
            {
                case TrapVoIdType.TYPE_CANDY:      // 糖果
                case TrapVoIdType.TYPE_COLLECTION: // 采集
                case TrapVoIdType.TYPE_SKYDROPITEM:
                case TrapVoIdType.TYPE_RESOURCE_FIGHT:
                case TrapVoIdType.TYPE_CRYSTA:
                case TrapVoIdType.TYPE_MTASK: // 任务采集
                case TrapVoIdType.TYPE_GUILDWAR:
                case TrapVoIdType.TYPE_STARWAR:
                case TrapVoIdType.TYPE_CAMP:
                case TrapVoIdType.TYPE_MANUAL_OPERATION:
                case TrapVoIdType.TYPE_SUBSKILL_COLLECT:
                case TrapVoIdType.TYPE_WILDBOX_COLLECT:
                    CheckCollect();
                    break;
                case TrapVoIdType.TYPE_BUFF:
                    CheckBuff();
                    break;
                case TrapVoIdType.TYPE_HP_PERCENT:
                    CheckHpPercent();
                    break;
                case TrapVoIdType.TYPE_TRIGGER_STORY:
                    CheckTriggerStory();
                    break;
                case TrapVoIdType.TYPE_TITLE_TRIGGER_STORY:
                    FastTrigger();
                    break;
            }
        }




        /// <summary>
        /// Acts only on an edge, when visible-and-enabled differs from canChangeTile. On becoming
        /// active, it saves each tile's value and then writes 1; on becoming inactive, it writes
        /// every saved triple back and empties the list. For example, bounds x 3..4 and y 7..7 save
        /// two triples (six ints) and restore both.
        /// </summary>
        private void ChangeTiles()
        {
            var needChange = display.IsVisible && IsEnabled;
            if (canChangeTile != needChange)
            {
                canChangeTile = needChange;

                if (needChange)
                {
                    if (changeTileValues == null)
                    {
                        changeTileValues = new List<int>();
                    }
                    else
                    {
                        changeTileValues.Clear();
                    }
                    for (int x = (int)minTx; x <= maxTx; x++)
                    {
                        for (int y = (int)minTy; y <= maxTy; y++)
                        {
                            // Read before the overwrite; otherwise the saved value would be the 1
                            // written just after.
                            var value1 = MapParser.Instance.GetTileVal(x, y);

                            MapParser.Instance.ChangeTileVal(x, y, 1);

                            changeTileValues.Add(x);
                            changeTileValues.Add(y);
                            changeTileValues.Add(value1);
                        }
                    }

                }
                else if (changeTileValues != null && changeTileValues.Count > 0)
                {
                    for (int i = 0; i < changeTileValues.Count; i += 3)
                    {
                        // The value was stored as int in the list and goes back to the map as a
                        // byte.
                        MapParser.Instance.ChangeTileVal(changeTileValues[i], changeTileValues[i + 1], (byte)changeTileValues[i + 2]);
                    }
                    changeTileValues.Clear();
                }
            }
        }

        /// <summary>
        /// Only the setter is overridden; the base value is stored first so that ChangeTiles reads
        /// the new state through IsEnabled and restores tiles at once on disable.
        /// </summary>
        public override bool IsEnabled
        {
            set
            {
                base.IsEnabled = value;

                if (value == false)
                {
                    ChangeTiles();
                }
            }
        }

        /// <summary>
        /// Runs every frame without throttling. The tile update comes before the visibility check,
        /// so it still runs when the trap is hidden. The story named by the trap starts when the
        /// player's tile lies inside the inclusive rectangle and the player is not jumping; it is
        /// skipped while a story plays or once that story has been played.
        /// </summary>
        private void FastTrigger()
        {
            ChangeTiles();
            if (!display.IsVisible)
            {
                return;
            }
            if (MapMode.InStory)
            {
                return;
            }
            if (StoryActionMgr.Instance.HavePlayedScript(display.TrapVo.SysTrapVo.name))
            {
                return;
            }
            ushort px, py;
            AppMap.Instance.me.GetTilePos(out px, out py);
            if (px >= minTx && px <= maxTx && py >= minTy && py <= maxTy && !AppMap.Instance.me.IsJumping)
            {
                Singleton<Com.Game.Module.Story.StoryControl>.Instance.PlayStory(display.TrapVo.SysTrapVo.name);
            }
        }

        /// <summary>
        /// Throttled to one distance check every 0.2 s; once the player is in range, PlayStory is
        /// called on each check until HavePlayedScript reports the story as played.
        /// </summary>
        private void CheckTriggerStory()
        {
            if (!display.IsVisible)
            {
                return;
            }

            if (MapMode.InStory)
            {
                return;
            }



            if (StoryActionMgr.Instance.HavePlayedScript(display.TrapVo.SysTrapVo.name))
            {
                return;
            }

            if (Time.time - _lastCheckCollide > 0.2f)
            {
                _lastCheckCollide = Time.time;
                TrapVo vo = display.TrapVo;
                var dis = Vector3.Distance(display.Position, AppMap.Instance.me.Position);
                // Range is configured in thousandths of a world unit; with range 2000, the story
                // starts within 2 units.
                if (dis * 1000 <= vo.SysTrapVo.range)
                {
                    Singleton<Com.Game.Module.Story.StoryControl>.Instance.PlayStory(vo.SysTrapVo.name);
                }
            }
        }

        /// <summary>
        /// Runs at most every 0.3 s. A collection or candy trap that the task model does not report
        /// as collectable, or a dead player, returns before the timestamp is updated, so the check
        /// repeats on the next frame. Unlike the buff and story checks, the range here is a fixed 1
        /// world unit.
        /// </summary>
        private void CheckCollect()
        {
            if (Time.time - _lastCheckCollide > 0.3f)
            {
                TrapVo vo = display.TrapVo;
                //已经吃过的糖果不再显示
                if ((type == TrapVoIdType.TYPE_COLLECTION || type == TrapVoIdType.TYPE_CANDY) && !Singleton<global::com.game.module.Task.TaskModel>.Instance.IsCollection(vo.SysTrapVo.id))
                {
                    return;
                }
                if (AppMap.Instance.me.IsDie)
                {
                    return;
                }
                _lastCheckCollide = Time.time;

                // Any change in distance since the last check, even a small one while the player
                // moves, calls CollectOut if the collect view currently shows this trap.
                float distance = Vector3.Distance(display.Position, AppMap.Instance.me.Position);

                //与上帧对比，发现有变化的家伙关闭界面
                if (lastDistance != distance)
                {
                    lastDistance = distance;
                    if (Singleton<CollectView>.Instance.collectId == vo.Id)
                    {
                        Singleton<CollectMode>.Instance.CollectOut((uint)vo.Id);
                    }
                }

                // isCollider records that the player entered range, so that the out-of-range
                // branch knows to reset state once.
                if (distance <= 1.0f)
                {
                    isCollider = true;

                    // For active traps, the trap view is offered first and the method returns, and
                    // CollectIn runs only once collectClick is true. Type 17 always opens the
                    // view. Type 16 opens it only when the sub-skill list is not empty. Other
                    // types open it only when the trap's tag differs from the player's name.
                    if (display.TrapVo.SysTrapVo.active == 1)
                    {

                        if (Singleton<CollectMode>.Instance.collectClick == false)
                        {
                            if (!Singleton<CollectTrapView>.Instance.IsOpened)
                            {
                                if (display.TrapVo.SysTrapVo.type == 17)
                                {
                                    Singleton<CollectTrapView>.Instance.InitOpenView(display);

                                }

                                else if (display.TrapVo.SysTrapVo.type == 16)
                                {
                                    if (Singleton<SubJobSkillModel>.Instance.subList.Count != 0)
                                    {
                                        Singleton<CollectTrapView>.Instance.InitOpenView(display);
                                    }
                                }
                                else if (display.TrapVo.tag != MeVo.instance.Name)
                                {
                                    Singleton<CollectTrapView>.Instance.InitOpenView(display);
                                }
                            }
                            return;
                        }
                        Singleton<CollectMode>.Instance.CollectIn(vo, CollectType.Trap);
                    }
                    else
                    {
                        // Traps that are not active start collecting as soon as the player is in
                        // range.
                        Singleton<CollectMode>.Instance.CollectIn(vo, CollectType.Trap);

                    }


                }
                else
                {
                    // CollectOut is sent on every check out of range, while the collectClick reset
                    // and the view close happen only on the first check after leaving.
                    Singleton<CollectMode>.Instance.CollectOut((uint)vo.Id);
                    if (isCollider)
                    {
                        isCollider = false;
                        Singleton<CollectMode>.Instance.collectClick = false;
                        if (Singleton<CollectTrapView>.Instance.IsOpened)
                        {
                            Singleton<CollectTrapView>.Instance.CloseView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The timestamp is updated before the death check, unlike in CheckCollect, so a dead
        /// player waits the full 0.5 s between checks.
        /// </summary>
        private void CheckBuff()
        {
            if (Time.time - _lastCheckCollide > 0.5f)
            {
                TrapVo vo = display.TrapVo;

                _lastCheckCollide = Time.time;

                if (AppMap.Instance.me.IsDie)
                {
                    return;
                }

                float distance = Vector3.Distance(display.Position, AppMap.Instance.me.Position);

                // Range is in thousandths as in CheckTriggerStory; PickElemBuff and the name
                // message repeat on every check while the player stays in range.
                if (distance * 1000 <= vo.SysTrapVo.range)
                {
                    Singleton<global::com.game.module.map.MapControl>.Instance.PickElemBuff(vo.Id);
                    global::com.game.Public.Message.MessageManager.Show(vo.SysTrapVo.name);
                }
            }
        }

        /// <summary>
        /// Model subtypes first advance the attack cycle, and all subtypes then check damage only
        /// after damgeCheckTime. MODEL passes allowCheck false, so its attack returns to idle after
        /// stayTime. MODEL_BULLET uses the default true, so recoverTime stays 0 for it.
        /// </summary>
        private void CheckHpPercent()
        {
            long now = ServerTime.GetMilliSecond();
            TrapVo vo = display.TrapVo;
            switch (subType)
            {
                case TrapSubType.MODEL:
                    UpdateModelAction(vo, false);
                    if (Time.realtimeSinceStartup > damgeCheckTime)
                    {
                        CheckModelPercentDamage(vo);
                    }
                    break;
                case TrapSubType.MODEL_BULLET:
                    UpdateBulletModelAction(vo);
                    if (Time.realtimeSinceStartup > damgeCheckTime)
                    {
                        CheckBulletPercentDamage(vo);
                    }
                    break;
                case TrapSubType.EFFECT:
                    if (Time.realtimeSinceStartup > damgeCheckTime)
                    {
                        CheckEffectDamage(vo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true only on the frame the cycle index changes, which is when attack1 is played.
        /// The frame that returns to idle always returns false, so a cycle change in that same
        /// frame is picked up on the next call.
        /// </summary>
        private bool UpdateModelAction(TrapVo vo, bool allowCheck = true)
        {
            if (recoverTime > 0 && Time.realtimeSinceStartup >= recoverTime)
            {
                display.PlayAction("idel", true, allowCheck, true);
                recoverTime = 0;
                return false;
            }
            long now = ServerTime.GetMilliSecond();
            // With interval 3000, server time 10 000 gives 3 and 12 000 gives 4, so the attack
            // fires at the change from 3 to 4.
            int count = (int)(now / interval);
            if (actionCount == 0)
            {
                actionCount = count;
            }
            else if (count != actionCount)
            {
                actionCount = count;
                display.PlayAction("attack1", true, allowCheck, true);
                if (!allowCheck)
                {
                    recoverTime = Time.realtimeSinceStartup + stayTime;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A mirrored display uses negated Euler angles; the x angle is then replaced with
        /// bulletAngle, and the spawn point is shifted by bulletX and bulletY from the display
        /// position.
        /// </summary>
        private void CreateBulletEffect(TrapVo vo)
        {
            SysTrapVo data = vo.SysTrapVo;
            Vector3 eulerAngles = display.IsMirror ? -display.transform.eulerAngles : display.transform.eulerAngles;
            eulerAngles.x = bulletAngle;
            Vector3 pos = display.Position;
            pos.x += bulletX;
            pos.y += bulletY;

            Effect effect = new Effect()
            {
                Offset = new Vector3(0, 0, 0),
                URL = UrlUtils.GetSkillEffectUrl(bulletId),
                Id = uint.Parse(bulletId),
                EulerAngles = eulerAngles,
                BasePosition = pos,
                Speed = bulletSpeed,
                IsBullet = true,
                LastTime = bulletLastTime,
                DelayTime = bulletDelayTime,
                NeedCache = true,
                CreatedCallback = EffectCreateCallback
            };
            EffectMgr.Instance.CreateSkillEffect(effect, true, true);
        }

        /// <summary>
        /// A newer bullet replaces the reference, so only the latest bullet is tested for hits.
        /// </summary>
        private void EffectCreateCallback(GameObject obj)
        {
            bulletEffect = obj;
        }

        private bool UpdateBulletModelAction(TrapVo vo)
        {
            bool result1 = UpdateModelAction(vo);
            if (result1)
            {
                CreateBulletEffect(vo);
            }
            return result1;
        }

        /// <summary>
        /// Damage applies only while the display plays attack1, and uses the display's own 2D box
        /// rather than damageWidth and damgeHeight.
        /// </summary>
        private void CheckModelPercentDamage(TrapVo vo)
        {
            if (display.CurAction == "attack1")
            {
                Rectangle rect = display.GetDisplay2DBox();
                List<ActionDisplay> enemys = GetEnemy();
                foreach (ActionDisplay enemy in enemys)
                {
                    if (rect.IsIntersect(enemy.GetDisplay2DBox()))
                    {
                        CheckDamage(vo, enemy);
                    }
                }
            }
        }

        /// <summary>
        /// Unity's bool test on the GameObject is false once the bullet is destroyed; hits count
        /// only while its EffectControler is enabled.
        /// </summary>
        private void CheckBulletPercentDamage(TrapVo vo)
        {
            if (bulletEffect)
            {
                EffectControler ec = bulletEffect.GetComponent<EffectControler>();
                if (ec.enabled)
                {
                    // The rectangle is damageWidth by damgeHeight, anchored at the bullet's
                    // left-bottom corner.
                    Rectangle rect = bulletEffect.transform.GetCollisionRect(damageWidth, damgeHeight, OriginalPositionType.Left_Bottom);
                    List<ActionDisplay> enemys = GetEnemy();
                    foreach (ActionDisplay enemy in enemys)
                    {
                        if (rect.IsIntersect(enemy.GetDisplay2DBox()))
                        {
                            CheckDamage(vo, enemy);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The EFFECT subtype has no action gating: it tests the trap's default collision rect
        /// whenever damgeCheckTime has passed.
        /// </summary>
        private void CheckEffectDamage(TrapVo vo)
        {
            Rectangle rect = display.transform.GetCollisionRect();
            List<ActionDisplay> enemys = GetEnemy();
            foreach (ActionDisplay enemy in enemys)
            {
                if (rect.IsIntersect(enemy.GetDisplay2DBox()))
                {
                    CheckDamage(vo, enemy);
                }
            }
        }

        /// <summary>
        /// Dead targets are skipped. When the map needs sync, only a damage packet is sent;
        /// otherwise HP is subtracted locally, clamped at zero with Death called, and shown on the
        /// HUD.
        /// </summary>
        private void CheckDamage(TrapVo vo, ActionDisplay enemy)
        {
            long lastHp = (long)enemy.CurHp;
            if (lastHp <= 0)
            {
                return;
            }
            // The product is truncated; MaxHp 5000 with percent 0.15 gives 750.
            long damage = (long)(enemy.MaxHp * percent);
            if (MapParser.Instance.NeedSyn)
            {
                PHurt h = DamageCheck.Instance.GetSkillPDamage(enemy.BaseRoleVo, display, (ulong)damage, 0, 0);
                List<PHurt> l = new List<PHurt>() { h };
                Singleton<Com.Game.Module.Role.SkillMode>.Instance.SendHeroSkillDamageList(l);
            }
            else
            {
                //同步时，客户端单方面扣血不生效，日志显示错乱
                long lastDamage = lastHp - damage;
                if (lastDamage <= 0)
                {
                    lastDamage = 0;
                    enemy.CurHp = 0;
                    enemy.Death();
                }
                else
                {
                    enemy.CurHp = (ulong)lastDamage;
                }

                enemy.AddHudView(false, false, false, damage, lastDamage, global::com.game.consts.ColorConst.Blood, global::com.game.Public.Hud.HeadInfoItemType.HP);
            }
            // The delay is per trap, not per target, so every target hit in the same pass takes
            // damage before the delay applies.
            damgeCheckTime = Time.realtimeSinceStartup + checkInterval;
        }



        /// <summary>
        /// Builds a new list on each call from all players and pets that pass IsCheckObject.
        /// </summary>
        private List<ActionDisplay> GetEnemy()
        {
            List<ActionDisplay> displayList = new List<ActionDisplay>();
            foreach (RoleDisplay display in AppMap.Instance.playerList)
            {
                if (display.IsCheckObject())
                {
                    displayList.Add(display);
                }
            }

            foreach (PetDisplay petDisplay in AppMap.Instance.petList)
            {
                if (petDisplay.IsCheckObject())
                {
                    displayList.Add(petDisplay);
                }
            }

            return displayList;
        }
    }
}
