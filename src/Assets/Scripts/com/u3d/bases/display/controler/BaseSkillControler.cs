using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.u3d.bases.controller;
using com.game;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    /// <summary>
    /// A fighter's skills and their cooldowns. Skills are kept by group (skill_group): a group's
    /// own cooldown is its skill's cd, and skills sharing a cd_public_team also wait cd_public
    /// after any of them is used (both in milliseconds in the table). UseSkill answers with a
    /// code: 0 used, 1 no such skill, 2 cooling down, 3 the display cannot act now, 5 skills are
    /// forbidden, 6 the skill is not learned.
    /// </summary>
    public class BaseSkillControler : BaseControler
    {
        public const int USE_OK = 0;
        public const int USE_NO_SKILL = 1;
        public const int USE_IN_CD = 2;
        public const int USE_BUSY = 3;
        public const int USE_FORBIDDEN = 5;
        public const int USE_NOT_LEARNED = 6;

        /// <summary>
        /// The learned skill ids, normal attacks first.
        /// </summary>
        public List<uint> learnedSkills = new List<uint>();
        /// <summary>
        /// The normal attacks (is_normal_attack) in combo order.
        /// </summary>
        public List<SysSkillBaseVo> normalAttack = new List<SysSkillBaseVo>();
        /// <summary>
        /// group -> the learned skill of that group.
        /// </summary>
        protected Dictionary<uint, SysSkillBaseVo> skillGroupDic = new Dictionary<uint, SysSkillBaseVo>();
        /// <summary>
        /// skill id -> its group.
        /// </summary>
        protected Dictionary<uint, uint> skillMapGroup = new Dictionary<uint, uint>();
        /// <summary>
        /// group -> realtime of its last use (0 = never).
        /// </summary>
        protected Dictionary<uint, float> useTime = new Dictionary<uint, float>();
        /// <summary>
        /// cd_public_team -> realtime of the last use of the team.
        /// </summary>
        protected Dictionary<uint, float> publicUseTime = new Dictionary<uint, float>();

        /// <summary>
        /// A group asked for while it could not be used yet; the role controller retries it.
        /// </summary>
        public uint CacheSkillGroup;
        /// <summary>
        /// Where a synced skill (from the server) aims.
        /// </summary>
        public Vector3 syncTargetPoint;

        /// <summary>
        /// The skill being used and its damage state.
        /// </summary>
        protected Damage currentDamage;
        public bool SkillCanMove { get; protected set; }

        public BaseSkillControler(ActionDisplay display) : base(display)
        {
        }

        /// <summary>
        /// A skill that only gives buffs: it has buffs and does no damage of its own.
        /// </summary>
        public static bool IsBuffSkill(SysSkillBaseVo vo)
        {
            return vo != null && vo.buff_id != null && vo.buff_id.Length > 0 && vo.harm_ratio == 0 && vo.data_fixed == 0;
        }

        /// <summary>
        /// Learns the skills of list (ids), every cooldown ready.
        /// </summary>
        protected void InitCd(List<uint> list)
        {
            learnedSkills.Clear();
            normalAttack.Clear();
            skillGroupDic.Clear();
            skillMapGroup.Clear();
            useTime.Clear();
            publicUseTime.Clear();
            if (list == null)
            {
                return;
            }
            foreach (uint id in list)
            {
                SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                if (vo == null || learnedSkills.Contains(id))
                {
                    continue;
                }
                learnedSkills.Add(id);
                if (vo.is_normal_attack)
                {
                    normalAttack.Add(vo);
                }
                skillGroupDic[vo.skill_group] = vo;
                skillMapGroup[id] = vo.skill_group;
                useTime[vo.skill_group] = 0f;
            }
        }

        public void ResetSkill(List<uint> list)
        {
            InitCd(list);
        }

        /// <summary>
        /// The own cooldown of group in seconds.
        /// </summary>
        protected float GetCDByGroup(uint group)
        {
            SysSkillBaseVo vo;
            return skillGroupDic.TryGetValue(group, out vo) ? vo.cd / 1000f : 0f;
        }

        /// <summary>
        /// The public cooldown of group's team in seconds.
        /// </summary>
        protected float PublicCd(uint group)
        {
            SysSkillBaseVo vo;
            return skillGroupDic.TryGetValue(group, out vo) && vo.cd_public_team != 0 ? vo.cd_public / 1000f : 0f;
        }

        /// <summary>
        /// When group's public-cooldown team was last used (0 = never).
        /// </summary>
        protected float PublicUseTime(uint group)
        {
            SysSkillBaseVo vo;
            float t;
            if (skillGroupDic.TryGetValue(group, out vo) && vo.cd_public_team != 0 &&
                publicUseTime.TryGetValue(vo.cd_public_team, out t))
            {
                return t;
            }
            return 0f;
        }

        /// <summary>
        /// Whether group is past both its own and its public cooldown.
        /// </summary>
        public bool IsCdReady(uint group)
        {
            float now = Time.realtimeSinceStartup;
            float used;
            if (useTime.TryGetValue(group, out used) && used != 0f && now - used < GetCDByGroup(group))
            {
                return false;
            }
            float pub = PublicUseTime(group);
            return pub == 0f || now - pub >= PublicCd(group);
        }

        public bool IsSkillCDReady(uint skillId)
        {
            uint group;
            return skillMapGroup.TryGetValue(skillId, out group) && IsCdReady(group);
        }

        protected void StartCd(SysSkillBaseVo vo)
        {
            float now = Time.realtimeSinceStartup;
            useTime[vo.skill_group] = now;
            if (vo.cd_public_team != 0)
            {
                publicUseTime[vo.cd_public_team] = now;
            }
        }

        public void ClearSkillCD()
        {
            List<uint> groups = new List<uint>(useTime.Keys);
            foreach (uint g in groups)
            {
                useTime[g] = 0f;
            }
            publicUseTime.Clear();
        }

        /// <summary>
        /// The learned skill (not a normal attack) whose cooldown ends first, or 0.
        /// </summary>
        public uint GetMinCDSkillID()
        {
            int index = GetMinCDSkillIndex();
            return index >= 0 ? learnedSkills[index] : 0;
        }

        public int GetMinCDSkillIndex()
        {
            float now = Time.realtimeSinceStartup;
            float best = float.MaxValue;
            int index = -1;
            for (int i = normalAttack.Count; i < learnedSkills.Count; i++)
            {
                uint group = skillMapGroup[learnedSkills[i]];
                float left = GetCDByGroup(group) - (now - useTime[group]);
                if (useTime[group] == 0f) left = 0f;
                if (left < best)
                {
                    best = left;
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Uses the skill of group (id picks a skill of the group when not 0).
        /// </summary>
        public virtual int UseSkill(uint group, int id = 0)
        {
            SysSkillBaseVo vo;
            if (id != 0)
            {
                vo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)id);
                if (vo == null) return USE_NO_SKILL;
                if (!learnedSkills.Contains((uint)id)) return USE_NOT_LEARNED;
            }
            else if (!skillGroupDic.TryGetValue(group, out vo))
            {
                return USE_NOT_LEARNED;
            }
            if (display == null || display.IsDie)
            {
                return USE_BUSY;
            }
            if (display.IsNoSkill(display.ActState, vo.skill_group))
            {
                return USE_FORBIDDEN;
            }
            if (!IsCdReady(vo.skill_group))
            {
                CacheSkillGroup = vo.skill_group;
                return USE_IN_CD;
            }
            // A skill (not a normal attack, whose combo goes on during its action) that may not
            // be interrupted holds the next one back until it ends.
            if (currentDamage != null && !currentDamage.skillVo.is_normal_attack && !CanBeBreak())
            {
                CacheSkillGroup = vo.skill_group;
                return USE_BUSY;
            }
            DoUseSkill(vo, true);
            return USE_OK;
        }

        public int UseSkillById(uint skillId, bool unconventSkill = false)
        {
            uint group;
            if (!skillMapGroup.TryGetValue(skillId, out group))
            {
                if (!unconventSkill) return USE_NOT_LEARNED;
                SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
                if (vo == null) return USE_NO_SKILL;
                DoUseSkill(vo, true);
                return USE_OK;
            }
            return UseSkill(group, (int)skillId);
        }

        public int UseSkillByIndex(int index)
        {
            if (index < 0 || index >= learnedSkills.Count) return USE_NO_SKILL;
            return UseSkillById(learnedSkills[index]);
        }

        /// <summary>
        /// Uses skillId at once, ignoring cooldowns; playAction false uses it without its action.
        /// </summary>
        public int UseSkillForce(uint skillId, bool playAction = true)
        {
            SysSkillBaseVo vo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            if (vo == null) return USE_NO_SKILL;
            DoUseSkill(vo, playAction);
            return USE_OK;
        }

        public void UseSkillNoneAction(uint skillId)
        {
            UseSkillForce(skillId, false);
        }

        /// <summary>
        /// The normal attack of combo step index (0 the first).
        /// </summary>
        protected bool CommonAttack(int index)
        {
            if (index < 0 || index >= normalAttack.Count)
            {
                return false;
            }
            return UseSkill(normalAttack[index].skill_group, normalAttack[index].id) == USE_OK;
        }

        protected virtual void DoUseSkill(SysSkillBaseVo vo, bool playAction)
        {
            StartCd(vo);
            currentDamage = new Damage();
            currentDamage.skillVo = vo;
            currentDamage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(vo.skill_group);
            currentDamage.transform = transform;
            currentDamage.checkedTime = 0;
            SkillCanMove = vo.can_move;
            if (playAction && currentDamage.actionVo != null)
            {
                display.PlayAction(ActionMgr.GetAction(currentDamage.actionVo.action_id), true);
                ShowSkillEffect(currentDamage.actionVo, vo);
                TimeChecks(currentDamage);
            }
        }

        /// <summary>
        /// An action whose damage checks are timed in its row (check_time checks, the first
        /// check_delay and the next CheckInterval milliseconds apart) runs them on those times,
        /// while it is still the skill in use; the others are run by their animation's events.
        /// </summary>
        private void TimeChecks(Damage damage)
        {
            SysSkillActionVo actionVo = damage.actionVo;
            for (int i = 0; i < actionVo.check_time; i++)
            {
                int num = i;
                vp_Timer.In((actionVo.check_delay + i * actionVo.CheckInterval) / 1000f, () =>
                {
                    if (currentDamage == damage && display != null && !display.IsDie)
                    {
                        CheckDamage(num);
                    }
                });
            }
        }

        /// <summary>
        /// Runs the damage check num of the skill in use (called from the action's events).
        /// </summary>
        public void CheckDamage(int num)
        {
            if (currentDamage == null || currentDamage.skillVo == null)
            {
                return;
            }
            bool isBullet = currentDamage.actionVo != null && currentDamage.actionVo.IsBullet;
            CheckDmage(currentDamage, currentDamage.skillVo, isBullet, num, false);
        }

        protected virtual bool CheckDmage(Damage damage, SysSkillBaseVo skillVo, bool isBullet, int index, bool noBeAttackSound)
        {
            return false;
        }

        public virtual void ShowSkillEffect(SysSkillActionVo actionVo, SysSkillBaseVo skillVo)
        {
        }

        public void ClearSkillEffect()
        {
            currentDamage = null;
            SkillCanMove = false;
        }

        /// <summary>
        /// The skill in use (its damage state), or null.
        /// </summary>
        public Damage CurrentDamage
        {
            get { return currentDamage; }
        }

        /// <summary>
        /// Whether what the display does now may be interrupted: no skill in use, its action
        /// over, or a skill marked can_break.
        /// </summary>
        public bool CanBeBreak()
        {
            if (currentDamage == null || currentDamage.skillVo == null)
            {
                return true;
            }
            return currentDamage.skillVo.can_break || !ActionMgr.IsFightState(display.ActState);
        }

        protected void PlayBeAttackedSound(uint skillKey)
        {
        }

        /// <summary>
        /// The displays skillBaseVo can hit: a monster hits the players and pets on the map,
        /// everyone else hits the living monsters.
        /// </summary>
        public virtual List<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillBaseVo, bool excludeNMustKill = false)
        {
            List<ActionDisplay> list = new List<ActionDisplay>();
            if (display == null || AppMap.Instance == null)
            {
                return list;
            }
            if (display is MonsterDisplay)
            {
                foreach (RoleDisplay role in AppMap.Instance.playerList)
                {
                    if (role != null && !role.IsDie) list.Add(role);
                }
                foreach (PetDisplay pet in AppMap.Instance.petList)
                {
                    if (pet != null && !pet.IsDie) list.Add(pet);
                }
            }
            else
            {
                foreach (MonsterDisplay mon in AppMap.Instance.monsterList)
                {
                    if (mon != null && !mon.IsDie && mon != display) list.Add(mon);
                }
            }
            return list;
        }

        public override void Reset()
        {
            CacheSkillGroup = 0;
            currentDamage = null;
            ClearSkillCD();
        }
    }
}
