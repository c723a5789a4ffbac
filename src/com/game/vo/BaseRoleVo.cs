/*
 * Holds a role's combat data. Most numeric attributes sit in one dictionary keyed by
 * PropertyConst, and each value is wrapped in a UlongMixer. A uint state word carries bit flags,
 * and there are skill lists and a list of BuffData. The typed properties read and write that
 * dictionary through GetAttrValueById and SetAttrById: a key that was never set reads as 0, and
 * the first write creates its entry. Bulk loaders fill the dictionary from POtherDefAttr or
 * PBaseAttr objects, from a plain dictionary, or from another BaseRoleVo. Buff changes go through
 * AddBuff and removeBuff, which also start or stop effects on the Owner display, run the BuffMode
 * trigger check and apply a model-scale effect. DataUpdate calls each subscribed handler with a
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.Public.core;
using com.game.utils;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using com.u3d.bases.display.vo;
using PCustomDataType;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.module.map;

namespace com.game.vo
{
    /// <summary>
    /// 角色数据
    /// </summary>
    public class BaseRoleVo : DisplayVo
    {
        /// <summary>
        /// Code that callers can pass to DataUpdate so handlers can tell an HP change apart from
        /// the default code 0.
        /// </summary>
        public static readonly int DATA_HP_UPDATE = 1;

        /// <summary>
        /// Set to true by the CurForce and Force setters. This class never sets it back to false,
        /// so whoever reads it must reset it.
        /// </summary>
        public bool forceUpdated = false;
        /// <summary>
        /// 当前所在地图ID
        /// </summary>
        public uint mapId;
        /// <summary>
        /// 最后一次攻击时间点
        /// </summary>
        public float attackTime;
        /// <summary>
        /// 最后一次攻击距离
        /// </summary>
        public float attackDistance;
        /// <summary>
        /// 最后一次攻击的血量
        /// </summary>
        public ulong lastHp;
        public uint guildId;
        /// <summary>
        /// 当前阵营
        /// </summary>
        public uint servId;

        /// <summary>
        /// 是否眩晕
        /// </summary>
        bool _isVertigo = false;

        /// <summary>
        /// 沉默
        /// </summary>
        bool _isSilent = false;

        /// <summary>
        /// 干扰次数
        /// </summary>
        int _interferenceNumber1 = 0;
        int _interferenceNumber2 = 0;
        int _interferenceNumber3 = 0;

        /// <summary>
        /// Backing store for HurtResist. It lives outside _allAtts, so setAttr, setAttrByAdd and
        /// setAttrWithDiv never copy or scale it.
        /// </summary>
        uint _hurtResist = 0; //伤害吸收

        public uint HurtDownResist;

        /// <summary>
        /// Explicit invincibility flag. IsUnbeatable also returns true when state bit 16 is set, so
        /// clearing this field alone does not make the role attackable.
        /// </summary>
        bool _isUnbeatable = false;
        public bool NeedKeep = false;
        public ulong CharmTargetID;
        public int CharmTargetType;

        /// <summary>
        /// Bit word behind the flag checks below. Besides the bits listed here, those checks read
        /// bit 6 (64, immunity), bit 7 (128, collecting), bit 8 (256, meditation), bits 9 to 13,
        /// bit 14 (tested as clear by IsCruise), bit 15 (frozen) and bits 16 and 17 (hook left and
        /// right). Only the StateFlag setter and SetUnbeatFlag write this word.
        /// </summary>
        private uint stateFlag = 0; // 二进制 1: 无法移动 2: 无法使用技能 4:睡眠 8:隐身 16:无敌 32:魅惑 64:免疫

        public uint chargeNum;//采集者数量标记

        private GameObject goCollectTxt = null;

        /// <summary>
        /// Buff effect parameters kept as plain public fields outside _allAtts. This class does not
        /// read them, and the attribute copy methods leave them untouched.
        /// </summary>
        public float BuffSpreadEndTime;
        public uint BuffSpreadId;
        public uint BuffSpreadLvl;
        public int BuffSpreadPercent;
        public float BuffReflectEndTime;
        public int BuffReflectHurtValue;
        public bool BuffReflectHurtPercent;
        public float BuffAbsorbEndTime;
        public int BuffAbsorbValue;
        public uint buffAbsortId;
        public float BuffSuckBloodEndTime;
        public float BuffSuckBloodRate;

        public float BuffDamageShareEndTime;
        /// <summary>
        /// A reference to another role object, not a copy. Nothing here clears it when the share
        /// time ends.
        /// </summary>
        public BaseRoleVo BuffDamageShareRole;
        public float BuffDamageShareRate;

        public float buffHurtMonEndTime;
        public float buffHurtMon;
        public uint buffHurtMonId;

        /// <summary>
        /// Central attribute store behind almost every typed property. GetAttrValueById returns 0
        /// for a missing key, SetAttrById adds the entry on first write, and no code in this class
        /// removes an entry. AllAtts hands out this same dictionary instance.
        /// </summary>
        private Dictionary<PropertyConst, UlongMixer> _allAtts = new Dictionary<PropertyConst, UlongMixer>();

        public List<uint> InitBuffList;

        public float damage_per = 1.0f; //技能伤害系数
        private Vector3 pos;
        /// <summary>
        /// Level lives in its own IntMixer, not in _allAtts, so setAttr and setAttrByAdd do not
        /// carry it across.
        /// </summary>
        private IntMixer _level = new IntMixer();

        /// <summary>
        /// Attack type is kept as a uint, and the AttType property casts it to and from the enum.
        /// Because it is outside _allAtts, the attribute copy methods do not transfer it.
        /// </summary>
        private UintMixer _attType = new UintMixer(0);


        /// <summary>
        /// Fight point lives outside _allAtts. setAttr therefore copies it explicitly and
        /// setAttrByAdd sums it, but setAttrWithDiv does not scale it.
        /// </summary>
        private UlongMixer _fightPoint = new UlongMixer(0);

        public float MoveRatio = 1.0f; //速度系数

        public uint stiffOpp = 6000;//自己转硬直概率
        public int BuffSuckBloodBuffLevel = 1;

        /// <summary>
        /// True exactly when hp_cur reads 0. That includes a fresh object whose hp_cur was never
        /// set, because missing keys read as 0.
        /// </summary>
        public bool isDie
        {
            get { return CurHp == 0; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Writing to it directly skips SetAttrById,
        /// including the att_max and att_min fan-out in its int overload.
        /// </summary>
        public Dictionary<PropertyConst, UlongMixer> AllAtts { get { return _allAtts; } }

        public uint StateFlag
        {
            get { return stateFlag; }
            // Replaces the whole word. To raise one flag without losing the others, OR it in, as
            // SetUnbeatFlag does.
            set { stateFlag = value; }
        }

        /** 技能数据 */
        private List<uint> _skills = new List<uint>();

        /// <summary>
        /// Returns the config entry for skills[0], or null when the list is empty. skills[0] is the
        /// smallest id only if the list came in through the sorting skills setter and was not
        /// changed through the getter afterwards.
        /// </summary>
        public SysSkillBaseVo skillNormalVO
        {
            get
            {
                if (skills.Count > 0)
                {
                    // Passes the stored id as it is, while SetSkillList divides the id by 10 for
                    // its GetDataById lookup.
                    return BaseDataMgr.instance.GetSysSkillBaseVo(skills[0]);
                }
                return null;
            }
        }

        /** 显示技能列表（战斗技能） */
        public List<uint> skills
        {
            get { return _skills; }
            // Keeps the very list instance it is given and sorts it in place in ascending order,
            // so the caller's list is reordered too. Assigning null throws when Sort is called.
            set
            {
                _skills = value;
                _skills.Sort();
            }
        }

        /// <summary>
        /// <para>技能列表</para>
        /// <para>技能列表有上下序列，必须 skill% 10</para>
        /// <para>not Null</para>
        /// </summary>
        protected List<uint> _refineSkills = new List<uint>();

        /// <summary>
        /// 装备技能 
        /// </summary>
        public List<uint> equipSkillList = new List<uint>();
        //骑乘技能
        public List<uint> mountSkillList = new List<uint>();
        //修炼技能
        public List<PKeyList> cultivateSkill = new List<PKeyList>();
        //宠物技能
        public List<PKeyValue> petSkillList = new List<PKeyValue>();
        //守护神技能
        public List<uint> guarderSkillList = new List<uint>();
        //精灵npc技能
        public List<uint> m_ElfNSkillList = new List<uint>();
        /// <summary>
        /// Splits a raw skill id list into display skills and equipment skills, and replaces both
        /// lists outright. Each id is classified by the config entry found for id / 10. Type 6 goes
        /// to equipSkillList and every other type goes to skills. Ids with no config entry are
        /// dropped from both lists, and the kept ids are stored unchanged.
        /// </summary>
        public void SetSkillList(List<uint> list)
        {
            List<uint> _showSkillList = new List<uint>();
            List<uint> _equipSkillList = new List<uint>();

            for (int i = 0; i < list.Count; i++)
            {
                // Integer division drops the last digit, so id 10231 is looked up as 1023.
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(list[i] / 10u);
                if (skillVo != null)
                {
                    if (skillVo.type == 6)
                        _equipSkillList.Add(list[i]);
                    else
                        _showSkillList.Add(list[i]);
                }
            }

            // Assigning through the skills setter sorts the display list. equipSkillList is stored
            // in input order.
            this.skills = _showSkillList;
            this.equipSkillList = _equipSkillList;
        }

        /** buff数据 */
        private List<BuffData> buffer = new List<BuffData>();
        /// <summary>
        /// Reconciles the current buffs with the incoming list instead of swapping the list. Old
        /// buffs whose id is missing from the new list (or every buff, when value is null) go
        /// through removeBuff, which stops their effects. Buffs that stay pass their isTrigger
        /// value to the incoming object. Every incoming buff then goes through AddBuff, which
        /// replaces entries with the same id. Without an Owner, removeBuff returns before removing
        /// anything, so the old entries stay in the list.
        /// </summary>
        public List<BuffData> Buffer
        {
            get { return buffer; }
            set
            {
                // Walks backwards so that removing the current entry does not shift the entries
                // still to be visited.
                for (int i = buffer.Count - 1; i >= 0; i--)
                {
                    var buff = buffer[i];
                    // Buffs are matched by id only. A level change on the same id counts as the
                    // same buff.
                    var newBuff = value == null ? null : value.Find(o => buff.id == o.id);
                    if (value == null || newBuff == null)
                    {
                        removeBuff(buff.id);
                    }
                    else
                    {
                        // Copies the trigger state onto the replacement object, because AddBuff is
                        // about to put it in place of the old one.
                        newBuff.isTrigger = buff.isTrigger;
                    }
                }

                if (value != null)
                    foreach (BuffData buff in value)
                    {
                        // For an id that was already present, AddBuff only swaps the object in.
                        // Effects and the trigger check start only for ids that were not in the
                        // list before.
                        AddBuff(buff);
                    }
            }
        }

        public int BufferCount { get { return buffer.Count; } }

        public List<BuffData> FindtBuffAll(Predicate<BuffData> match)
        {
            return buffer.FindAll(match);
        }

        /// <summary>
        /// Returns null when the index is past the end. A negative index still reaches the List
        /// indexer, which throws.
        /// </summary>
        public BuffData GetBuff(int index)
        {
            if (index < buffer.Count)
            {
                return buffer[index];
            }
            return null;
        }

        public BuffData GetBuffForBuffId(uint buffId)
        {
            // Returns the first buff with this id, or null if there is none.
            return buffer.Find(o => { return o.id == buffId; });
        }

        /** 数据更新通知 **/
        public void DataUpdate(int code = 0)
        {
            // Takes a local copy so that subscribers added or removed during the loop do not
            // change which handlers this call runs.
            MeMonsterDataUpateHandler handler = DataUpdatedHandler;
            if (handler != null)
            {
                // Calls each subscriber in subscription order. An exception from one handler stops
                // the handlers after it.
                foreach (MeMonsterDataUpateHandler handlers in handler.GetInvocationList())
                {
                    handlers(code);
                }
            }
        }

        /// <summary>
        /// 当前血量
        /// </summary>
        public virtual ulong CurHp
        {
            // No clamping against Hp happens here. A current value above the maximum is stored as
            // given.
            get { return GetAttrValueById(PropertyConst.hp_cur); }
            set { SetAttrById(PropertyConst.hp_cur, value); }
        }

        /// <summary>
        /// 当前魔法
        /// </summary>
        public virtual uint CurMp
        {
            // Casting the ulong to uint keeps only its low 32 bits. The uint getters below
            // truncate the same way.
            get { return (uint)GetAttrValueById(PropertyConst.mp_cur); }
            set { SetAttrById(PropertyConst.mp_cur, value); }
        }

        /// <summary>
        /// 等级
        /// </summary>
        public virtual int Level
        {
            get { return _level.Value; }
            set { _level.Value = value; }
        }

        /// <summary>
        /// 最大血量
        /// </summary>
        public virtual ulong Hp
        {
            get
            {
                return GetAttrValueById(PropertyConst.hp);
            }
            set { SetAttrById(PropertyConst.hp, value); }
        }

        /// <summary>
        /// 最大魔法
        /// </summary>
        public uint Mp
        {
            get { return (uint)GetAttrValueById(PropertyConst.mp); }
            set { SetAttrById(PropertyConst.mp, value); }
        }

        /// <summary>
        /// 攻击类型
        /// </summary>
        public Assets.Scripts.com.game.consts.AttType AttType
        {
            get { return (Assets.Scripts.com.game.consts.AttType)_attType.Value; }
            set { _attType.Value = (uint)value; }
        }
        /// <summary>
        /// 攻击
        /// </summary>
        public uint Att
        {
            // Draws a new random value on every read, so two reads in the same calculation can
            // differ. It always uses the physical range, whatever AttType is.
            get { return MathUtils.Random(AttMin, AttMax); }
        }

        /// <summary>
        /// 防御
        /// </summary>
        public uint Def
        {
            // Defence reads only the block minimum. DefMax plays no part.
            get { return DefMin; }
        }

        /// <summary>
        /// 攻击最大
        /// </summary>
        public uint AttMax
        {
            // Stops the range from inverting. If att_p_max is 80 and att_p_min is 100, AttMax
            // returns 100, so Att is drawn from 100 to 100.
            get
            {
                if (AttPMax < AttMin) return AttMin;
                return AttPMax;
            }
        }

        /// <summary>
        /// 攻击最小
        /// </summary>
        public uint AttMin
        {
            // Always the physical minimum. The att_m_min and att_m_max values are never used by
            // Att, AttMin or AttMax.
            get { return AttPMin; }
        }

        //**************************************物理攻击

        /// <summary>
        /// 物理攻击最大
        /// </summary>
        public uint AttPMax
        {
            // Each typed property from here on maps one-to-one to one _allAtts key, using
            // GetAttrValueById to read and SetAttrById to write.
            get { return (uint)GetAttrValueById(PropertyConst.att_p_max); }
            set { SetAttrById(PropertyConst.att_p_max, value); }
        }

        /// <summary>
        /// 物理攻击最小
        /// </summary>
        public uint AttPMin
        {
            get { return (uint)GetAttrValueById(PropertyConst.att_p_min); }
            set { SetAttrById(PropertyConst.att_p_min, value); }
        }

        //*****************************************魔法攻击
        /// <summary>
        /// 魔法攻击最大
        /// </summary>
        public uint AttMMax
        {
            get { return (uint)GetAttrValueById(PropertyConst.att_m_max); }
            set { SetAttrById(PropertyConst.att_m_max, value); }
        }

        /// <summary>
        /// 魔法攻击最小
        /// </summary>
        public uint AttMMin
        {
            get { return (uint)GetAttrValueById(PropertyConst.att_m_min); }
            set { SetAttrById(PropertyConst.att_m_min, value); }
        }

        /// <summary>
        /// 幸运
        /// </summary>
        public uint Luck
        {
            get { return (uint)GetAttrValueById(PropertyConst.luck); }
            set { SetAttrById(PropertyConst.luck, value); }
        }

        /// <summary>
        /// 物理防御
        /// </summary>
        public uint DefP
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_p); }
            set { SetAttrById(PropertyConst.def_p, value); }
        }

        /// <summary>
        /// 魔法防御
        /// </summary>
        public uint DefM
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_m); }
            set { SetAttrById(PropertyConst.def_m, value); }
        }

        public uint DefRe
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_re); }
            set { SetAttrById(PropertyConst.def_re, value); }
        }

        /// <summary>
        /// 命中
        /// </summary>
        public uint Hit
        {
            get { return (uint)GetAttrValueById(PropertyConst.hit); }
            set { SetAttrById(PropertyConst.hit, value); }
        }

        /// <summary>
        /// 闪避
        /// </summary>
        public uint Dodge
        {
            get { return (uint)GetAttrValueById(PropertyConst.dodge); }
            set { SetAttrById(PropertyConst.dodge, value); }
        }
        /// <summary>
        /// 抵抗
        /// </summary>
        public uint Resist
        {
            get { return (uint)GetAttrValueById(PropertyConst.resist_rate); }
            set { SetAttrById(PropertyConst.resist_rate, value); }
        }

        /// <summary>
        /// 暴击
        /// </summary>
        public uint Crit
        {
            get { return (uint)GetAttrValueById(PropertyConst.crit); }
            set { SetAttrById(PropertyConst.crit, value); }
        }

        /// <summary>
        /// 韧性
        /// </summary>
        public uint Flex
        {
            get { return (uint)GetAttrValueById(PropertyConst.flex); }
            set { SetAttrById(PropertyConst.flex, value); }
        }

        /// <summary>
        /// 物理减伤（百分比）
        /// </summary>
        public uint HurtReP
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_re_p); }
            set { SetAttrById(PropertyConst.hurt_re_p, value); }
        }

        /// <summary>
        /// 魔法减伤（百分比）
        /// </summary>
        public uint HurtReM
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_re_m); }
            set { SetAttrById(PropertyConst.hurt_re_m, value); }
        }

        /// <summary>
        /// 伤害减免（百分比）
        /// </summary>
        public uint HurtRe
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_re); }
            set { SetAttrById(PropertyConst.hurt_re, value); }
        }

        /// <summary>
        /// 伤害增免（百分比）
        /// </summary>
        public uint HurtAddPer
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_add); }
            set { SetAttrById(PropertyConst.hurt_add, value); }
        }

        /// <summary>
        /// 物理伤害增免（百分比）
        /// </summary>
        public uint HurtAddPerP
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_add_p); }
            set { SetAttrById(PropertyConst.hurt_add_p, value); }
        }

        /// <summary>
        /// 魔法伤害增免（百分比）
        /// </summary>
        public uint HurtAddPerM
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_add_m); }
            set { SetAttrById(PropertyConst.hurt_add_m, value); }
        }

        /// <summary>
        /// 格挡最小
        /// </summary>
        public uint DefMin
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_min); }
            set { SetAttrById(PropertyConst.def_min, value); }
        }

        /// <summary>
        /// 格挡最大
        /// </summary>
        public uint DefMax
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_max); }
            set { SetAttrById(PropertyConst.def_max, value); }
        }

        /// <summary>
        /// 当前力量
        /// </summary>
        public uint CurForce
        {
            get { return (uint)GetAttrValueById(PropertyConst.cur_force); }
            set
            {
                SetAttrById(PropertyConst.cur_force, value);
                // Raised after the store so that a reader who sees the flag also sees the new
                // value. Force does the same.
                forceUpdated = true;
            }
        }

        /// <summary>
        /// 最大力量
        /// </summary>
        public uint Force
        {
            get { return (uint)GetAttrValueById(PropertyConst.force); }
            set
            {
                SetAttrById(PropertyConst.force, value);
                forceUpdated = true;
            }
        }

        /// <summary>
        /// 消耗力量
        /// </summary>
        public uint ForceExempt
        {
            get { return (uint)GetAttrValueById(PropertyConst.force_exempt); }
            set { SetAttrById(PropertyConst.force_exempt, value); }
        }

        /// <summary>
        /// 恢复力量
        /// </summary>
        public uint ForceRestore
        {
            get { return (uint)GetAttrValueById(PropertyConst.force_restore); }
            set { SetAttrById(PropertyConst.force_restore, value); }
        }

        /// <summary>
        /// 暴击伤害
        /// </summary>
        public uint CritUtter
        {
            get { return (uint)GetAttrValueById(PropertyConst.crit_utter); }
            set { SetAttrById(PropertyConst.crit_utter, value); }
        }

        /// <summary>
        /// 伤害增万份比
        /// </summary>
        public uint Ahurt
        {
            get { return (uint)GetAttrValueById(PropertyConst.ahurt); }
            set { SetAttrById(PropertyConst.ahurt, value); }
        }

        /// <summary>
        /// 伤害减免万份比
        /// </summary>
        public uint HurtReduce
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_reduce); }
            set { SetAttrById(PropertyConst.hurt_reduce, value); }
        }

        /// <summary>
        /// The attType argument is ignored. Ahurt is in ten-thousandths, so 2500 gives 0.25.
        /// </summary>
        public float GetHurtAddPerByType(int attType)
        {
            float hurt = (float)Ahurt / 10000;
            return hurt;
        }

        /// <summary>
        /// The attType argument is ignored. HurtReduce is in ten-thousandths, so 1500 gives 0.15.
        /// </summary>
        public float GetHurtReByType(int attType)
        {
            float hurt = (float)HurtReduce / 10000;
            return hurt;
        }
        /// <summary>
        /// 物理伤害百分比
        /// </summary>
        public uint HurtP
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_p); }
            set { SetAttrById(PropertyConst.hurt_p, value); }
        }

        /// <summary>
        /// 魔法伤害百分比
        /// </summary>
        public uint HurtM
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_m); }
            set { SetAttrById(PropertyConst.hurt_m, value); }
        }

        public uint GetHurtByType(int attType)
        {
            // Only 1 selects the physical value. Any other value, including 0, selects the magic
            // value.
            return attType == 1 ? HurtP : HurtM;
        }

        /// <summary>
        /// 技能伤害比
        /// </summary>
        public uint Hurt
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt); }
            set { SetAttrById(PropertyConst.hurt, value); }
        }

        /// <summary>
        /// 技能伤害*人物系数（最终伤害比）
        /// </summary>
        public uint HurtFinal
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_final); }
            set { SetAttrById(PropertyConst.hurt_final, value); }
        }

        /// <summary>
        /// 移动速度
        /// </summary>
        public uint Speed
        {
            get { return (uint)GetAttrValueById(PropertyConst.speed); }
            set
            {
                // Pushes the new speed to the display before storing it. Without an Owner the
                // value is only stored, and SetBuffEffect pushes Speed to the display again later.
                if(Owner != null)
                {
                    Owner.BuffSpeed = value;
                }
                SetAttrById(PropertyConst.speed, value);
            }
        }

        /// <summary>
        /// 百分比速度加成
        /// </summary>
        public uint AttSpeed
        {
            get { return (uint)GetAttrValueById(PropertyConst.att_speed); }
            set { SetAttrById(PropertyConst.att_speed, value); }
        }

        //********************火冰雷概率
        /// <summary>
        /// 火墙系伤害概率
        /// </summary>
        public uint RatioFireWall
        {
            get { return (uint)GetAttrValueById(PropertyConst.ratio_fire_wall); }
            set { SetAttrById(PropertyConst.ratio_fire_wall, value); }
        }

        /// <summary>
        /// 雷系伤害概率
        /// </summary>
        public uint RatioThunder
        {
            get { return (uint)GetAttrValueById(PropertyConst.ratio_thunder); }
            set { SetAttrById(PropertyConst.ratio_thunder, value); }
        }

        /// <summary>
        /// 冰霜系伤害概率
        /// </summary>
        public uint RatioIceFrost
        {
            get { return (uint)GetAttrValueById(PropertyConst.ratio_ice_frost); }
            set { SetAttrById(PropertyConst.ratio_ice_frost, value); }
        }

        //***********************火冰雷伤害
        /// <summary>
        /// 火墙伤害
        /// </summary>
        public uint HurtFireWall
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_fire_wall); }
            set { SetAttrById(PropertyConst.hurt_fire_wall, value); }
        }

        /// <summary>
        /// 雷系伤害
        /// </summary>
        public uint HurtThunder
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_thunder); }
            set { SetAttrById(PropertyConst.hurt_thunder, value); }
        }

        /// <summary>
        /// 冰霜系伤害
        /// </summary>
        public uint HurtIceFrost
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurt_ice_frost); }
            set { SetAttrById(PropertyConst.hurt_ice_frost, value); }
        }

        public uint CritHurt
        {
            get { return (uint)GetAttrValueById(PropertyConst.crit_hurt); }
            set { SetAttrById(PropertyConst.crit_hurt, value); }
        }

        /// <summary>
        /// 眩晕防御
        /// </summary>
        public uint DefVertigo
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_vertigo); }
            set { SetAttrById(PropertyConst.def_vertigo, value); }
        }

        /// <summary>
        /// 眩晕
        /// </summary>
        public uint Vertigo
        {
            get { return (uint)GetAttrValueById(PropertyConst.vertigo); }
            set { SetAttrById(PropertyConst.vertigo, value); }
        }

        /// <summary>
        /// 沉默
        /// </summary>
        public uint Silence
        {
            get { return (uint)GetAttrValueById(PropertyConst.silence_attr); }
            set { SetAttrById(PropertyConst.silence_attr, value); }
        }

        /// <summary>
        /// 沉默防御
        /// </summary>
        public uint DefSilence
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_silence); }
            set { SetAttrById(PropertyConst.def_silence, value); }
        }

        /// <summary>
        /// 魅惑
        /// </summary>
        public uint Charm
        {
            get { return (uint)GetAttrValueById(PropertyConst.charm); }
            set { SetAttrById(PropertyConst.charm, value); }
        }

        /// <summary>
        /// 魅惑防御
        /// </summary>
        public uint DefCharm
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_charm); }
            set { SetAttrById(PropertyConst.def_charm, value); }
        }

        /// <summary>
        /// 冰冻
        /// </summary>
        public uint Freeze
        {
            get { return (uint)GetAttrValueById(PropertyConst.freeze); }
            set { SetAttrById(PropertyConst.freeze, value); }
        }

        /// <summary>
        /// 冰冻防御
        /// </summary>
        public uint DefFreeze
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_freeze); }
            set { SetAttrById(PropertyConst.def_freeze, value); }
        }

        /// <summary>
        /// 火墙防御
        /// </summary>
        public uint DefFireWall
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_fire_wall); }
            set { SetAttrById(PropertyConst.def_fire_wall, value); }
        }

        /// <summary>
        /// 雷系防御
        /// </summary>
        public uint DefThunder
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_thunder); }
            set { SetAttrById(PropertyConst.def_thunder, value); }
        }

        /// <summary>
        /// 冰霜系防御
        /// </summary>
        public uint DefIceFrost
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_ice_frost); }
            set { SetAttrById(PropertyConst.def_ice_frost, value); }
        }

        /// <summary>
        /// 火墙减伤
        /// </summary>
        public uint HurtReFireWall
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurtReFireWall); }
            set { SetAttrById(PropertyConst.hurtReFireWall, value); }
        }

        /// <summary>
        /// 雷系减伤
        /// </summary>
        public uint HurtReThunder
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurtReThunder); }
            set { SetAttrById(PropertyConst.hurtReThunder, value); }
        }

        /// <summary>
        /// 冰霜系减伤 
        /// </summary>
        public uint HurtReIceFrost
        {
            get { return (uint)GetAttrValueById(PropertyConst.hurtReIceFrost); }
            set { SetAttrById(PropertyConst.hurtReIceFrost, value); }
        }

        public ulong FightPoint
        {
            get { return _fightPoint.Value; }
            set { _fightPoint.Value = value; }
        }

        /// <summary>
        /// 技能1冷却缩短
        /// </summary>
        public uint Skill1CdRe
        {
            get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_1); }
            set { SetAttrById(PropertyConst.cd_reduce_1, value); }
        }

        /// <summary>
        /// 技能2冷却缩短
        /// </summary>
        public uint Skill2CdRe
        {
            get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_2); }
            set { SetAttrById(PropertyConst.cd_reduce_2, value); }
        }

        /// <summary>
        /// 技能3冷却缩短
        /// </summary>
        public uint Skill3CdRe
        {
            get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_3); }
            set { SetAttrById(PropertyConst.cd_reduce_3, value); }
        }

        /// <summary>
        /// 技能4冷却缩短
        /// </summary>
        public uint Skill4CdRe
        {
            get { return (uint)GetAttrValueById(PropertyConst.cd_reduce_4); }
            set { SetAttrById(PropertyConst.cd_reduce_4, value); }
        }

        public uint[] SkillCdRes
        {
            get
            {
                // Builds a new array on each read. Index 0 is a fixed 0, so skill slot n (1 to 4)
                // reads index n.
                return new uint[]{
                    0,
                    Skill1CdRe,
                    Skill2CdRe,
                    Skill3CdRe,
                    Skill4CdRe
                };
            }
        }

        /// <summary>
        /// 无视防御
        /// </summary>
        public uint DefIgnore
        {
            get { return (uint)GetAttrValueById(PropertyConst.def_ignore); }
            set { SetAttrById(PropertyConst.def_ignore, value); }
        }

        /// <summary>
        /// 魔法回复
        /// </summary>
        public uint MpRecover
        {
            get { return (uint)GetAttrValueById(PropertyConst.mp_feedback); }
            set { SetAttrById(PropertyConst.mp_feedback, value); }
        }

        /// <summary>
        /// 魔法燃烧 (未开放)
        /// </summary>
        public uint MpBurn
        {
            get { return (uint)GetAttrValueById(PropertyConst.mp_burning); }
            set { SetAttrById(PropertyConst.mp_burning, value); }
        }

        /// <summary>
        /// 复仇
        /// </summary>
        public uint Revenge
        {
            get { return (uint)GetAttrValueById(PropertyConst.revenge); }
            set { SetAttrById(PropertyConst.revenge, value); }
        }

        /// <summary>
        /// 连击
        /// </summary>
        public uint Combo
        {
            get { return (uint)GetAttrValueById(PropertyConst.combo); }
            set { SetAttrById(PropertyConst.combo, value); }
        }

        /// <summary>
        /// 技能伤害影响
        /// </summary>
        public uint SkillHurtRate
        {
            get { return (uint)GetAttrValueById(PropertyConst.skill_hurt_rate); }
            set { SetAttrById(PropertyConst.skill_hurt_rate, value); }
        }

        /// <summary>
        /// 伤害吸收
        /// </summary>
        public uint HurtResist
        {
            get { return _hurtResist; }
            set { _hurtResist = value; }
        }

        /// <summary>
        /// 无敌
        /// </summary>
        public bool IsUnbeatable
        {
            // Reports invincible if either the explicit flag or state bit 16 is set. The setter
            // writes only the explicit flag.
            get { return _isUnbeatable || isNoBeAttack(); }
            set { _isUnbeatable = value; }
        }

        /// <summary>
        /// 眩晕
        /// </summary>
        public bool IsVertigo
        {
            get { return _isVertigo; }
            set
            {
                // Only stores the value. Changing it has no other side effect.
                if (value != _isVertigo)
                {
                    _isVertigo = value;
                }
            }
        }

        /// <summary>
        /// 魅惑
        /// </summary>
        /// <returns></returns>
        public bool IsCharm()
        {
            // Bit value 32 is the charm flag from the stateFlag comment.
            return (stateFlag & 32) != 0;
        }

        /// <summary>
        /// 是否禁止移动
        /// </summary>
        /// <returns></returns>
        public bool IsNoMove()
        {
            // For the local player's own role, while MapMode.DisableInput is true, this always
            // reports that the role can move, whatever bit 1 says.
            if (Id == MeVo.instance.Id && MapMode.DisableInput)
            {
                return false;
            }
            return (stateFlag & 1) != 0;
        }

        /// <summary>
        /// 是否冰冻
        /// </summary>
        public bool IsFrozen()
        {
            // Bit 15, value 32768.
            return (stateFlag & ((uint)1 << 15)) != 0;
        }

        /// <summary>
        /// 是否正在钩人
        /// </summary>
        public bool IsHook()
        {
            // True if either hook direction bit (16 or 17) is set.
            return IsHookLeft() || IsHookRight();
        }

        public bool IsHookLeft()
        {
            return (stateFlag & ((uint)1 << 16)) != 0;
        }

        public bool IsHookRight()
        {
            return (stateFlag & ((uint)1 << 17)) != 0;
        }

        /// <summary>
        /// 是否在巡航锁定中
        /// </summary>
        public bool IsCruise()
        {
            // Unlike the other checks, this returns true when bit 14 (16384) is clear, including
            // when stateFlag is 0.
            return (stateFlag & ((uint)1 << 14)) == 0;
        }

        /// <summary>
        /// 是否禁止使用技能
        /// </summary>
        /// <returns></returns>
        public bool isNoUseSkill()
        {
            return (stateFlag & 2) != 0;
        }

        /// <summary>
        /// true 可以使用普攻排序过滤
        /// </summary>
        /// <returns></returns>
        public bool isNormalAttack()
        {
            // Bit 9, value 512.
            return (stateFlag & ((uint)1 << 9)) != 0;
        }

        /// <summary>
        /// true 可以使用药水过滤
        /// </summary>
        /// <returns></returns>
        public bool isNousepotion()
        {
            // Bit 10, value 1024. The next three checks use bits 11 (2048), 12 (4096) and 13
            // (8192).
            return (stateFlag & ((uint)1 << 10)) != 0;
        }

        public bool isNouseHp()
        {
            return (stateFlag & ((uint)1 << 11)) != 0;
        }

        public bool isNouseMp()
        {
            return (stateFlag & ((uint)1 << 12)) != 0;
        }

        public bool isPetCanAttack()
        {
            return (stateFlag & ((uint)1 << 13)) != 0;
        }

        /// <summary>
        /// 是否处于睡眠状态
        /// </summary>
        public bool isSleep()
        {
            return (stateFlag & 4) != 0;
        }

        /// <summary>
        /// 是否采集状态
        /// </summary>
        public bool IsCollecting()
        {
            // Reads through the StateFlag property, which is the same field as stateFlag. Bit 7 is
            // 128.
            return (StateFlag & (1u << 7)) != 0;
        }

        /// <summary>
        /// 是否修炼状态
        /// </summary>
        public bool IsMeditation()
        {
            // Bit 8, value 256.
            return (StateFlag & (1u << 8)) != 0;
        }

        /// <summary>
        /// 是否隐藏状态
        /// </summary>
        public bool isHide()
        {
            return (stateFlag & 8) != 0;
        }

        /// <summary>
        /// 免疫状态
        /// </summary>
        public bool IsImmunity()
        {
            // Bit 6, value 64, the immunity flag from the stateFlag comment.
            return (stateFlag & ((uint)1 << 6)) != 0;
        }

        /// <summary>
        /// 是否不可被攻击
        /// </summary>
        /// <returns></returns>
        public bool isNoBeAttack()
        {
            // Bit value 16 is the same bit that IsUnbeatable reads and SetUnbeatFlag sets.
            return (stateFlag & 16) != 0;
        }

        public void SetUnbeatFlag()
        {
            // ORs bit 16 in and keeps the other flags. Within this class only the StateFlag setter
            // can clear it again.
            stateFlag = stateFlag | 16;
        }

        /// <summary>
        /// Does nothing without an Owner. Otherwise it refreshes the display speed, then sets every
        /// current buff's effect visibility to bVisible, passing false where AddBuff and removeBuff
        /// pass true.
        /// </summary>
        public void SetBuffEffect(bool bVisible, bool clear = true)
        {
            if (Owner == null) return;

            Owner.BuffSpeed = Speed;
            foreach (BuffData buffData in buffer)
            {
                Owner.SetBuffEffect(buffData.id, bVisible, false);
            }
        }

        /// <summary>
        /// Stores a buff and replaces every existing entry with the same id. Effects, model scaling
        /// and the trigger check start only when nothing was replaced and an Owner exists. A buff
        /// added while Owner is null is therefore stored without effects, and adding the same id
        /// again later counts as a replacement, so its effects still do not start.
        /// </summary>
        public void AddBuff(BuffData buff)
        {
            if (buff.pBuff.overlap == 0)
            {
                // An overlap of 0 is treated as 1. This changes the pBuff object shared with the
                // caller.
                buff.pBuff.overlap = 1;
            }
            int removeCount = buffer.RemoveAll((BuffData o) =>
            {
                return o.id == buff.id;
            });
            buffer.Add(buff);

            if (removeCount <= 0 && Owner != null)
            {
                // The returned SysBuffVo is used right away with no null check. Its valueArray
                // drives the scaling below.
                SysBuffVo sysBuffVo = Owner.SetBuffEffect(buff.id, true, true, buff.level);

                // Looks for the first entry whose code is 1015, the model-scale entry marked by
                // the comment below. It acts only when no scale is active (modeScale is 1) and the
                // array has more than one entry, then stops after that entry.
                for (int m = 0; m < sysBuffVo.valueArray.Length; m++)
                {
                    //模型缩放
                    if (modeScale == 1f && sysBuffVo.valueArray.Length > 1 && sysBuffVo.valueArray[m][0] == 1015)
                    {
                        // The third element is in ten-thousandths. For example, 12000 × 0.0001
                        // gives a factor of 1.2.
                        modeScale = (sysBuffVo.valueArray[m][2]) * 0.0001f;
                        // Vector3.zero means no original scale has been captured yet. After the
                        // first capture the value is never reset, so later buffs restore to that
                        // first scale.
                        if (modeOriginScale == Vector3.zero)
                        {
                            modeOriginScale = Owner.transform.localScale;
                        }
                        Owner.transform.localScale *= modeScale;
                        break;
                    }
                }

                // true marks an add. removeBuff makes the same call with false.
                Singleton<BuffMode>.Instance.CheckBuffTriggerSkill(buff.id, buff.level, Owner, true);
            }
        }

        /// <summary>
        /// Removes every entry with this id and undoes the model scale, returning whether anything
        /// was removed. Without an Owner it returns false at once and leaves the list unchanged.
        /// The effect is switched off even when the id was not in the list, but the trigger check
        /// runs only if something was removed.
        /// </summary>
        public bool removeBuff(uint id, uint level = 1)
        {
            if (Owner == null)
                return false;

            int removeCount = buffer.RemoveAll((BuffData o) =>
            {
                return o.id == id;
            });

            if (removeCount > 0)
            {
                Singleton<BuffMode>.Instance.CheckBuffTriggerSkill(id, level, Owner, false);
            }

            SysBuffVo sysBuffVo = Owner.SetBuffEffect(id, false, true, level);

            for (int m = 0; m < sysBuffVo.valueArray.Length; m++)
            {
                //模型缩放
                if (modeScale != 1f && sysBuffVo.valueArray.Length > 1 && sysBuffVo.valueArray[m][0] == 1015)
                {
                    // Dividing undoes the earlier multiply. The snap to the captured original then
                    // replaces any float drift or other change in scale.
                    Owner.transform.localScale /= modeScale;
                    if (modeOriginScale != Vector3.zero && Owner.transform.localScale != modeOriginScale)
                    {
                        Owner.transform.localScale = modeOriginScale;
                    }
                    // Setting it back to 1 lets the next scale buff apply in AddBuff.
                    modeScale = 1f;
                    break;
                }
            }
            return removeCount > 0;
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="attr"></param>
        public void setAttrByPOtherDefAttr(POtherDefAttr attr, bool setCurHpMp = true)
        {
            // Loads the defence-side subset of attributes. Attack ranges, Luck, Hit, Crit and
            // cooldown reductions are not in this message, so they keep their previous values, and
            // so does any other key not written here. Maximum HP and MP are written before the
            // current values. With setCurHpMp false, the current HP and MP are left as they were.
            // Speed goes through its setter, so the display speed updates too.
            Hp = attr.hpFull;
            Mp = attr.mpFull;
            if (setCurHpMp)
            {
                CurHp = attr.hp;
                CurMp = attr.mp;
            }

            AttType = (Assets.Scripts.com.game.consts.AttType)attr.attType;

            DefP = attr.defP;
            DefM = attr.defM;
            Dodge = attr.dodge;
            Flex = attr.flex;
            HurtReP = attr.hurtReP;
            HurtReM = attr.hurtReM;
            HurtRe = attr.hurtRe;
            Speed = attr.speed;

            DefVertigo = attr.defVertigo;
            DefSilence = attr.defSilence;
            DefCharm = attr.defCharm;
            DefFreeze = attr.defFreeze;
            DefFireWall = attr.defFireWall;
            DefThunder = attr.defThunder;
            DefIceFrost = attr.defIceFrost;

            FightPoint = attr.fightPoint;

            HurtReFireWall = attr.hurtReFireWall;
            HurtReThunder = attr.hurtReThunder;
            HurtReIceFrost = attr.hurtReIceFrost;

            DefMin = attr.defMin;
            DefMax = attr.defMax;
            // The Force setter raises forceUpdated. CurForce is not loaded by this method.
            Force = attr.force;
            ForceExempt = attr.forceExempt;
            ForceRestore = attr.forceRestore;
            CritUtter = attr.critUtter;

            SetAttrById(PropertyConst.slow_def, attr.defSlow);
            SetAttrById(PropertyConst.weak_def, attr.defWeak);
            SetAttrById(PropertyConst.armorBreak_def, attr.defArmorBreak);
            SetAttrById(PropertyConst.def_restrain, attr.defRestrain);
            SetAttrById(PropertyConst.blind_def, attr.defBlind);
            SetAttrById(PropertyConst.chain_def, attr.defChain);
            SetAttrById(PropertyConst.distube_def, attr.defDistube);

            SetAttrById(PropertyConst.pierce_def, attr.defPierce);
            SetAttrById(PropertyConst.paralyze_def, attr.defParalyze);
            SetAttrById(PropertyConst.sleep_def, attr.defSleep);
            SetAttrById(PropertyConst.immobilize_def, attr.defImmobilize);
            SetAttrById(PropertyConst.def_disarm, attr.defDisarm);
            SetAttrById(PropertyConst.suppress_def, attr.defSuppress);
            SetAttrById(PropertyConst.def_curse, attr.defCurse);

            SetAttrById(PropertyConst.def_no_heal, attr.defNoHeal);
            SetAttrById(PropertyConst.def_wound, attr.defWound);
            SetAttrById(PropertyConst.def_spell_break, attr.defSpellBreak);
            SetAttrById(PropertyConst.def_seal, attr.defSeal);
            SetAttrById(PropertyConst.def_cut, attr.defCut);
            SetAttrById(PropertyConst.def_burn, attr.defBurn);
            SetAttrById(PropertyConst.def_poison, attr.defPoison);

            //回血
            SetAttrById(PropertyConst.recover_hp, attr.recoverHp);
            SetAttrById(PropertyConst.recover_mp, attr.recoverMp);

            //气血伤替换
            SetAttrById(PropertyConst.rage_probability, attr.rageProbability);              // 气血几率 
            SetAttrById(PropertyConst.rage_resistance, attr.rageResistance);                // 气血抵挡几率
            SetAttrById(PropertyConst.rage_ahurt, attr.rageAhurt);                          // 气血伤害增加
            SetAttrById(PropertyConst.rage_ahurt_resistance, attr.rageAhurtResistance);     // 气血伤害抵挡
            SetAttrById(PropertyConst.death_probability, attr.deathProbability);            // 死亡伤害几率
            SetAttrById(PropertyConst.death_resistance, attr.deathResistance);              // 死亡伤害抵挡
            SetAttrById(PropertyConst.death_ahurt, attr.deathAhurt);                        // 死亡伤害增加
            SetAttrById(PropertyConst.death_ahurt_resistance, attr.deathAhurtResistance);   // 死亡伤害抵挡

            //回击伤替换
            SetAttrById(PropertyConst.revenge_per, attr.revengePer);                        // 回击几率
            SetAttrById(PropertyConst.combo_per, attr.comboPer);                            // 连击几率
            SetAttrById(PropertyConst.crit_hurt_per, attr.critHurtPer);                     // 暴击几率
            SetAttrById(PropertyConst.death_ahurt_per, attr.deathAhurtPer);                 // 死亡伤害几率
            SetAttrById(PropertyConst.rage_ahurt_per, attr.rageAhurtPer);                   // 气血伤害几率
            // resist_rate is the key behind the Resist property, so this also changes Resist.
            SetAttrById(PropertyConst.resist_rate, attr.resistRate);                        // 抵抗率
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="attr"></param>
        public void setAttrByPBase(PBaseAttr attr, bool setCurHpMp = true)
        {
            // Loads the full attribute set. Keys this method does not write keep their old values,
            // because nothing is cleared first. Maximum values come before current ones, and
            // setCurHpMp false leaves the current HP and MP alone.
            Hp = attr.hpFull;
            Mp = attr.mpFull;
            if (setCurHpMp)
            {
                CurHp = attr.hpCur;
                CurMp = attr.mpCur;
            }

            AttPMin = attr.attPMin;
            AttPMax = attr.attPMax;
            AttMMin = attr.attMMin;
            AttMMax = attr.attMMax;

            AttType = (Assets.Scripts.com.game.consts.AttType)attr.attType;

            Luck = attr.luck;
            DefP = attr.defP;
            DefM = attr.defM;
            DefRe = attr.defRe;
            Hit = attr.hit;
            Dodge = attr.dodge;
            Crit = attr.crit;
            Flex = attr.flex;
            HurtReP = attr.hurtReP;
            HurtReM = attr.hurtReM;
            HurtRe = attr.hurtRe;

            Skill1CdRe = attr.skill1CdRe;
            Skill2CdRe = attr.skill2CdRe;
            Skill3CdRe = attr.skill3CdRe;
            Skill4CdRe = attr.skill4CdRe;

            DefIgnore = attr.defIgnore;
            MpRecover = attr.mpRecover;
            MpBurn = attr.mpBurn;
            Revenge = attr.revenge;
            Combo = attr.combo;
            HurtP = attr.hurtP;
            HurtM = attr.hurtM;
            Hurt = attr.hurt;
            HurtFinal = attr.hurtFinal;
            Speed = attr.speed;
            AttSpeed = attr.attSpeed;

            RatioFireWall = attr.ratioFireWall;
            RatioThunder = attr.ratioThunder;
            RatioIceFrost = attr.ratioIceFrost;
            HurtFireWall = attr.hurtFireWall;
            HurtThunder = attr.hurtThunder;
            HurtIceFrost = attr.hurtIceFrost;
            CritHurt = attr.critHurt;
            DefVertigo = attr.defVertigo;
            Vertigo = attr.vertigo;
            Silence = attr.silence;
            DefSilence = attr.defSilence;
            Charm = attr.charm;
            DefCharm = attr.defCharm;
            Freeze = attr.freeze;
            DefFreeze = attr.defFreeze;
            DefFireWall = attr.defFireWall;
            DefThunder = attr.defThunder;
            DefIceFrost = attr.defIceFrost;

            FightPoint = attr.fightPoint;

            SkillHurtRate = attr.skillHurtRate;
            HurtAddPerP = attr.hurtAddP;
            HurtAddPerM = attr.hurtAddM;

            HurtReFireWall = attr.hurtReFireWall;
            HurtReThunder = attr.hurtReThunder;
            HurtReIceFrost = attr.hurtReIceFrost;

            DefMin = attr.defMin;
            DefMax = attr.defMax;
            Force = attr.force;
            // Written after Force. Both setters raise forceUpdated.
            CurForce = attr.forceCur;
            ForceExempt = attr.forceExempt;
            ForceRestore = attr.forceRestore;
            CritUtter = attr.critUtter;

            SetAttrById(PropertyConst.slow, attr.slow);
            SetAttrById(PropertyConst.slow_def, attr.defSlow);

            SetAttrById(PropertyConst.weak, attr.weak);
            SetAttrById(PropertyConst.weak_def, attr.defWeak);

            SetAttrById(PropertyConst.armorBreak, attr.armorBreak);
            SetAttrById(PropertyConst.armorBreak_def, attr.defArmorBreak);

            SetAttrById(PropertyConst.restrain, attr.restrain);
            SetAttrById(PropertyConst.def_restrain, attr.defRestrain);

            SetAttrById(PropertyConst.blind, attr.blind);
            SetAttrById(PropertyConst.blind_def, attr.defBlind);

            SetAttrById(PropertyConst.chain, attr.chain);
            SetAttrById(PropertyConst.chain_def, attr.defChain);

            SetAttrById(PropertyConst.distube, attr.distube);
            SetAttrById(PropertyConst.distube_def, attr.defDistube);

            SetAttrById(PropertyConst.pierce, attr.pierce);
            SetAttrById(PropertyConst.pierce_def, attr.defPierce);

            SetAttrById(PropertyConst.paralyze, attr.paralyze);
            SetAttrById(PropertyConst.paralyze_def, attr.defParalyze);

            SetAttrById(PropertyConst.sleep, attr.sleep);
            SetAttrById(PropertyConst.sleep_def, attr.defSleep);

            SetAttrById(PropertyConst.immobilize, attr.immobilize);
            SetAttrById(PropertyConst.immobilize_def, attr.defImmobilize);

            SetAttrById(PropertyConst.disarm, attr.disarm);
            SetAttrById(PropertyConst.def_disarm, attr.defDisarm);

            SetAttrById(PropertyConst.suppress, attr.suppress);
            SetAttrById(PropertyConst.suppress_def, attr.defSuppress);

            SetAttrById(PropertyConst.curse, attr.curse);
            SetAttrById(PropertyConst.def_curse, attr.defCurse);

            SetAttrById(PropertyConst.no_heal, attr.noHeal);
            SetAttrById(PropertyConst.def_no_heal, attr.defNoHeal);

            SetAttrById(PropertyConst.wound, attr.wound);
            SetAttrById(PropertyConst.def_wound, attr.defWound);

            SetAttrById(PropertyConst.spellBreak, attr.spellBreak);
            SetAttrById(PropertyConst.def_spell_break, attr.defSpellBreak);

            SetAttrById(PropertyConst.seal, attr.seal);
            SetAttrById(PropertyConst.def_seal, attr.defSeal);

            SetAttrById(PropertyConst.cut, attr.cut);
            SetAttrById(PropertyConst.def_cut, attr.defCut);

            SetAttrById(PropertyConst.burn, attr.burn);
            SetAttrById(PropertyConst.def_burn, attr.defBurn);

            SetAttrById(PropertyConst.poison, attr.poison);
            SetAttrById(PropertyConst.def_poison, attr.defPoison);

            // These six keys were already written through their properties above with the same
            // values. The second write changes nothing and does not raise forceUpdated again.
            SetAttrById(PropertyConst.def_min, attr.defMin);
            SetAttrById(PropertyConst.def_max, attr.defMax);
            SetAttrById(PropertyConst.force, attr.force);
            SetAttrById(PropertyConst.force_exempt, attr.forceExempt);
            SetAttrById(PropertyConst.force_restore, attr.forceRestore);
            SetAttrById(PropertyConst.crit_utter, attr.critUtter);

            SetAttrById(PropertyConst.boss_hit, attr.bossHit);              // boss命中加成
            SetAttrById(PropertyConst.suck_blood, attr.suckBlood);          // 吸血概率
            SetAttrById(PropertyConst.reflect, attr.reflect);               // 物理反射
            SetAttrById(PropertyConst.medicines_add, attr.medicinesAdd);    // 恢复概率
            SetAttrById(PropertyConst.job1_skill1_add, attr.jobSkill1Add);  // 战士技能1增加
            SetAttrById(PropertyConst.job1_skill2_add, attr.jobSkill2Add);  // 战士技能2增加
            SetAttrById(PropertyConst.job1_skill3_add, attr.jobSkill3Add);  // 战士技能3增加
            SetAttrById(PropertyConst.job1_skill4_add, attr.jobSkill4Add);  // 战士技能4增加
            SetAttrById(PropertyConst.att_max_pro, attr.attMaxPro);         // 血最大值万分比

            SetAttrById(PropertyConst.ahurt, attr.ahurt);                           // 伤害增加（万份比）
            SetAttrById(PropertyConst.hurt_reduce, attr.hurtReduce);                // 伤害减免（万份比）
            SetAttrById(PropertyConst.job1_ahurt_reduce, attr.job1AhurtReduce);     // 对战士伤害减免（万份比）
            SetAttrById(PropertyConst.job2_ahurt_reduce, attr.job2AhurtReduce);     // 对刺客伤害减免（万份比）
            SetAttrById(PropertyConst.job3_ahurt_reduce, attr.job3AhurtReduce);     // 对法师伤害减免（万份比）
            SetAttrById(PropertyConst.job1_ahurt, attr.job1Ahurt);                  // 对战士伤害增加（万份比）
            SetAttrById(PropertyConst.job2_ahurt, attr.job2Ahurt);                  // 对刺客伤害增加（万份比）
            SetAttrById(PropertyConst.job3_ahurt, attr.job3Ahurt);                  // 对法师伤害增加（万份比）
            SetAttrById(PropertyConst.recover, attr.recover);                       // 恢复值
            SetAttrById(PropertyConst.basaker, attr.basaker);                       // 狂战者buff

            SetAttrById(PropertyConst.shield, attr.shield);                         // 物理盾
            SetAttrById(PropertyConst.charge_shiv, attr.chargeShiv);                // 攻击者反击
            SetAttrById(PropertyConst.hp_per, attr.hpPer);                          // 被攻击时有概率反弹自己的生命值百分比
            SetAttrById(PropertyConst.att_min_per, attr.attMinPer);                 // 是否允许攻击上限修改
            SetAttrById(PropertyConst.att_max_per, attr.attMaxPer);                 // 是否允许攻击下限修改
            SetAttrById(PropertyConst.def_min_per, attr.defMinPer);                 // 是否允许格挡下限修改
            SetAttrById(PropertyConst.def_max_per, attr.defMaxPer);                 // 是否允许格挡上限修改
            SetAttrById(PropertyConst.mp_per, attr.mpPer);                          // 法力消耗恢复

            SetAttrById(PropertyConst.suck_blood_per, attr.suckBloodPer);           // 生命吸取恢复
            SetAttrById(PropertyConst.recover_hp, attr.recoverHp);                  // 生命恢复
            SetAttrById(PropertyConst.recover_mp, attr.recoverMp);                  // 魔法恢复
            SetAttrById(PropertyConst.charge_soft, attr.chargeSoft);                // 物理反弹
            SetAttrById(PropertyConst.easily_hurt, attr.easilyHurt);                // 伤害减免增益效果
            SetAttrById(PropertyConst.ahurt_g, attr.ahurtG);                        // 增量（所有伤害都增加）
            SetAttrById(PropertyConst.rhurt_g, attr.rhurtG);                        // 减量（所有伤害都减少）
            SetAttrById(PropertyConst.rhurt, attr.rhurt);                           // 除了对BOSS和精英怪外所有目标的伤害浮动

            SetAttrById(PropertyConst.boss_ahurt_reduce, attr.bossAhurtReduce);     // 对BOSS减免伤害类型-万分比
            SetAttrById(PropertyConst.boss_ahurt, attr.bossAhurt);                  // 对BOSS增加伤害类型-万分比
            SetAttrById(PropertyConst.elite_ahurt_reduce, attr.eliteAhurtReduce);   // 对精英怪减免伤害类型-万分比
            SetAttrById(PropertyConst.mon_ahurt_reduce, attr.monAhurtReduce);       // 对怪物减免伤害类型-万分比
            SetAttrById(PropertyConst.pvp_ahurt_reduce, attr.pvpAhurtReduce);       // 对PVP 减免伤害类型-万分比
            SetAttrById(PropertyConst.pve_ahurt_reduce, attr.pveAhurtReduce);       // 对PVE 减免伤害类型-万分比
            SetAttrById(PropertyConst.elite_ahurt, attr.eliteAhurt);                // 对精英怪增加伤害类型-万分比
            SetAttrById(PropertyConst.mon_ahurt, attr.monAhurt);                    // 对怪物增加伤害类型-万分比
            SetAttrById(PropertyConst.pvp_ahurt, attr.pvpAhurt);                    // 对PVP 增加伤害类型-万分比
            SetAttrById(PropertyConst.pve_ahurt, attr.pveAhurt);                    // 对PVE 增加伤害类型-万分比

            SetAttrById(PropertyConst.rage_probability, attr.rageProbability);          // 气血几率 
            SetAttrById(PropertyConst.rage_resistance, attr.rageResistance);            // 气血抵挡几率
            SetAttrById(PropertyConst.rage_ahurt, attr.rageAhurt);                      // 气血伤害增加
            SetAttrById(PropertyConst.rage_ahurt_resistance, attr.rageAhurtResistance);// 气血伤害抵挡
            SetAttrById(PropertyConst.death_probability, attr.deathProbability);        // 死亡伤害几率
            SetAttrById(PropertyConst.death_resistance, attr.deathResistance);          // 死亡伤害抵挡
            SetAttrById(PropertyConst.death_ahurt, attr.deathAhurt);                    // 死亡伤害增加
            SetAttrById(PropertyConst.death_ahurt_resistance, attr.deathAhurtResistance);// 死亡伤害抵挡

            SetAttrById(PropertyConst.revenge_per, attr.revengePer);    // 回击几率
            SetAttrById(PropertyConst.combo_per, attr.comboPer);        // 连击几率
            SetAttrById(PropertyConst.crit_hurt_per, attr.critHurtPer);     // 暴击几率
            SetAttrById(PropertyConst.death_ahurt_per, attr.deathAhurtPer); // 死亡伤害几率
            SetAttrById(PropertyConst.rage_ahurt_per, attr.rageAhurtPer);   // 气血伤害几率

            SetAttrById(PropertyConst.resist_rate, attr.resistRate);    // 抵抗率
        }

        /// <summary>
        /// Each int is cast to uint, so -1 becomes 4294967295, and the value is then widened to
        /// ulong. The key is a PropertyConst, so the PropertyConst overload is used. att_max and
        /// att_min are then stored as keys of their own and are not copied to the physical and
        /// magic keys.
        /// </summary>
        public void setAttrByDict(Dictionary<PropertyConst, int> dic)
        {
            foreach (var key in dic.Keys)
            {
                SetAttrById(key, (uint)dic[key]);
            }
        }

        /// <summary>
        /// 用另一个BaseRoleVo赋予该属性集
        /// </summary>
        /// <param name="attr">需要赋值给本属性集的另一个BaseRoleVo</param>
        /// <param name="setCurHpMp">是否给 血量和怒气 赋值</param>
        public void setAttr(BaseRoleVo attr, bool setCurHpMp = false)
        {
            // Copies every key that the source has. Keys present only in this object keep their
            // own values. hp_cur and mp_cur are skipped unless setCurHpMp is true. Level, AttType
            // and HurtResist live outside the dictionary and are not copied.
            foreach (var key in attr._allAtts.Keys)
            {
                if (!setCurHpMp)
                {
                    if (key == PropertyConst.hp_cur || key == PropertyConst.mp_cur) continue;
                }
                SetAttrById(key, attr._allAtts[key].Value);
            }
            // Fight point is held outside the dictionary, so it is copied separately.
            FightPoint = attr.FightPoint;
        }
        /// <summary>
        /// 用另一个BaseRoleVo赋予该属性集,所有属性直接递加
        /// </summary>
        /// <param name="attr">需要赋值给本属性集的另一个BaseRoleVo</param>
        public void setAttrByAdd(BaseRoleVo attr)
        {
            // Adds the source value to this object's value for each key. For example, hp 1000 plus
            // hp 200 gives 1200. Current HP and MP are always skipped. A missing key on this side
            // starts from 0, and ulong addition wraps on overflow.
            foreach (var key in attr._allAtts.Keys)
            {
                if (key == PropertyConst.hp_cur || key == PropertyConst.mp_cur) continue;
                SetAttrById(key, GetAttrValueById(key) + attr._allAtts[key].Value);
            }
            // Fight point is summed separately, because it is not in the dictionary.
            FightPoint += attr.FightPoint;
        }

        /// <summary>
        /// 除比率
        /// </summary>
        /// <param name="ratio">除2 就传0.5</param>
        /// <param name="notHp">是否不包含hp 0 包含， 1 不包含</param>
        public void setAttrWithDiv(float ratio, bool notHp = false)
        {
            // Scales this object's own values in place, reading and writing the same dictionary.
            setAttrWithDiv(this, ratio, notHp);
        }

        /// <summary>
        /// 除比率
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="ratio">除2 就传0.5</param>
        /// <param name="notHp">是否不包含hp 0 包含， 1 不包含</param>
        public void setAttrWithDiv(BaseRoleVo attr, float ratio, bool notHp = false)
        {
            // Keys come from attr but the results are written to this object. Each value is
            // multiplied by ratio and truncated to uint: 1000 with ratio 0.5 gives 500, and with
            // ratio 2 gives 2000. With notHp only hp and hp_cur are skipped; mp and mp_cur are still
            // scaled.
            foreach (var key in attr._allAtts.Keys)
            {
                if (notHp)
                {
                    if (key == PropertyConst.hp_cur || key == PropertyConst.hp)
                        continue;
                }

                // The product is computed in float, which holds integers exactly only up to
                // 16777216, so larger values may round before the uint cast.
                var val = (uint)(attr._allAtts[key].Value * ratio);
                SetAttrById(key, val);
            }
        }
        /// <summary>
        /// 设置HP和MP等于当前最大值
        /// </summary>
        public void resetHpMp()
        {
            // Copies the current maximums. A maximum that was never set reads as 0, so the current
            // value becomes 0 too.
            CurHp = Hp;
            CurMp = Mp;
        }

        /// <summary>
        /// Adds the signed fixed amount first, then scales by percent in ten-thousandths. For
        /// example, 1000 plus 200 gives 1200, and percent 500 makes it 1200 × 1.05 = 1260. A
        /// percent of 0 skips the float multiply, so the result stays exact.
        /// </summary>
        private static ulong AddAndMul(ulong val, int add, int percent)
        {
            val = (ulong)((long)val + add);

            if (percent != 0)
            {
                val = (ulong)(val * (1f + percent / 10000f));
            }

            return val;
        }

        /// <summary>
        /// Uses the int overloads, so an att_max or att_min type is also spread to the physical and
        /// magic keys. The base value is read from the att_max or att_min key itself.
        /// </summary>
        public void AddAttrById(int type, int data_per, int data_fixed)
        {
            var val = GetAttrValueById(type);
            SetAttrById(type, AddAndMul(val, data_fixed, data_per));
        }

        /// <summary>
        /// Int entry point for raw attribute ids. For att_max, it first writes the same value to
        /// att_p_max and att_m_max, and for att_min to att_p_min and att_m_min. For example,
        /// att_max 500 sets att_p_max, att_m_max and att_max to 500.
        /// </summary>
        public void SetAttrById(int type, ulong value)
        {
            PropertyConst key = (PropertyConst)type;

            switch (key)
            {
                case PropertyConst.att_max:
                    // These calls use the PropertyConst overload, so they do not fan out again.
                    SetAttrById(PropertyConst.att_p_max, value);
                    SetAttrById(PropertyConst.att_m_max, value);
                    break;
                case PropertyConst.att_min:
                    SetAttrById(PropertyConst.att_p_min, value);
                    SetAttrById(PropertyConst.att_m_min, value);
                    break;
            }

            // The original key is always stored too, including after a fan-out.
            SetAttrById(key, value);
        }

        /// <summary>
        /// Updates the existing UlongMixer in place, or adds a new one on first write. This never
        /// removes a key, even when the value is 0.
        /// </summary>
        public void SetAttrById(PropertyConst type, ulong value)
        {
            UlongMixer data = null;
            if (_allAtts.TryGetValue(type, out data))
            {
                data.Value = value;
            }
            else
            {
                _allAtts.Add(type, new UlongMixer(value));
            }
        }

        public ulong GetAttrValueById(int type)
        {
            PropertyConst key = (PropertyConst)type;
            return GetAttrValueById(key);
        }

        /// <summary>
        /// A key that was never set reads as 0. That is why unset attributes, and isDie on a new
        /// object, behave as zero.
        /// </summary>
        public ulong GetAttrValueById(PropertyConst type)
        {
            UlongMixer data = null;
            if (_allAtts.TryGetValue(type, out data))
            {
                return data.Value;
            }
            return 0;
        }

        /// <summary>
        /// <para>技能列表</para>
        /// <para>技能列表有上下序列，必须 skill% 10</para>
        /// <para>not Null</para>
        /// </summary>
        public List<uint> refineSkills
        {
            get { return _refineSkills; }
            set { _refineSkills = value; }
        }

        public delegate void MeMonsterDataUpateHandler(int code);

        public Vector3 PointPos
        {
            get
            {
                return GetPointPos();
            }
        }

        private Vector3 GetPointPos()
        {
            return pos;
        }

        /// <summary>
        /// Public multicast delegate that DataUpdate calls. Subscribers are added and removed
        /// directly on this field.
        /// </summary>
        public MeMonsterDataUpateHandler DataUpdatedHandler;

        /// <summary>A role's display is an ActionDisplay (buff effects and speed live there).</summary>
        public new com.u3d.bases.display.ActionDisplay Owner { get { return base.Owner as com.u3d.bases.display.ActionDisplay; } set { base.Owner = value; } }

        /// <summary>
        /// 1 means no scale buff is active. AddBuff sets it and removeBuff puts it back to 1. While
        /// it is not 1, a second scale buff is stored, but its scaling is not applied.
        /// </summary>
        private float modeScale = 1f;
        /// <summary>
        /// Vector3.zero means the original scale has not been captured. AddBuff captures it once,
        /// and removeBuff restores to it.
        /// </summary>
        private Vector3 modeOriginScale = Vector3.zero;
    }
}
