/*
 * Drives a pet each frame: it keeps the pet near its master, picks a combat target by priority and
 * moves the pet into range when a skill cannot be used. Update passes a chain of gates: visible
 * body, AI allowed, no pause or story, alive. Idle regeneration runs between the AI check and the
 * pause checks. FollowMaster runs on a 0.4 s throttle, and combat is skipped while a ground follow
 * path runs. Targets come from three references on the PetDisplay, which this class clears when a
 * target dies, cannot be found or reached, or the pet returns or dies. On synced maps
 * InitControler decides whether this client drives the pet.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.controller;
using com.game.module.fight.arpg;
using com.game.module.map;
using PCustomDataType;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.utils;
using UnityEngine;
using XLua;
using com.game.consts;
using com.u3d.bases.display;
using com.game;
using com.game.autoroad;
using com.game.Public.Hud;
using Com.Game.Module.Buff;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.u3d.bases.display.controler;

[Hotfix(HotfixFlag.Stateless)]
public class PetAiController : BaseAIController
{
    private int _masterPetIndex;
    /// <summary>
    /// Target the pet is attacking or walking to; null while it only follows.
    /// </summary>
    public ActionDisplay _currentTarget;
    float _chooseZ;
    float _waitTime;
    /// <summary>
    /// True for pets whose movement this client reports on synced maps; set once in InitControler.
    /// </summary>
    public bool needSendPosition;
    /// <summary>
    /// True for pets on synced maps that this client does not drive; Update stops right after the
    /// base update.
    /// </summary>
    bool notAi;
    /// <summary>
    /// Real time before which FollowMaster is not retried; pushed 0.4 s ahead after each follow
    /// decision.
    /// </summary>
    float followTime;
    private int _currentMapType;
    private int _chooseIndex = -1;
    /// <summary>
    /// Following starts at 2.5 units; the squared forms let distances be compared without a square
    /// root.
    /// </summary>
    public const float MAX_DISTANCE = 2.5f;
    public const float SQR_MAX_DISTANCE = MAX_DISTANCE * MAX_DISTANCE;
    /// <summary>
    /// At 8 units or more the pet is returned to its master instead of walking.
    /// </summary>
    public const float FLY_MAX_DISTANCE = 8f;
    public const float SQR_FLY_MAX_DISTANCE = FLY_MAX_DISTANCE * FLY_MAX_DISTANCE;
    const float FOLLOW_INTERVAL = 0.4f;
    public const float SMOOTH_ANGLE_TIME = 5f;
    private int DISTANCE_SCALE = 2;
    /// <summary>
    /// True while a ground follow path runs; Update skips combat until OnFollowEnd clears it.
    /// </summary>
    bool isFollowing;
    PetDisplay pet;
    /// <summary>
    /// Target of the last GoToDest call, used to avoid re-pathing while already attacking it.
    /// </summary>
    ActionDisplay lastTarget;
    Vector3 _lastMasterPosition;
    private float _lastSmoothAngleTime = 0;
    private List<PPath> _lastPPath = new List<PPath>();
    public List<PPath> paths = new List<PPath>();

    public PetAiController(ActionDisplay display)
        : base(display)
    {

    }

    public override void InitControler()
    {
        base.InitControler();
        var masterRoleVo = display.petVo.MasterVo;
        pet = display as PetDisplay;
        needSendPosition = notAi = false;
        // Operator precedence groups the machine and master-id checks together: this client drives
        // the pet when it has no master, its master is this player, or its master is a machine
        // owned by this player.
        if (MapParser.Instance.NeedSyn)
        {
            //pve中 非机器人的宠物不受ai控制

            if (masterRoleVo == null || (masterRoleVo.isMachine && masterRoleVo.MasterId == MeVo.instance.Id || masterRoleVo == MeVo.instance))//玩家自己的宠物每帧发包出去
            {
                needSendPosition = true;
            }
            else//其它机器人的宠物收到包设置位置
            {
                notAi = true;
            }
        }
    }

    #region 宠物跟随

    /// <summary>
    /// 宠物跟随(以主人为核心显示)
    /// </summary>
    /// <param name="master">不会为null</param>
    public void FollowMaster(RoleDisplay master)
    {
        // The master transform check is Unity's destroyed-object test.
        if (display.MoveSpeed == 0 || display.petVo.IsNoMove() || !master.transform)
        {
            return;
        }

        float millis;
        //主角和宠物都未处于跳跃状态 则需用两格的瓦片距离来判断近远。
        if (display.petVo.SysPet.fly == 0 && master.CanWalk && display.CanWalk && !master.IsStairs)
        {
            // Grounded comparisons use the master's last tile converted to pixels; flying pets,
            // jumps and stairs use the live transform positions.
            Vector3 masterpos = Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls(new Vector3(master.LastTx, master.LastTy, 0));
            millis = Vector3.SqrMagnitude(masterpos - display.Position);
        }
        else
        {
            millis = Vector3.SqrMagnitude(master.transform.position - transform.position);
        }


        // A squared distance of 6.25 or more starts a follow; 64 or more, or standing on stairs,
        // returns the pet to the master instead.
        if (millis >= SQR_MAX_DISTANCE)
        {
            if (millis >= SQR_FLY_MAX_DISTANCE || display.IsStairs)
            {
                //性能优化会卡   防止相差太远时无法及时反应
                if (pet.ReturnToMaster())
                {

                    // Only when the return succeeds is a path sent to the server and every target
                    // reference dropped, so combat restarts from nothing.
                    List<PPath> paths = AutoRoad.intance.FindPath(display.Position, master.Position, 6);
                    Singleton<MapMode>.Instance.SendDisplayMovePath(paths, (uint)display.Type, display.ID);
                    followTime = Time.realtimeSinceStartup + FOLLOW_INTERVAL;
                    isFollowing = false;
                    _currentTarget = null;
                    pet.AttackMasterDisplay = null;
                    pet.AttackPetDisplay = null;
                    pet.MasterAttackDisplay = null;
                }
            }
            else if (display.petVo.SysPet.fly == 0 && _currentTarget == null)
            {
                // Ground pets with no target walk a found path, and isFollowing holds combat off
                // until the path ends.
                List<PPath> peathPath = AutoRoad.intance.FindPath(display.Position, master.Position, 6);
                isFollowing = true;
                // With no path found the pet is returned to the master and its targets are
                // cleared, as in the far case.
                if (peathPath == null)
                {
                    pet.ReturnToMaster();
                    Singleton<MapMode>.Instance.SendDisplayMovePath(peathPath, (uint)display.Type, display.ID);
                    followTime = Time.realtimeSinceStartup + FOLLOW_INTERVAL;
                    isFollowing = false;
                    _currentTarget = null;
                    pet.AttackMasterDisplay = null;
                    pet.AttackPetDisplay = null;
                    pet.MasterAttackDisplay = null;
                }
                display.MoveByPath(peathPath, OnFollowEnd);
                followTime = Time.realtimeSinceStartup + FOLLOW_INTERVAL;
            }
            else if (_currentTarget == null)
            {
                // Flying pets with no target fly straight to a point 1.2 units from the master on
                // the pet's side. With the master at (0,0) and the pet at (5,0), the path points
                // are (500,0) and (120,0) after the ×100 scaling.
                List<PPath> path = new List<PPath>();
                //距离玩家位置距离一格
                Vector3 dest = master.Position + (display.Position - master.Position).normalized * 1.2f;
                GameUtils.AddPath(path, (ushort)(display.Position.x * 100), (ushort)(display.Position.y * 100));
                GameUtils.AddPath(path, (ushort)(dest.x * 100), (ushort)(dest.y * 100));
                display.MoveByPath(path, OnFollowEnd);
                followTime = Time.realtimeSinceStartup + FOLLOW_INTERVAL;
            }
        }
    }

    /// <summary>
    /// Runs when a follow path ends and follows again at once, so a master who moved in the
    /// meantime is chased without waiting for the throttle.
    /// </summary>
    private void OnFollowEnd(BaseDisplay display)
    {
        isFollowing = false;
        if (pet.MasterDisplay != null)
        {
            FollowMaster(pet.MasterDisplay);
        }
    }
    #endregion
    public override void Update(float deltaTime)
    {
        //不在屏幕里，不做任何AI
        if (!display.body)
        {
            return;
        }

        base.Update(deltaTime);

        if (notAi)
        {
            return;
        }

        // Regeneration runs before the pause, story and death gates, so it continues while the AI
        // is paused.
        CheckRecoverHpMp();

        //休闲模式下暂停游戏AI
        if (MapMode.AIPause)
        {
            return;
        }
        //剧情模式下暂停游戏AI
        if (MapMode.InStory)
        {
            return;
        }
        //死了什么都不做

        if (display.ActState == ArpgConstant.ACT_DEATH)
        {
            return;
        }

        //如果有主人，主人离宠物超过一定距离，马上回到主人身边
        if (pet.MasterDisplay != null)
        {
            if (Time.realtimeSinceStartup > followTime)
            {
                FollowMaster(pet.MasterDisplay);
            }
            if (isFollowing)
            {
                return;
            }

        }



        // Targeting runs only from rest or attack, so hit reactions and other actions in progress
        // are not interrupted.
        if (display.ActState != ArpgConstant.ACT_REST && display.ActState != ArpgConstant.ACT_ATTACK)
        {
            return;
        }

        // Attacker references whose display is marked NoBeFind are dropped before a target is
        // chosen.
        if (pet.AttackMasterDisplay != null && pet.AttackMasterDisplay.NoBeFind)
        {
            pet.AttackMasterDisplay = null;
        }
        if (pet.AttackPetDisplay != null && pet.AttackPetDisplay.NoBeFind)
        {
            pet.AttackPetDisplay = null;
        }

        // Priority is the master's chosen target, then whoever attacks the master, then whoever
        // attacks the pet, and each needs HP above 0. If no skill can be used on the target, the
        // pet moves toward it further below.
        if (pet.MasterAttackDisplay != null && ((pet.MasterAttackDisplay.GetVo() as BaseRoleVo).CurHp > 0))//优先攻击玩家指定目标
        {
            _currentTarget = pet.MasterAttackDisplay;

                // On the dark-boss map the player's own pet drops a target from its own group and
                // does nothing more this frame.
                if (MapParser.Instance.IsDarkBoss)
            {
                //玩家宠物
                if (pet.MasterDisplay == AppMap.Instance.me)
                {
                    if (!Singleton<DarkBossModel>.Instance.IsNotMyGroup(_currentTarget))
                    {
                        pet.MasterAttackDisplay = null;
                        return;
                    }
                }
            }

            if (pet.DoUseSkillToTarget(_currentTarget))
            {
                return;
            }
        }
        else if (pet.AttackMasterDisplay != null && ((pet.AttackMasterDisplay.GetVo() as BaseRoleVo).CurHp > 0))
        {

            _currentTarget = pet.AttackMasterDisplay;

            if (MapParser.Instance.IsDarkBoss)
            {
                //玩家宠物
                if (pet.MasterDisplay == AppMap.Instance.me)
                {
                    if (!Singleton<DarkBossModel>.Instance.IsNotMyGroup(_currentTarget))
                    {
                        pet.AttackMasterDisplay = null;
                        return;
                    }
                }
            }
            if (pet.DoUseSkillToTarget(_currentTarget))
            {
                return;
            }
        }
        else if (pet.AttackPetDisplay != null && ((pet.AttackPetDisplay.GetVo() as BaseRoleVo).CurHp > 0))
        {
            _currentTarget = pet.AttackPetDisplay;

            if (MapParser.Instance.IsDarkBoss)
            {
                //玩家宠物
                if (pet.MasterDisplay == AppMap.Instance.me)
                {
                    if (!Singleton<DarkBossModel>.Instance.IsNotMyGroup(_currentTarget))
                    {
                        pet.AttackPetDisplay = null;
                        return;
                    }
                }
            }
            if (pet.DoUseSkillToTarget(_currentTarget))
            {
                return;
            }
        }
        else
        {
            // With no living candidate every reference is cleared, so stale targets are not
            // revisited.
            _currentTarget = null;
            pet.AttackMasterDisplay = null;
            pet.AttackPetDisplay = null;
            pet.MasterAttackDisplay = null;
        }

        if (pet.MoveSpeed == 0 || pet.petVo.IsNoMove())
        {
            return;
        }

        if (_currentTarget != null)
        {

            // A target that cannot be reached is forgotten together with all attacker references.
            if (GoToDest(_currentTarget))
            {
                return;
            }
            else
            {
                _currentTarget = null;
                pet.AttackMasterDisplay = null;
                pet.AttackPetDisplay = null;
                pet.MasterAttackDisplay = null;
                return;
            }
        }

    }

    public bool GoToDest(ActionDisplay target)
    {
        // Repeated calls for the same target while attacking return true without re-pathing.
        if (lastTarget == target && display.ActState == ArpgConstant.ACT_ATTACK)
        {
            return true;
        }
        lastTarget = target;
        //飞行宠
        if (display.petVo.SysPet.fly == 1)
        {
            // Flying pets take a straight two-point path to the target and always report success.
            List<PPath> peathPath = new List<PPath>();
            GameUtils.AddPath(peathPath, (ushort)(display.Position.x * 100), (ushort)(display.Position.y * 100));
            GameUtils.AddPath(peathPath, (ushort)(target.Position.x * 100), (ushort)(target.Position.y * 100));
            display.MoveByPath(peathPath, OnFollowEnd);
            return true;
        }
        // float.MaxValue from GetMyMinDistance means no range is known, so only the zero-distance
        // approach is tried.
        float distance = pet.GetMyMinDistance();
        //上下围绕/普攻距离
        if (distance != float.MaxValue && GoLine(target, distance))
        {
            return true;
        }

        //上下围绕
        if (GoLine(target, 0))
        {
            return true;
        }

        //缺省不动，等着
        return false;
    }



    public void DoDeath()
    {
        _currentTarget = null;

        pet.AttackMasterDisplay = null;
        pet.AttackPetDisplay = null;
        pet.MasterAttackDisplay = null;
    }

    #region 战斗结束判定
    private void CheckRecoverHpMp()
    {
        // Seconds since the pet's attack time. At 3 or more the timer is reset, so healing is
        // tried at most once per 3 idle seconds.
        float kongXian = Time.realtimeSinceStartup - pet.AttackTime;
        if (kongXian >= 3)
        {
            ulong addHp = 0;
            pet.UpdateAttackTime();
            if (pet.CurHp < pet.MaxHp && pet.CurHp != 0)
            {
                // recover is in ten-thousandths of max HP: 500 with 20000 max HP heals 1000. Pets
                // at full HP or at 0 HP get nothing.
                addHp = (ulong)(pet.BaseRoleVo.GetAttrValueById(Assets.Scripts.com.game.consts.PropertyConst.recover) / 10000f * pet.MaxHp);
                if (addHp > 0)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp((byte)MagicType.ENUM_MAGIC_RECOVER, (uint)pet.ID, 1, addHp);
                    HeadInfoItemManager.Instance.ShowHeadInfoByTarget(pet, HeadInfoItemType.HP, addHp.ToString());
                }
            }
        }
    }
    #endregion
    private bool GoLine(ActionDisplay target, float distance)
    {
        // Only a target within 0.5 units vertically counts as being on the same row.
        if (!VectorUtils.IsInLine(target.Position.y, display.Position.y, 0.5f))
        {
            return false;
        }
        float m = (target.Position - display.Position).sqrMagnitude;
        // Already in range, so success is reported without moving.
        if (m <= distance * distance)
        {
            return true;
        }
        RoleDisplay masterDis = pet.MasterDisplay;
        if (masterDis != null)
        {
            // The range is snapped down to a multiple of 0.2: 1.37 gives dd 6 and d 1.2, and dd is
            // passed on to the path search.
            int dd = Mathf.FloorToInt(distance * 5);
            float d = dd * 0.2f;
            Vector3 vec = target.Position - masterDis.Position;
            // The pet moves only when the target is within d + 8 units of the master. The stand
            // point is d beyond the target on the side away from the master and must be walkable.
            if (vec.sqrMagnitude <= (d + 8f) * (d + 8f))
            {
                Vector3 path = target.Position + vec.normalized * d;
                if (MapParser.Instance.isCanMove(path.x, path.y))
                {
                    List<PPath> paths = AutoRoad.intance.FindPath(display.Position, path, dd);
                    display.MoveByPath(paths);
                    return true;
                }
            }
        }
        return false;
    }

    public ActionDisplay FindNearestEnemyInMapRange()
    {
        ActionDisplay nearestML = null;
        // Squared distances are compared, so enemies 1000 units or more away are never picked.
        float dis = 1000000f;

        IList<ActionDisplay> enemies = display.GetEnemyDisplay(null, true);
        int num = 0;
        foreach (ActionDisplay monster in enemies)
        {
            if (monster == null)
            {
                continue;
            }
            if ((monster.GetVo() as BaseRoleVo).CurHp == 0 || monster.Type == 100)//玩家游乐场
            {
                continue;
            }
            num++;
            float l = (monster.Position - display.Position).sqrMagnitude;
            if (l < dis)
            {
                nearestML = monster;
                dis = l;
            }
        }
        return nearestML;
    }
}
