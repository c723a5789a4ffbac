/*
 * Client-side model for the blood feature. It keeps the server's blood state: level, exp, owned
 * souls, talent levels and exp, equipped goods, and per-position enhance and evolve levels. It
 * joins that state with config tables read through BaseDataMgr, and it derives the red-dot flags
 * that ShowTips combines. Each UpdateXxx handler is fed by one server message. It replaces or
 * merges its slice of state, usually recomputes the related tip flags, and calls DataUpdate with
 * one of the event codes so listeners know what changed. curBlood and nextBlood must be set by
 * UpdateInfo or UpdateUpLevel before the exp, level and soul checks are read, because those checks
 * dereference them. The enhance check is cached and only rebuilt after NeedCheckStren has been
 * set.
 */
namespace Assets.Scripts.com.game.module.Blood {
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using com.game.module.BloodRuin;
    using global::com.game.module.main;
    using global::com.game.module.test;
    using global::com.game.vo;
    using Com.Game.Module.Role;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Reached through Singleton&lt;BloodMode&gt;.Instance; several methods below also call back
    /// into that singleton instead of this.
    /// </summary>
    public class BloodMode : BaseMode<BloodMode>
    {
        /// <summary>
        /// Goods equipped in the blood repository. UpdateEquipsInfo and DelectEquip re-sort it by
        /// PGoods.id after every change. Merges match entries by PGoods.pos.
        /// </summary>
        public List<PGoods> equipList = new List<PGoods>();
        /// <summary>
        /// One entry per talent type: key is the type (a multiple of 100), val is the talent level,
        /// and the type field holds the talent exp, as UpdateTalentUpLevel writes it.
        /// </summary>
        public List<PKvt> posseseedTalentList = new List<PKvt>();
        /// <summary>
        /// Equipment slots scanned by IsBloodPos and by the CanStren recompute. The eight values
        /// skip 7 and 9.
        /// </summary>
        public int[] BLOOD_POS = new int[] { 1, 2, 3, 4, 5, 6, 8, 10 };
        /// <summary>
        /// Positions found enhanceable by the last CanStren recompute; CanStenByPos reads it.
        /// </summary>
        private List<byte> CanStrenPos = new List<byte>();

        /// <summary>
        /// Event codes passed to DataUpdate so listeners can tell which slice changed. BLOOD_SKILL
        /// further down continues the series with 12.
        /// </summary>
        public const int INFO = 1;
        public const int UPLEVEL = 2;
        public const int EXP = 3;
        public const int SOULINFO = 4;
        public const int SOULUSE = 5;
        public const int TALENTINFO = 6;
        public const int TALENTUPLEVEL = 7;
        public const int TALENTEXP = 8;
        public const int BLOOD_EXPINFO = 9;
        public const int BLOOD_EXCHANGE = 10;
        public const int BLOOD_EQUIPT = 11;
        /// <summary>
        /// CheckBloodTip sets this flag, and CanUpgradeBlood returns it. showTalentTip comes from
        /// CheckTalentTip, and showTalentSkillTip from CanUpdateTalentSkill(-1).
        /// </summary>
        public bool showBloodsTip;
        public bool showTalentTip;
        public bool showTalentSkillTip;
        /// <summary>
        /// Current blood exp, compared with nextBlood.b_exp by isExpEnough.
        /// </summary>
        public ulong exp;
        /// <summary>
        /// Config row for the current level; nextBlood is the row for level + 1 and is null once
        /// the level is the highest in the table.
        /// </summary>
        public SysBlood curBlood;
        public SysBlood nextBlood;
        /// <summary>
        /// Built by UpdateInfo, UpdateUpLevel and UpdateSoulUse while isTempState holds. It takes
        /// the next row's l_level, name and icon, with s_level and soul at 0, and the current row's
        /// attribute. Otherwise it keeps its last value.
        /// </summary>
        public SysBlood tempBlood;
        /// <summary>
        /// Lazy cache of every SysBlood row, filled on first read of BloodList.
        /// </summary>
        private List<SysBlood> bloodList;
        /// <summary>
        /// Lazy cache of all soul rows; the two lists after it hold the rows of type 1 and type 2,
        /// each built once from this one.
        /// </summary>
        public List<SysBloodSoul> bloodSoulList;
        public List<SysBloodSoul> bloodSoulList1;
        public List<SysBloodSoul> bloodSoulList2;
        /// <summary>
        /// Soul ids the player owns, replaced as a whole by UpdateSoulInfo and null until that
        /// first message arrives.
        /// </summary>
        public List<uint> posseseedSoulList;
        public uint soulId;
        /// <summary>
        /// Item id to count pairs; UpdateTalentInfo replaces it and UpdateTalentExp merges into it
        /// by key.
        /// </summary>
        public List<PKeyValue> expList;
        //兑换信息
        public List<PKeyValue> expExchangeList;
        /// <summary>
        /// Distinct talent types from the SysBloodTalent table, cached by GetTalentTypes on first
        /// use.
        /// </summary>
        private List<uint> talentTypes;
        /// <summary>
        /// Only while this is true does UpdateSoulUse rebuild tempBlood.
        /// </summary>
        public bool sendingSpecialUse;
        public const int BLOOD_SKILL = 12;

        /// <summary>
        /// Returns 0 until curBlood is set, so unlock checks made before the first info message
        /// compare against level 0.
        /// </summary>
        public uint CurLevel
        {
            get
            {
                if (this.curBlood != null)
                {
                    return this.curBlood.level;
                }
                return 0;
            }
        }

        /// <summary>
        /// Flattens the player's cultivated skill groups with keys 1 to 4 into (key, skill id)
        /// pairs, rebuilt on every read. Example: group key 2 with list [a, b] yields (2, a) and
        /// (2, b); a group with key 5 is skipped.
        /// </summary>
        private List<PKeyValue> bloodSkillList
        {
            get
            {
                List<PKeyValue> list = new List<PKeyValue>();
                for (int i = 0; i < MeVo.instance.cultivateSkill.Count; i++)
                {
                    if (((MeVo.instance.cultivateSkill[i].key != 1) && (MeVo.instance.cultivateSkill[i].key != 2)) && ((MeVo.instance.cultivateSkill[i].key != 3) && (MeVo.instance.cultivateSkill[i].key != 4)))
                    {
                        continue;
                    }
                    for (int j = 0; j < MeVo.instance.cultivateSkill[i].list.Count; j++)
                    {
                        PKeyValue item = new PKeyValue();
                        item.key = MeVo.instance.cultivateSkill[i].key;
                        item.val = MeVo.instance.cultivateSkill[i].list[j];
                        list.Add(item);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Dereferences nextBlood, so read it only after checking isbloodMax; CheckBloodTip tests
        /// for null first.
        /// </summary>
        public bool isExpEnough
        {
            get
            {
                return (this.exp >= this.nextBlood.b_exp);
            }
        }

        /// <summary>
        /// Compares the player's role level with the level the next blood row requires; it also
        /// needs a non-null nextBlood.
        /// </summary>
        public bool isLevelEnough
        {
            get
            {
                return (MeVo.instance.Level >= this.nextBlood.r_level);
            }
        }

        public List<SysBlood> BloodList
        {
            get
            {
                if (this.bloodList == null)
                {
                    this.bloodList = BaseDataMgr.instance.GetDataListByType<SysBlood>();
                }
                return this.bloodList;
            }
        }
        
        /// <summary>
        /// A position with a SysBloodActivate row is open only once BloodRuinMode reports that
        /// row's id as passed; a position without a row is always open.
        /// </summary>
        public bool IsEquipPosOpened(byte pos)
        {
            var vo = BaseDataMgr.instance.GetDataById<SysBloodActivate>(pos);

            if (vo != null)//非基础位置
            {
                return Singleton<BloodRuinMode>.Instance.IsPassed(vo.id);
            }

            return true;
        }
 
        /// <summary>
        /// The talent type is the skill subtype times 100, e.g. subtype 3 gives 300, the key stored
        /// in posseseedTalentList. The skill passes when its lvl is at most that talent's level and
        /// the bag holds the first consume entry's count of its item. Only consume[0] is checked.
        /// </summary>
        public bool CheckActiveCondition(SysSkillBaseVo vo)
        {
            var skillLvl = vo.lvl;
            var curLvlInfo = this.GetCurTalentVo((uint)vo.subtype * 100);

            var resultCheck = skillLvl <= curLvlInfo.curLvl;

            if (resultCheck == false)
            {
                // 等级不满足
                return false;
            }

            // 道具是否满足?
            resultCheck = Singleton<GoodsMode>.Instance.IsEnough(vo.consume[0][0], (int)vo.consume[0][1]);
            return resultCheck;
        }
        /// <summary>
        /// 是否可以激活，不消耗道具模式
        /// </summary>
        public bool CheckActiveConditionNoCostItem(SysSkillBaseVo vo)
        {
            var skillLvl = vo.lvl;
            var curLvlInfo = this.GetCurTalentVo((uint)vo.subtype * 100);

            var resultCheck = skillLvl <= curLvlInfo.curLvl;

            if (resultCheck == false)
            {
                // 等级不满足
                return false;
            }

            // 道具是否满足?
            resultCheck = Singleton<GoodsMode>.Instance.IsEnough(vo.consume[0][0], (int)vo.consume[0][1]);
            return !resultCheck;
        }

        /// <summary>
        /// A skill whose next is 0 has no further level and never qualifies. Otherwise it needs the
        /// same talent-level and first-item checks as CheckActiveCondition.
        /// </summary>
        public bool CheckStudyCondition(BloodSkillVo vo) 
        {
            if (vo.skill.next == 0)
            {
                return false;
            }
            var result = false;
            var curLvlInfo = this.GetCurTalentVo((uint)vo.skill.subtype * 100);
            var skillLvl = vo.skill.lvl;
            result = skillLvl <= curLvlInfo.curLvl && Singleton<GoodsMode>.Instance.IsEnough(vo.skill.consume[0][0], (int)vo.skill.consume[0][1]);
            return result;
        }

        /// <summary>
        /// True when there is no row for level + 1, which also covers the state before any info
        /// message.
        /// </summary>
        public bool isbloodMax
        {
            get
            {
                return (this.nextBlood == null);
            }
        }

        public List<SysBloodSoul> BloodSoulList
        {
            get
            {
                if (this.bloodSoulList == null)
                {
                    this.bloodSoulList = BaseDataMgr.instance.GetDataListByType<SysBloodSoul>();
                }
                return this.bloodSoulList;
            }
        }

        
        /// <summary>
        /// Returns an active BloodSkillVo only when the player has cultivated skillId under group
        /// key type. The stored type is scaled to type * 100 to match the talent keys. Returns null
        /// when no such pair exists.
        /// </summary>
        public BloodSkillVo GetBloodSkillVo(uint type, uint skillId)
        {

            if (this.bloodSkillList != null)
            {
                var skill = this.bloodSkillList.Find((o) => { return o.key == type && o.val == skillId; });

                if (skill != null)
                {

                    var info = new BloodSkillVo()
                    {
                        isActive = true,
                        id = skill.val,
                        skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId),
                        type = type * 100
                    };
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on the unique PGoods.id, not the goods template id.
        /// </summary>
        public bool IsEquiped(uint uid)
        {
            if (equipList != null)
            {
                foreach (var equip in equipList)
                {
                    if (equip.id == uid)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Sums equip[0].fightPoint over the equipped list, or over RoleMode's otherBloodList when
        /// isOther is set. A stored value of 0 is recomputed from the goods id. Example: 1200 plus
        /// a 0 that recomputes to 800 gives 2000. Each PGoods must carry at least one equip entry.
        /// </summary>
        public uint GetAllEquipScore(bool isOther = false)
        {
            uint fp = 0;
            if (!isOther)
            {
                if (equipList != null)
                {
                    foreach (var equip in equipList)
                    {
                        var temp = equip.equip[0].fightPoint;
                        if (temp == 0)
                        {
                            //重新计算
                            temp = GoodsConst.CalcEquipFightPoint(equip.goodsId);
                        }
                        fp += temp;
                    }
                }
                   
            }
            else
            {
                List<PGoods> blood = Singleton<RoleMode>.Instance.otherBloodList;
                if (blood != null)
                {
                    foreach (var equip in blood)
                    {
                        var temp = equip.equip[0].fightPoint;
                        if (temp == 0)
                        {
                            //重新计算
                            temp = GoodsConst.CalcEquipFightPoint(equip.goodsId);
                        }
                        fp += temp;
                    }
                }
            }
               
            return fp;

        }


        /// <summary>
        /// The score is taken before the merge so the change can be reported afterwards. Messages
        /// for other repositories are ignored. With existing equipment, each incoming item first
        /// removes the entry at its pos; it is re-added only if its count is non-zero, so count 0
        /// means the slot was emptied. An empty list takes the message as is.
        /// </summary>
        public void UpdateEquipsInfo(List<PGoods> equipsInfo, byte repos)
        {
            ulong lastScore = this.GetAllEquipScore();
            if (repos != GoodsConst.REPOS_BLOOD)
            {
                return;
            }
            NeedCheckStren = true;
            if (this.equipList.Count > 0)
            {
                foreach (var equip in equipsInfo)
                {
                    var exist = this.equipList.Find((PGoods g) => { return g.pos == equip.pos; });
                    if (exist != null)
                    {                       
                        this.equipList.Remove(exist);                        
                    }
                    if (equip.count != 0)
                    {
                        this.equipList.Add(equip);
                    }                   
                }
            }
            else
            {
                this.equipList.AddRange(equipsInfo);
            }

            // Sorting here and in DelectEquip keeps equipList ordered by unique id after every
            // change.
            this.equipList.Sort(CompareByIdFunc);
            this.DataUpdate(BLOOD_EQUIPT);

            ulong newScore = this.GetAllEquipScore();
            // Fight-point listeners hear about the change only when the summed score actually
            // moved.
            if (lastScore != newScore)
            {
                Singleton<BossRemindControl>.Instance.OnFightPointChange(lastScore, newScore);
            }
        }

        /// <summary>
        /// Removes every equipped item whose unique id is in list, then re-sorts, notifies and
        /// reports any score change, as UpdateEquipsInfo does.
        /// </summary>
        public void DelectEquip(byte type, List<uint> list)
        {
            ulong lastScore = this.GetAllEquipScore();
            if (type != GoodsConst.REPOS_BLOOD)
            {
                return;
            }
            // Walking backwards lets RemoveAt drop items without skipping the element that slides
            // into the freed index.
            for (int i = this.equipList.Count - 1; i >= 0; i--)
            {
                if (list.Contains(this.equipList[i].id))
                {
                    this.equipList.RemoveAt(i);
                }
            }
            NeedCheckStren = true;
            this.equipList.Sort(CompareByIdFunc);
            this.DataUpdate(BLOOD_EQUIPT);

            ulong newScore = this.GetAllEquipScore();
            if(lastScore != newScore)
            {
                Singleton<BossRemindControl>.Instance.OnFightPointChange(lastScore, newScore);
            }           
        }

        //检查是否存在pos位置grade阶中装备
        public bool HasEquip(uint pos, int grade)
        {
            // Each equipped goods id is looked up in the SysEquipVo table and dereferenced
            // directly, so every equipped item needs a config row.
            foreach (var equip in this.equipList)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                if (vo.pos == pos && vo.grade == grade)
                    return true;
            }
            return false;
        }

        //检查当前几件装备为grade阶
        public int GetSuitNum(int grade, List<uint> pos)
        {
            // Counts equipped items whose config grade equals grade and whose config pos is in
            // pos. Example: grade 5, pos [1,2,3], and grade-5 items at 1 and 4 give 1.
            int num = 0;
            foreach (var equip in this.equipList)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                if (vo.grade == grade && pos.Contains((uint)vo.pos))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Matches the slot from the equipment config via VoUtils.GetEquiptVo, whereas CanStren and
        /// UpdateEquipsInfo match on PGoods.pos.
        /// </summary>
        public PGoods getBloodEquipByPos(int pos)
        {
            for (var i = 0; i < equipList.Count; i++)
            {
                if (VoUtils.GetEquiptVo(equipList[i]).pos == pos)
                {
                    return  equipList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Ascending order by unique id. Explicit comparisons keep it correct for any uint ids,
        /// where subtracting them could wrap.
        /// </summary>
        public int CompareByIdFunc(PGoods left, PGoods right)
        {
            if (left.id > right.id)
            {
                return 1;
            }
            else if (left.id < right.id)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Returns false before UpdateSoulInfo has supplied the owned list.
        /// </summary>
        public bool HaveBlood(uint bloodId)
        {
            if (this.posseseedSoulList == null)
                return false;
            return this.posseseedSoulList.Contains(bloodId);
        }

        /// <summary>
        /// The getter is always computed from the blood, talent-skill and talent checks; the setter
        /// only stores into the base, and this getter never reads that stored value.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return this.CanUpgradeBlood() || this.showTalentSkillTip || this.CanUpgradeTalent();
            }
            set
            {
                base.ShowTips = value;
            }
        }

        /// <summary>
        /// Returns the flag cached by CheckBloodTip, so it changes only when an info, level-up or
        /// exp message triggers that recompute.
        /// </summary>
        public bool CanUpgradeBlood()
        {
            // checking opening level limit for blood upgrade remind
            if (!OpenLevelLimitManager.CheckOpenState(410))
            {
                return false;
            }
            return showBloodsTip;
        }

        /// <summary>
        /// 是否可以继续升级技能
        /// </summary>
        /// <param name="goodsid"></param>
        /// <returns></returns>
        public bool CanUpdateTalentSkillByCostGoodsId(uint goodsid)
        {
            var list = new List<BloodSkillVo>();
            list.AddRange(this.GetBloodSkillList(100));
            list.AddRange(this.GetBloodSkillList(200));
            list.AddRange(this.GetBloodSkillList(300));
            list.AddRange(this.GetBloodSkillList(400));
            if (list == null)
            {
                return false;
            }
            for (var i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item.skill.consume.Length <= 0)
                {
                    continue;
                }
                if (item.skill.consume[0][0] != goodsid)
                {
                    continue;
                }
                // 还有此技能
                if (item.isActive == false)
                {
                    // 没有激活此技能
                    if (this.CheckActiveConditionNoCostItem(item.skill))
                    {
                        return true;
                    }
                }
                else if (this.CheckStudyCondition(item))
                {
                    return true;
                }
                break;
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first skill that can be activated or studied, in type order 100,
        /// 200, 300, 400 when type is -1. Only the -1 call updates showTalentSkillTip, which is
        /// also gated by open state 434, while the return value is not.
        /// </summary>
        public bool CanUpdateTalentSkill(int type = -1)
        {
            var list = new List<BloodSkillVo>();
            if (type == -1)//-1 为全部
            {
                list.AddRange(Singleton<BloodMode>.Instance.GetBloodSkillList(100));
                list.AddRange(Singleton<BloodMode>.Instance.GetBloodSkillList(200));
                list.AddRange(Singleton<BloodMode>.Instance.GetBloodSkillList(300));
                list.AddRange(Singleton<BloodMode>.Instance.GetBloodSkillList(400));
            }
            else
            {
                list.AddRange(Singleton<BloodMode>.Instance.GetBloodSkillList(type));                
            }

            for (int i = 0; i < list.Count; i++)
            {
                BloodSkillVo item = list[i];
                if (item.isActive == false)
                {
                    if (Singleton<BloodMode>.Instance.CheckActiveCondition(item.skill))
                    {
                        if (type == -1)
                        {
                            showTalentSkillTip = OpenLevelLimitManager.CheckOpenState(434);
                        }
                        return true;
                    }
                }
                else if (Singleton<BloodMode>.Instance.CheckStudyCondition(item))
                {
                    if (type == -1)
                    {
                        showTalentSkillTip = OpenLevelLimitManager.CheckOpenState(434);
                    }
                    return true;
                }
            }
            if (type == -1)
            {
                showTalentSkillTip = false;
            }
            return false;
        }

        /// <summary>
        /// type is a multiple of 100, and type / 100 selects the cultivated group; if several
        /// groups share that key, the last one wins. The candidate skills come from the level-1
        /// talent row. A learned id replaces a configured one when both share the digit (id / 100)
        /// % 10, e.g. 10305 and 10312 both give 3.
        /// </summary>
        public List<BloodSkillVo> GetBloodSkillList(int type)
        {
            List<uint> activeSkillList = new List<uint>();
            for (int i = 0; i < MeVo.instance.cultivateSkill.Count; i++)
            {
                if (MeVo.instance.cultivateSkill[i].key == type / 100)
                {
                    activeSkillList = MeVo.instance.cultivateSkill[i].list;
                }
            }
            var skillList = this.GetBloodTalentVo((uint)type, 1).skill;

            List<BloodSkillVo> tempList = new List<BloodSkillVo>();
            for (int i = 0; i < skillList.Length; i++)
            {
                BloodSkillVo vo = new BloodSkillVo();
                // With no match Find yields 0; if looking up 0 gives null, the else branch falls
                // back to the configured skill as inactive.
                var newSkill = activeSkillList.Find((o) => { return (o / 100) % 10 == (skillList[i] / 100) % 10; });

                var skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(newSkill);
                if (skill != null)
                {
                    vo.isActive = true;
                    vo.id = (uint)skill.id;
                    vo.skill = skill;
                    vo.exp = 0;
                    vo.type = (uint)type;
                }
                else
                {
                    skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillList[i]);
                    vo.isActive = false;
                    vo.id = (uint)skill.id;
                    vo.skill = skill;
                    vo.type = (uint)type;

                }
                tempList.Add(vo);
            }

            return tempList;
        }

        /// <summary>
        /// Because || short-circuits, when CanUpgradeTalent returns true CanUpdateTalentSkill does
        /// not run, and with -1 showTalentSkillTip keeps its earlier value.
        /// </summary>
        public bool ShowTalentHHHD(int type)
        {
            return this.CanUpgradeTalent(type) || this.CanUpdateTalentSkill(type);
        }

        /// <summary>
        /// With -1 it returns the flag cached by CheckTalentTip. A specific type is evaluated live
        /// through IsTalentShowTip if it appears in the talent table, and false otherwise.
        /// </summary>
        public bool CanUpgradeTalent(int type = -1)
        {
            if (!OpenLevelLimitManager.CheckOpenState(434))
            {
                return false;
            }

            if (type == -1)
            {
                return showTalentTip;
            }
            else
            {
                var types = GetTalentTypes();
                if (types.Contains((uint)type))
                {
                    return IsTalentShowTip((uint)type);

                }
            }
            return false;
        }
        /// <summary>
        /// Only types 1 and 2 have lists; any other type, or an index past the end, gives null.
        /// </summary>
        public SysBloodSoul GetSelectedBloodByType(int type, int index)
        {
            List<SysBloodSoul> list = null;

            if (type == 1)
            {
                list = BloodSoulList1;
            }
            else if (type == 2)
            {
                list = BloodSoulList2;
            }

            if (list != null && list.Count > index)
            {
                return list[index];
            }

            return null;
        }
        /// <summary>
        /// Filtered once from BloodSoulList and never rebuilt afterwards; BloodSoulList2 does the
        /// same for type 2.
        /// </summary>
        public List<SysBloodSoul> BloodSoulList1
        {
            get
            {
                if (this.bloodSoulList1 == null)
                {
                    this.bloodSoulList1 = new List<SysBloodSoul>();

                    foreach (var temp in BloodSoulList)
                    {
                        if (temp.type == 1)
                        {
                            this.bloodSoulList1.Add(temp);
                        }
                    }
                }
                return this.bloodSoulList1;
            }
        }
        public List<SysBloodSoul> BloodSoulList2
        {
            get
            {
                if (this.bloodSoulList2 == null)
                {
                    this.bloodSoulList2 = new List<SysBloodSoul>();

                    foreach (var temp in BloodSoulList)
                    {
                        if (temp.type == 2)
                        {
                            this.bloodSoulList2.Add(temp);
                        }
                    }
                }
                return this.bloodSoulList2;
            }
        }

        /// <summary>
        /// True only when the owned-soul list exists and is non-empty.
        /// </summary>
        public bool doIHaveSoul
        {
            get
            {
                return this.posseseedSoulList != null && this.posseseedSoulList.Count > 0;
            }
        }

        /// <summary>
        /// True when a next level exists, the current level has a soul, and that soul is owned.
        /// curBlood must be set, since its soul is read directly.
        /// </summary>
        public bool isTempState
        {
            get
            {
                return this.nextBlood != null && this.curBlood.soul != 0 &&
                    this.posseseedSoulList != null &&
                    this.posseseedSoulList.Exists((o) => { return o == this.curBlood.soul; });
            }
        }

        /// <summary>
        /// Mirrors isTempState on ownership: true when a next level exists, the current level has a
        /// soul, and that soul is not owned, including when nothing has been received yet.
        /// </summary>
        public bool amIGoingToGetNewSoul
        {
            get
            {
                return this.nextBlood != null && this.curBlood.soul != 0 &&
                    (
                    this.posseseedSoulList == null ||
                    !this.posseseedSoulList.Exists((o) => { return o == this.curBlood.soul; })
                    );
            }
        }

        /// <summary>
        /// Linear lookup by key; null when the exchange list has not arrived or has no such key.
        /// </summary>
        public PKeyValue GetBloodExpInfo(uint key)
        {
            if (this.expExchangeList == null)
            {
                return null;
            }
            foreach (var temp in this.expExchangeList)
            {
                if (temp.key == key)
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the key-0 entry is updated, and BLOOD_EXCHANGE is sent only if that entry exists.
        /// </summary>
        public void UpdateExchangeInfo(uint remain)
        {
            if (expExchangeList != null)
            {
                foreach (var temp in expExchangeList)
                {
                    if (temp.key == 0)
                    {
                        temp.val = remain;
                        DataUpdate(BLOOD_EXCHANGE);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The first call adopts the incoming list itself. Later calls replace entries with
        /// matching keys and append new ones. BLOOD_EXPINFO is raised after sorting.
        /// </summary>
        public void UpdateExpExchangeInfo(List<PKeyValue> list)
        {
            if (this.expExchangeList == null)
            {
                this.expExchangeList = list;
            }
            else
            {
                foreach (var kv in list)
                {
                    int n = this.expExchangeList.FindIndex((o) => { return o.key == kv.key; });
                    if (n != -1)//已有
                    {
                        this.expExchangeList[n] = kv;
                    }
                    else
                    {
                        this.expExchangeList.Add(kv);
                    }
                }
            }         

            // Subtracting the keys as int orders them ascending for key values that fit in an int.
            this.expExchangeList.Sort(delegate (PKeyValue a, PKeyValue b)
            {
                return (int)a.key - (int)b.key;
            });

            DataUpdate(BLOOD_EXPINFO);
        }


        /// <summary>
        /// Order matters here. exp is stored before CheckBloodTip because isExpEnough reads it.
        /// Tips and the talent-skill flag are refreshed before INFO is raised, so listeners see
        /// current flags.
        /// </summary>
        public void UpdateInfo(BloodInfoMsg_137_1 msg)
        {
            curBlood = this.GetBloodVoByLvl(msg.level);
            nextBlood = this.GetBloodVoByLvl(msg.level + 1);
            if (this.nextBlood != null && this.curBlood.soul != 0 && this.isTempState)
            {
                this.tempBlood = new SysBlood();
                this.tempBlood.l_level = this.nextBlood.l_level;
                this.tempBlood.s_level = 0;
                this.tempBlood.name = this.nextBlood.name;
                this.tempBlood.icon = this.nextBlood.icon;
                this.tempBlood.soul = 0;
                this.tempBlood.attribute = this.curBlood.attribute;
            }
            this.exp = msg.exp;
            CheckBloodTip();
            CheckTalentTip();
            this.CanUpdateTalentSkill();
            this.DataUpdate(INFO);
        }

        /// <summary>
        /// An item's config value string is parsed as the exp one unit gives, then multiplied by
        /// the bag count. Example: value "50" and 7 in the bag give 350, enough for 300. A
        /// non-numeric value makes int.Parse throw.
        /// </summary>
        public bool IsMaterialEnough(uint materialGoodsid, uint exp)
        {
            var goodCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialGoodsid);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(materialGoodsid);
            return int.Parse(itemVo.value) * goodCount >= exp;
        }

        /// <summary>
        /// Shows a tip only for an unlocked talent that still has a next level and whose required
        /// blood level is reached. Then any single material must cover the remaining exp alone;
        /// materials are not combined. Example: the next level needs 1000 with 400 held, so one
        /// material must cover 600.
        /// </summary>
        private bool IsTalentShowTip(uint type)
        {
            TalentVo curVo = this.GetCurTalentVo(type);
            if (curVo.isActive == false)
            {
                return false;
            }
            TalentVo nextVo = Singleton<BloodMode>.Instance.GetNextTalentVo(type);

            if (nextVo.isFull)
            {
                return false;
            }
            if (curBlood == null || curBlood.level < nextVo.talent.update)
            {
                return false;
            }
            for (int i = 0; i < nextVo.talent.material.Length; i++)
            {
                if (IsMaterialEnough(nextVo.talent.material[i], nextVo.talent.exp - nextVo.exp))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes the talent tip only when asked to; with false nothing changes.
        /// </summary>
        public void UpdateTalentTips(bool Update)
        {
            if (Update)
            {
                this.CheckTalentTip();
            }
        }

        /// <summary>
        /// Clears the flag first, so it stays false unless some type qualifies. The first
        /// qualifying type sets it from open state 434 and ends the scan.
        /// </summary>
        private void CheckTalentTip()
        {
            this.showTalentTip = false;
            List<uint> types = GetTalentTypes();
            foreach (var type in types)
            {
                if (IsTalentShowTip(type))
                {
                    showTalentTip = OpenLevelLimitManager.CheckOpenState(434);
                    break;
                }
            }
        }

        /// <summary>
        /// The null check runs first because isExpEnough and isLevelEnough dereference nextBlood.
        /// </summary>
        private void CheckBloodTip()
        {
            if (this.nextBlood == null || this.isbloodMax || !this.isExpEnough || !this.isLevelEnough)
            {
                this.showBloodsTip = false;//查看是下一个等级
            }
            else
            {
                this.showBloodsTip = true;
            }
        }

        /// <summary>
        /// Keeps the table's order of first appearance and drops repeated types; built once and
        /// never refreshed.
        /// </summary>
        public List<uint> GetTalentTypes()
        {
            if (this.talentTypes == null)
            {
                this.talentTypes = new List<uint>();
                List<SysBloodTalent> sysList = BaseDataMgr.instance.GetDataListByType<SysBloodTalent>();
                foreach (var vo in sysList)
                {
                    if (!this.talentTypes.Contains(vo.type))
                    {
                        this.talentTypes.Add(vo.type);
                    }
                }
            }
            return this.talentTypes;
        }

        /// <summary>
        /// Unlike UpdateInfo, it raises UPLEVEL before recomputing the talent and blood tips, so
        /// listeners of that event read the previous flags. It does not refresh the talent-skill
        /// flag. It also notifies BloodBossModel of the level-up.
        /// </summary>
        public void UpdateUpLevel(BloodUpLevelMsg_137_2 msg)
        {
            curBlood = this.GetBloodVoByLvl(msg.level);
            nextBlood = this.GetBloodVoByLvl(msg.level + 1);
            if (this.nextBlood != null && this.curBlood.soul != 0 && this.isTempState)
            {
                this.tempBlood = new SysBlood();
                this.tempBlood.l_level = this.nextBlood.l_level;
                this.tempBlood.s_level = 0;
                this.tempBlood.name = this.nextBlood.name;
                this.tempBlood.icon = this.nextBlood.icon;
                this.tempBlood.soul = 0;
                this.tempBlood.attribute = this.curBlood.attribute;
            }
            this.exp = msg.exp;
            this.DataUpdate(UPLEVEL);
            Singleton<BloodBossModel>.Instance.BloodLvUp();
            CheckTalentTip();
            CheckBloodTip();
        }

        /// <summary>
        /// Returns null when the table has no row for lvl; this is how nextBlood becomes null at
        /// the top level.
        /// </summary>
        public SysBlood GetBloodVoByLvl(int lvl)
        {
            return this.BloodList.Find((SysBlood o) => o.level == lvl);
        }

        public SysBloodTalent GetBloodTalentVo(uint type, int level)
        {
            return BaseDataMgr.instance.GetBloodTalent((int)type, level);
        }

        /// <summary>
        /// Looks up the row for the current level + 1 and carries over the current exp and unlock
        /// state. isFull is set when that row does not exist. An unlearned talent at level 0
        /// therefore looks up level 1.
        /// </summary>
        public TalentVo GetNextTalentVo(uint type)
        {
            var cur = this.GetCurTalentVo(type);
            var ret = new TalentVo();
            ret.curLvl = cur.curLvl + 1;
            ret.isActive = cur.isActive;
            ret.talent = this.GetBloodTalentVo(type, ret.curLvl);
            ret.exp = cur.exp;
            if (ret.talent == null)
            {
                ret.isFull = true;
            }
            return ret;
        }

        /// <summary>
        /// Defaults to level 0 and exp 0. An owned entry supplies the level from val and the exp
        /// from its type field. The row is loaded only for a non-zero level; otherwise the level-1
        /// row is used, so talent is filled even for an unlearned type. isActive depends on the
        /// blood level.
        /// </summary>
        public TalentVo GetCurTalentVo(uint type)
        {
            TalentVo info = new TalentVo();
            info.curLvl = 0;
            info.exp = 0;
            if (info != null)
            {
                foreach (var vo in posseseedTalentList)
                {
                    if (vo.key == type)
                    {
                        if (vo.val != 0)
                        {
                            info.talent = this.GetBloodTalentVo(type, (int)vo.val);
                        }
                        info.curLvl = (int)vo.val;
                        info.exp = vo.type;
                        break;
                    }
                }
            }

            if (info.talent == null)
            {
                info.talent = this.GetBloodTalentVo(type, 1);
            }
            info.isActive = this.IsUnlockTalent(type);
            return info;
        }

        /// <summary>
        /// GetUnlockTalentLvl returns 0 when no blood row unlocks this type, so such a type counts
        /// as unlocked at any level.
        /// </summary>
        public bool IsUnlockTalent(uint type)
        {
            int lvl = this.GetUnlockTalentLvl(type);
            return this.CurLevel >= lvl;
        }

        /// <summary>
        /// Uses the first blood row whose talent field equals type; that row's level is the unlock
        /// level.
        /// </summary>
        public int GetUnlockTalentLvl(uint type)
        {
            SysBlood blood = this.BloodList.Find((SysBlood vo) => vo.talent == type);
            if (blood != null)
            {
                return (int)blood.level;
            }
            return 0;
        }
        public SysBlood GetUnlockTalentBlood(uint type)
        {
            SysBlood blood = this.BloodList.Find((SysBlood vo) => vo.talent == type);
            return blood;
        }

        /// <summary>
        /// Returns 0 when the list is missing or holds no entry for id.
        /// </summary>
        public int GetCountInExpList(uint id)
        {
            if (this.expList == null)
            {
                return 0;
            }

            if (this.expList.Exists((o) => { return o.key == id; }))
            {
                return (int)this.expList.Find((o) => { return o.key == id; }).val;
            }

            return 0;
        }

        /// <summary>
        /// Only a rise queues a gain display, so the ulong subtraction cannot wrap; a drop just
        /// overwrites exp. The blood tip is recomputed after the new value is stored.
        /// </summary>
        public void UpdateExp(BloodExpMsg_137_3 msg)
        {
            if (msg.value > this.exp)
            {
                MainView.itemQueue.Enqueue(new ulong[] { 900030, msg.value - this.exp });
            }
            this.exp = msg.value;
            this.DataUpdate(EXP);
            this.CheckBloodTip();
        }

        /// <summary>
        /// Replaces the owned list but recomputes no tips; isTempState and amIGoingToGetNewSoul
        /// read it directly.
        /// </summary>
        public void UpdateSoulInfo(BloodSoulInfoMsg_137_4 msg)
        {
            this.posseseedSoulList = msg.soulList;
            this.DataUpdate(SOULINFO);
        }

        /// <summary>
        /// Rebuilds tempBlood with the same rule as UpdateInfo, and only while sendingSpecialUse is
        /// set.
        /// </summary>
        public void UpdateSoulUse(BloodSoulUseMsg_137_5 msg)
        {
            this.soulId = msg.id;
            if (this.sendingSpecialUse && this.nextBlood != null && this.curBlood.soul != 0 && this.isTempState)
            {
                this.tempBlood = new SysBlood();
                this.tempBlood.l_level = this.nextBlood.l_level;
                this.tempBlood.s_level = 0;
                this.tempBlood.name = this.nextBlood.name;
                this.tempBlood.icon = this.nextBlood.icon;
                this.tempBlood.soul = 0;
                this.tempBlood.attribute = this.curBlood.attribute;
            }
            this.DataUpdate(SOULUSE);
        }

        /// <summary>
        /// ShowTalentHHHD runs before CheckTalentTip, so its CanUpgradeTalent(-1) part reads the
        /// previously cached talent flag; CheckTalentTip then refreshes that flag after TALENTINFO
        /// is raised.
        /// </summary>
        public void UpdateTalentInfo(BloodTalentInfoMsg_137_6 msg)
        {
            this.posseseedTalentList = msg.list;
            this.expList = msg.expList;
            ShowTalentHHHD(-1);
            this.DataUpdate(TALENTINFO);
            this.CheckTalentTip();
        }

        public void UpdateTalentUpLevel(BloodTalentUpLevelMsg_137_7 msg)
        {
            this.UpdateTalentUpLevel(msg.level, msg.exp, msg.type);
        }

        /// <summary>
        /// Upserts by talent type, writing level into val and exp into the type field, then
        /// refreshes tips around the TALENTUPLEVEL event as UpdateTalentInfo does.
        /// </summary>
        public void UpdateTalentUpLevel(uint level, uint exp, uint type)
        {
            int n = this.posseseedTalentList.FindIndex((o)=>{ return o.key == type; });
            if (n != -1)//已有
            {
                this.posseseedTalentList[n].val = level;
                this.posseseedTalentList[n].type = exp;
            }
            else
            {
                var kv = new PKvt();
                kv.key = type;
                kv.val = level;
                kv.type = exp;
                this.posseseedTalentList.Add(kv);
            }


            ShowTalentHHHD(-1);
            this.DataUpdate(TALENTUPLEVEL);
            this.CheckTalentTip();
        }

        /// <summary>
        /// Merges counts by item id. Gains are queued for display only for the three ids checked
        /// below: the increase for existing entries, the full value for new ones. Other ids update
        /// silently.
        /// </summary>
        public void UpdateTalentExp(BloodTalentExpMsg_137_8 msg)
        {
            List<PKeyValue> talentAcquireList = msg.expList;
            if (this.expList == null)
                this.expList = new List<PKeyValue>();
            foreach (PKeyValue temp in talentAcquireList)
            {
                int n = this.expList.FindIndex((o) => { return o.key == temp.key; });
                if (n != -1)//已有
                {
                    if (temp.val > expList[n].val)
                    {
                        if (expList[n].key == 900031)
                            MainView.itemQueue.Enqueue(new ulong[] { 900031, temp.val - expList[n].val });
                        else if (expList[n].key == 900035)
                            MainView.itemQueue.Enqueue(new ulong[] { 900035, temp.val - expList[n].val });
                        else if (expList[n].key == 900033)
                            MainView.itemQueue.Enqueue(new ulong[] { 900033, temp.val - expList[n].val });

                    }
                    this.expList[n].val = temp.val;
                }
                else
                {
                    this.expList.Add(temp);
                    if (temp.key == 900031)
                        MainView.itemQueue.Enqueue(new ulong[] { 900031, temp.val });
                    else if (temp.key == 900035)
                        MainView.itemQueue.Enqueue(new ulong[] { 900035, temp.val });
                    else if (temp.key == 900033)
                        MainView.itemQueue.Enqueue(new ulong[] { 900033, temp.val });

                }
            }

            ShowTalentHHHD(-1);
            this.DataUpdate(TALENTEXP);
            this.CheckTalentTip();
        }

        /// <summary>
        /// Finds the first blood row whose soul is id and returns its l_level + 1; 0 when no row
        /// grants that soul.
        /// </summary>
        public int GetUnlockLevel(uint id)
        {
            SysBlood temp = BaseDataMgr.instance.GetDataListByType<SysBlood>().Find((o) => { return o.soul == id; });
            if (temp != null)
            {
                return (int)temp.l_level + 1;
            }
            return 0;
        }

        /// <summary>
        /// Takes the blood row that grants the soul and returns the name of the row whose id is its
        /// level + 1; empty when no row grants the soul.
        /// </summary>
        public string GetUnlockName(uint id)
        {
            SysBlood temp = BaseDataMgr.instance.GetDataListByType<SysBlood>().Find((o) => { return o.soul == id; });
            if (temp != null)
            {
                return BaseDataMgr.instance.GetDataById<SysBlood>(temp.level + 1).name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Linear scan of BLOOD_POS; 7, 9 and anything above 10 return false.
        /// </summary>
        public bool IsBloodPos(int pos)
        {
            for (var i = 0; i < BLOOD_POS.Length; i++)
            {
                if (pos == BLOOD_POS[i])
                {
                    return true;
                }
            }
            return false;
        }

        #region bloodequip

        /// <summary>
        /// Per-position enhance (stren) and evolve levels, null until message 14_55 or the first
        /// 14_53 or 14_54 arrives.
        /// </summary>
        private List<PBloodEquipPos> bloodEquipPosList;
        /// <summary>
        /// Count of bloodClipId items, set by UpdateMsg_137_14 and reset by Clear.
        /// </summary>
        public uint bloodClipNum = 0;
        public const uint bloodClipId = 900045;
        public const int UPDATE_BLOODEQUIP_INTENSIFY = 4368;
        public const int UPDATE_BLOODEQUIP_COMPOUND = 4369;
        public const int UPDATE_BLOOD_CLIP = 4370;
        public const int UPDATE_BLOODEQUIP_RESOLVE = 4371;
        /// <summary>
        /// Position of the most recent enhance result from UpdateMsg_14_53.
        /// </summary>
        public byte CurStrenPos = 0;
        /// <summary>
        /// Result cached by CanStren between recomputes.
        /// </summary>
        private bool canStren = false;
        /// <summary>
        /// Resets the position levels and clip count before the base reset.
        /// </summary>
        override public void Clear()
        {
            this.bloodEquipPosList = null;
            this.bloodClipNum = 0;
            base.Clear();
        }
               

        /// <summary>
        /// Replaces the whole position list and marks the enhance cache stale, without raising an
        /// event.
        /// </summary>
        public void UpdateMsg_14_55(List<PBloodEquipPos> info)
        {
            this.bloodEquipPosList = info;
            NeedCheckStren = true;
        }

        /// <summary>
        /// Upserts the enhance level for pos, creating the list if needed, then raises
        /// UPDATE_BLOODEQUIP_INTENSIFY. It does not mark the enhance cache stale.
        /// </summary>
        public void UpdateMsg_14_53(byte pos, ushort lv)
        {
            this.CurStrenPos = pos;
            if (this.bloodEquipPosList == null)
            {
                this.bloodEquipPosList = new List<PBloodEquipPos>();
            }
            var vo = this.bloodEquipPosList.Find(x => x.pos == pos);
            if (vo != null)
            {
                vo.stren = lv;
            }
            else
            {
                this.bloodEquipPosList.Add(new PBloodEquipPos() { pos = pos, stren = lv });
            }
            this.DataUpdate(UPDATE_BLOODEQUIP_INTENSIFY);
        }
        //升阶
        public void UpdateMsg_14_54(byte pos, ushort lv)
        {
            // Upserts the evolve level the same way and raises the same intensify event code as
            // enhancing.
            if (this.bloodEquipPosList == null)
            {
                this.bloodEquipPosList = new List<PBloodEquipPos>();
            }
            var vo = this.bloodEquipPosList.Find(x => x.pos == pos);
            if (vo != null)
            {
                vo.evolve = lv;
            }
            else
            {
                this.bloodEquipPosList.Add(new PBloodEquipPos() { pos = pos, evolve = lv });
            }
            this.DataUpdate(UPDATE_BLOODEQUIP_INTENSIFY);
        }
        /// <summary>
        /// Marks the enhance cache stale and raises both the intensify and compound events.
        /// </summary>
        public void UpdateGoodsChanged()
        {
            NeedCheckStren = true;
            this.DataUpdate(UPDATE_BLOODEQUIP_INTENSIFY);
            this.DataUpdate(UPDATE_BLOODEQUIP_COMPOUND);
        }
        /// <summary>
        /// Reflects only the last CanStren recompute, so read CanStren first.
        /// </summary>
        public bool CanStenByPos(byte pos)
        {
            return CanStrenPos.Contains(pos);
        }
        //是否需要重新检查
        public bool NeedCheckStren { get; set; }

        //是否可以强化
        //先检查道具数量是否足够
        public bool CanStren
        {
            // Rebuilt only when NeedCheckStren is set. It needs bloodEquipPosList, so it stays
            // false until position data arrives even with items equipped. Each equipped slot in
            // BLOOD_POS is checked against the enhance row for its level + 1. A missing row means
            // the slot is maxed and is skipped.
            get
            {
                if (NeedCheckStren)
                {
                    CanStrenPos.Clear();
                    NeedCheckStren = false;
                    canStren = false;
                    if (this.bloodEquipPosList != null)
                    {
                        int pos = 0;
                        int count = -1;
                        int lv = 0;
                        for (var i = 0; i < BLOOD_POS.Length; i++)
                        {
                            pos= BLOOD_POS[i];
                            var equip = this.equipList.Find(x => x.pos == pos);
                            if (equip == null)
                            {
                                continue;
                            }
                            var info = this.bloodEquipPosList.Find(x => x.pos == pos);
                            if (info == null)
                            {
                                lv = 0;
                            }
                            else
                            {
                                lv = info.stren;
                            }
                            var cfg = BaseDataMgr.instance.GetItem<SysBloodEnhance>(x => x.lvl == (lv+1) && x.pos == pos);

                            if (cfg == null)
                            {
                                continue;
                            }
                            // The bag count is read once, from the item of the first slot that has
                            // a next-level row, and reused for every later slot. Example: 10 in
                            // the bag with costs 5 and 12 marks only the first slot.
                            if (count == -1)
                            {
                                count = (int)(Singleton<GoodsMode>.Instance.getGoodsCountInBag(cfg.item));
                            }
                            if (count >= cfg.num)
                            {
                                canStren = true;
                                CanStrenPos.Add(equip.pos);                                
                            }
                        }
                    }
                }
                return canStren;
            }
        }

        /// <summary>
        /// Returns 0 for a position with no record or when no position data exists yet.
        /// </summary>
        public ushort GetBloodEquipStrenLv(byte pos)
        {
            if (this.bloodEquipPosList == null)
            {
                return 0;
            }
            var vo = this.bloodEquipPosList.Find(x => x.pos == pos);
            return vo == null ? (ushort)0 : vo.stren;
        }
        //阶位等级为0代表为开卡位置
        public ushort GetBloodEquipEvolveLv(byte pos)
        {
            // Returns 0 for a position with no record or before position data arrives.
            if (this.bloodEquipPosList == null)
            {
                return 0;
            }
            var vo = this.bloodEquipPosList.Find(x => x.pos == pos);
            return vo == null ? (ushort)0 : vo.evolve;
        }

        /// <summary>
        /// The maximum is the level of the row flagged full for this position; with no such row it
        /// is 0.
        /// </summary>
        public uint GetBloodEquipMaxStrenLv(byte pos)
        {
            var vo = BaseDataMgr.instance.GetItem<SysBloodEnhance>(x => x.full == 1 && x.pos == pos);
            return vo == null ? 0 : vo.lvl;
        }
        public ushort GetBloodEquipMaxEvolveLv(byte pos)
        {
            var vo = BaseDataMgr.instance.GetItem<SysBloodEvolve>(x => x.full == 1 && x.pos == pos);
            return (ushort)(vo == null ? 0 : vo.lvl);
        }

        //是否已达到强化上限                
        public bool IsBloodEquipIntensifyMaxLv(byte pos)
        {
            // When no full row exists the maximum is 0, so the position reads as maxed at any
            // level; the evolve check below behaves the same.
            return this.GetBloodEquipStrenLv(pos) >= this.GetBloodEquipMaxStrenLv(pos);
        }
        //是否已达到进阶上限
        public bool IsBloodEquipEvolveMaxLv(byte pos)
        {
            return this.GetBloodEquipEvolveLv(pos) >= this.GetBloodEquipMaxEvolveLv(pos);
        }
        //获得血装强化消耗配置
        public SysBloodEnhance GetBloodEquipIntensifyCfg(byte pos)
        {
            // Returns the row for the current enhance level, while CanStren looks up the row for
            // level + 1.
            var lv = this.GetBloodEquipStrenLv(pos);
            return BaseDataMgr.instance.GetItem<SysBloodEnhance>(x => x.lvl == lv && x.pos == pos);
        }

        
        public void UpdateMsg_14_57()
        {
            // Only raises the resolve event; no state is kept for it.
            this.DataUpdate(UPDATE_BLOODEQUIP_RESOLVE);
        }
        public void UpdateMsg_14_58()
        {
            this.DataUpdate(UPDATE_BLOODEQUIP_COMPOUND);
        }
        public void UpdateMsg_137_14(uint clip)
        {
            // Stores the clip count and raises UPDATE_BLOOD_CLIP.
            this.bloodClipNum = clip;
            this.DataUpdate(UPDATE_BLOOD_CLIP);
        }
        #endregion
    }
}
