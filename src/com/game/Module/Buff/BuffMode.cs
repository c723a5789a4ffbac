/*
 * Keeps the buffs of the player, monsters, the player's robots and pets in step with time, config
 * and the server. Update polls CheckBuffs once SetMeBuff has set BuffInit; CheckBuffs walks the
 * map lists, drops timed buffs whose end time has passed and fires instant or interval effects.
 * AddBuff and RemoveBuff change a role's buff list, report the change through BuffControl for the
 * player, pets or synced targets, recompute attributes through BuffAttr for every role except
 * MeVo.instance, and copy per-effect values such as reflect, absorb and suck-blood onto the role
 * through CheckSpecialBuff. The class also holds a buff-attribute to state-flag table and
 * snapshots of pet attributes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.game;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using com.game.Public.Hud;
using com.game.manager;
using com.game.utils;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Buff
{
    public class BuffMode : BaseMode<BuffMode>
    {
        private const int BUFFID_DAMAGE_SHARE = 100064;     //伤害共享祝福ID

        /// <summary>
        /// Event ids passed to DataUpdate so listeners can tell a player buff update from a player
        /// buff removal.
        /// </summary>
        public readonly int UPDATE_SYS_BUFF = 1;
        public readonly int UPDATE_ME_BUFF = 1000;
        public readonly int REMOVE_ME_BUFF = 2000;
        

        /// <summary>
        /// Stays false until SetMeBuff runs, which keeps Update from scanning buffs before the
        /// player's list is loaded.
        /// </summary>
        private bool BuffInit = false;

        private float nextTime = 0;

        /// <summary>
        /// Filled by InitConfig; keyed by buff attribute id, read through GetBuffStateFlag.
        /// </summary>
        private Dictionary<int, uint> BuffStateFlags = new Dictionary<int, uint>();

        public readonly int BUFF_ALL = 1;
        public readonly int BUFF_ALL_BUFF = 2;
        public readonly int BUFF_ALL_DEBUFF = 3;

        private readonly int BUFFID_UNBEAT = 100011;

        private readonly int BUFFID_CHARM = 100033;

        /// <summary>
        /// Pet attribute snapshots keyed by pet Id; entries are overwritten on save and never
        /// removed here.
        /// </summary>
        public Dictionary<ulong, PetVo> BaseTrumpAttrs = new Dictionary<ulong, PetVo>();

        #region 侠客状态备份
        /// <summary>
        /// 侠客状态备份
        /// </summary>
        /// <param name="vo"></param>
        public void SaveTrumpBaseAttr(PetVo vo)
        {
            // Copies the attributes into a fresh PetVo so later changes to vo do not reach the
            // stored snapshot through that object.
            PetVo clonVo = new PetVo();
            clonVo.setAttr(vo, false);
            if (BaseTrumpAttrs.ContainsKey(vo.Id))
            {
                BaseTrumpAttrs[vo.Id] = clonVo;
            }
            else
            {
                BaseTrumpAttrs.Add(vo.Id, clonVo);
            }
        }

        /// <summary>
        /// 侠客状态还原
        /// </summary>
        /// <param name="vo"></param>
        public bool GetTrumpBaseAttr(PetVo vo)
        {
            // Restores the saved snapshot onto vo and returns true; with no snapshot for this Id
            // it returns false and vo is left as is. The snapshot stays stored, so it can be
            // restored again.
            ulong id = vo.Id;
            if (BaseTrumpAttrs.ContainsKey(id))
            {
                PetVo _clonePet = BaseTrumpAttrs[id];
                vo.setAttr(_clonePet, false);
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 全图buff检查
        /// </summary>
        public void CheckBuffs()
        {
            // Buffs are not aged or triggered during a scene change.
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }

            // The second argument is the object type later sent with server removals: 2 for the
            // player and robots, 1 for monsters, 3 for pets.
            CheckBuffsOne(AppMap.Instance.me, 2);

            for (int i = AppMap.Instance.monsterList.Count - 1; i >= 0; i--)
            {
                CheckBuffsOne(AppMap.Instance.monsterList[i], 1);
            }
            
            for (int i = AppMap.Instance.playerList.Count - 1; i >= 0; i--)
            {
                RoleDisplay dis = AppMap.Instance.playerList[i];
                BaseRoleVo vo = AppMap.Instance.playerList[i].GetVo() as BaseRoleVo;
                // Only robots that belong to the player and are not the player are scanned; other
                // players' buffs are not checked here.
                if (vo.Id != MeVo.instance.Id && dis.IsMyRobot)
                { CheckBuffsOne(dis, 2); }
            }
            
            for (int i = AppMap.Instance.petList.Count - 1; i >= 0; i--)
            {
                CheckBuffsOne(AppMap.Instance.petList[i], 3);
            }
        }

        private void CheckBuffsOne(ActionDisplay actionDisplay, byte objType)
        {
            if (actionDisplay == null)
            {
                return;
            }

            BaseRoleVo roleVo = actionDisplay.BaseRoleVo;
            if (roleVo == null)
            {
                return;
            }

            bool needUpdate = false;
            // Walking from the end keeps the remaining lower indices valid when removeBuff shrinks
            // the list during the loop.
            for (int n = roleVo.BufferCount - 1; n >= 0; n--)
            {
                BuffData buff = roleVo.GetBuff(n);
                if (buff == null)
                {
                    continue;
                }

                bool isRemove = CheckExpire(buff);
                if (isRemove)
                {
                    needUpdate = true;
                    roleVo.removeBuff(buff.id, buff.level);
                    // Only the player's own non-global buffs are reported to the server and raise
                    // REMOVE_ME_BUFF; other roles drop expired buffs locally.
                    if (roleVo == MeVo.instance && !VoUtils.IsGlobalBuff(buff.pBuff))
                    {
                        Singleton<BuffControl>.Instance.RemoveBuff(objType, roleVo.Id, buff.id);
                        DataUpdate(REMOVE_ME_BUFF);
                    }
                }
                else
                {
                    //瞬间buff触发
                    if (buff.buffVo.last_interval == 0 && !buff.isTrigger)
                    {
                        buff.isTrigger = true;

                        Singleton<BuffEffect>.Instance.TriggerEvent(buff, roleVo, actionDisplay);
                    }
                    else
                    {
                        //间隔型buff触发
                        buff.TriggerEvent(roleVo, actionDisplay);
                    }
                }
            }

            // Attributes are recomputed once per role after all removals, and not for
            // MeVo.instance.
            if (needUpdate && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        private bool CheckExpire(BuffData buff)
        {
            bool isRemove = false;

            // Only types 2 and 5 expire by time, comparing unscaled seconds since startup to
            // endTime; every other type is never removed by this check.
            switch (buff.type)
            {
                case 2:
                case 5:
                    float nowTime = Time.realtimeSinceStartup;

                    if (nowTime >= buff.endTime)
                    {
                        isRemove = true;
                    }
                    break;

                default:
                    break;
            }

            return isRemove;
        }

        public void UpdateStateFlag(byte type, ulong objId, uint flag)
        {
            // Type 1 looks up a monster, 3 a pet and 2 a player; any other type is ignored.
            switch (type)
            {
                case 1:
                    MonsterDisplay monster = Singleton<MonsterMgr>.Instance.GetMonster(objId.ToString());
                    if (monster != null)
                    {
                        monster.UpdateStateFlag(flag, false);
                    }
                    break;

                case 3:
                    PetDisplay pet = AppMap.Instance.GetPet(objId.ToString());
                    if (pet != null)
                    {
                        pet.UpdateStateFlag(flag, false);
                    }
                    break;

                case 2:
                    RoleDisplay player = AppMap.Instance.GetPlayer(objId.ToString());
                    if (player != null)
                    {
                        player.UpdateStateFlag(flag, false);
                    }
                    else if (MeVo.instance.Id == objId)
                    {
                        MeVo.instance.StateFlag = flag;
                    }
                    else
                    {
                        PlayerVo playerVo = PlayerMgr.instance.getPlayer(objId);
                        if (playerVo != null)
                        {
                            playerVo.StateFlag = flag;
                        }
                    }
                    break;
            }
        }

        public void InitConfig()
        {
            // Must run before any GetBuffStateFlag call, otherwise every lookup returns 0.
            BuffStateFlags[1000] = 0x0003;
            BuffStateFlags[1001] = 0x0002;
            BuffStateFlags[1002] = 0x0007;
            BuffStateFlags[1003] = 0x0013;
            BuffStateFlags[1005] = 0x0008;
            BuffStateFlags[1006] = 0x0010;
            BuffStateFlags[1007] = 0x0001;
            BuffStateFlags[1010] = 0x0020;
            BuffStateFlags[1014] = 0x0040;

            BuffStateFlags[1016] = 0x0200;
            BuffStateFlags[1017] = 0x0400;
            BuffStateFlags[1018] = 0x0800;
            BuffStateFlags[1019] = 0x1000;
            BuffStateFlags[1020] = 0x2000;

            BuffStateFlags[1026] = 0x4000;

            BuffStateFlags[1027] = 0x8003;      //compare with BuffStateFlags[1000]
        }

        /// <summary>
        /// Unknown attribute ids yield 0, so a caller gets no state bits set rather than an
        /// exception.
        /// </summary>
        public uint GetBuffStateFlag(int buffAttrId)
        {
            if (BuffStateFlags.ContainsKey(buffAttrId))
            {
                return BuffStateFlags[buffAttrId];
            }

            return 0;
        }

        public void Update()
        {
            if (BuffInit && Time.time > nextTime)
            {
                // nextTime is set to the current time, so the scan runs again on any later frame
                // where Time.time has grown.
                nextTime = Time.time;
                CheckBuffs();
            }
        }

        public void SetMeBuff(List<PCustomDataType.PBuff> mebuff)
        {
            List<BuffData> datas = new List<BuffData>();
            foreach (PCustomDataType.PBuff data in mebuff)
            {
                // Each PBuff in the incoming list is changed in place, so for example a val of 5
                // becomes 5000; handing the same objects in twice would multiply again.
                if (data.type == 2 || data.type == 5)
                {
                    //只有时间类型debuff需要转化为毫秒
                    //预防浮点数浮动
                    data.val = data.val *1000 ;
                }
                datas.Add(new BuffData(data));
            }
            // The player's buff list is replaced as a whole before BuffInit enables polling.
            MeVo.instance.Buffer = datas;

            BuffInit = true;

            for (int i = 0; i < datas.Count; i++)
            {
                BuffData buff = datas[i];
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);

                CheckSpecialBuff(MeVo.instance, buffVo, buff);
            }

            // Listeners hear UPDATE_ME_BUFF only after the list and special-effect fields are all
            // set.
            DataUpdate(UPDATE_ME_BUFF);         //通知主角buff更新事件
        }

        public BuffData MakePBuff(SysBuffVo buffVo, BuffParm parm = null)
        {
            PCustomDataType.PBuff pbuff = new PCustomDataType.PBuff();
            pbuff.id = (uint)buffVo.id;
            pbuff.lvl = (byte)buffVo.lvl;
            // The cast comes before the division, so this is integer division: a last_interval of
            // 2500 gives 2.
            pbuff.lastEffectTime = (uint)buffVo.last_interval / 1000;

            if (buffVo.is_debuff)
            {
                pbuff.isDebuff = 1;
            }
            else
            {
                pbuff.isDebuff = 0;
            }

            // Config last_type 1 to 4 becomes PBuff type 2 to 5; other values leave type as the
            // new PBuff holds it, which CheckExpire then never expires.
            switch (buffVo.last_type)
            {
                case 1:
                    pbuff.type = 2;
                    break;

                case 2:
                    pbuff.type = 3;
                    break;

                case 3:
                    pbuff.type = 4;
                    break;

                case 4:
                    pbuff.type = 5;
                    break;

                default:
                    break;
            }

            pbuff.val = (uint)buffVo.last_val;

            //侠客进化改变buff值 
            if (buffVo.last_val_pet > 0 && null != parm)
            {
                // Pet evolution raises the value linearly: last_val 3000, last_val_pet 500 and
                // petEvolution 2 give 3000 + 500 * 2 = 4000.
                pbuff.val += (uint)(buffVo.last_val_pet * parm.petEvolution);
            }

            // A new buff always starts at one stack; AddBuff adds any existing stacks afterwards.
            pbuff.overlap = 1;

            return new BuffData(pbuff);
        }

        public void BuffListChange(ActionDisplay actionDisplay, List<uint> buffList)
        {
            BaseRoleVo roleVo = actionDisplay.GetVo() as BaseRoleVo;

            List<BuffData> datas = new List<BuffData>();
            // buffList is flat pairs of id then level, so it needs an even length: {a, 1, b, 2}
            // yields buff a at level 1 and buff b at level 2.
            for (int i = 0; i < buffList.Count; i += 2)
            {
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffList[i], buffList[i + 1]);
                BuffData buff = MakePBuff(buffVo);

                datas.Add(buff);

                CheckSpecialBuff(roleVo, buffVo, buff);
                // Each buff's visual effect is switched on as it is built, before the role's list
                // is replaced.
                actionDisplay.SetBuffEffect(buff.id, true, true, 1u);
            }

            // The whole list replaces the role's buffs, then attributes are recomputed once.
            roleVo.Buffer = datas;

            Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
        }

        public void BuffListChange(BaseRoleVo rolevo, List<uint> buffList)
        {
            List<BuffData> datas = new List<BuffData>();

            for (int i = 0; i < buffList.Count; i += 2)
            {
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffList[i], buffList[i + 1]);

                // This overload skips ids with no config and logs them, and unlike the display
                // overload it neither shows effects nor recomputes attributes.
                if (buffVo != null)
                {
                    BuffData buffData = MakePBuff(buffVo);
                    datas.Add(buffData);
                    CheckSpecialBuff(rolevo, buffVo, buffData);
                }
                else
                {
                    Log.error(this, "SysBuffVo id=" + buffList[i] + " level=" + buffList[i + 1]  + "  不存在");
                }
            }

            rolevo.Buffer = datas;
        }

        public void AddBuff(uint buffId, uint level, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId = 0, BuffParm parm = null)
        {
            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, level);

            AddBuff(buffVo, actionDisplay, needSyn, attDisplay, skillId, parm);
        }

        /// <summary>
        /// 添加BUFF。actionDisplay：添加到谁头上；，attDisplay 是谁使用技能；
        /// </summary>
        /// <param name="buffVo"></param>
        /// <param name="actionDisplay"></param>
        /// <param name="needSyn"></param>
        /// <param name="attDisplay"></param>
        /// <param name="skillId"></param>
        public void AddBuff(SysBuffVo buffVo, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId, BuffParm parm = null)
        {

            // Follow displays never take buffs.
            if (actionDisplay is FollowDisplay )
                return;

            // 怪物免疫buff
            if (actionDisplay is MonsterDisplay)
            {
                MonsterVo mo = actionDisplay.GetVo() as MonsterVo;

                // Fixed monster and buff ids are rejected before the configured resist list is
                // read.
                if (buffVo.id == 100004 && mo.monsterId == 910000)
                {
                    return;
                }

                #region //枕头兵桶的解决方式
                if (mo.monsterId == 710091)
                {
                    return;
                }
                #endregion

                // In buff_resist an entry matching the buff id rejects it, 999999 rejects every
                // buff and 999998 rejects only debuffs.
                int[] buffIds = StringUtils.GetArrayStringToInt(mo.SysMonsterVO.buff_resist);
                foreach (int id in buffIds)
                {
                    if (id == buffVo.id)
                    {
                        return;
                    }
                    else if (id == 999999)
                    {
                        return;
                    }
                    else if (id == 999998 && buffVo.is_debuff)
                    {
                        return;
                    }
                }
            }

            BaseRoleVo roleVo = actionDisplay.GetVo() as BaseRoleVo;

            // An immune role shows a Miss text for a debuff and keeps its buffs unchanged; normal
            // buffs still pass.
            if (roleVo.IsImmunity() && buffVo.is_debuff)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(
                    actionDisplay,
                    HeadInfoItemType.Miss,
                    LanguageManager.GetWord("BuffMode_100")
                    );

                return;
            }

            BuffData buff = MakePBuff(buffVo, parm);

            //自己或侠客或是其他玩家自己使用技能引起的buff改变
            if (MeVo.instance == roleVo || roleVo is PetVo || (needSyn && (actionDisplay.Type == 400 || actionDisplay.Type == 100)))
            {
                byte objType = (byte)GameConst.GetObjType(actionDisplay.Type);
                //临时判断技能产生的buff是否是侠客塑魔之环技能
                if (objType == 2 && (actionDisplay as RoleDisplay).IsRobot)
                {
                    // A robot role is reported with object type 10 instead of 2.
                    objType = 10;
                }

                // With no attacker the type and id stay 0.
                byte attType = 0;
                ulong attId = 0;
                if (attDisplay != null)
                {
                    attType = (byte)GameConst.GetObjType(attDisplay.Type);
                    attId = attDisplay.GetVo().Id;
                }

                Singleton<BuffControl>.Instance.AddBuff(objType, roleVo.Id, (uint)(buffVo.id), buffVo.lvl, skillId , attType, attId);
            }

            BuffData buffInRole = roleVo.GetBuffForBuffId(buff.id);
            if (buffInRole != null)
            {
                // Stacks add up: one existing stack plus the new one gives an overlap of 2.
                buff.pBuff.overlap += buffInRole.pBuff.overlap;

                //如果是BUFF触发
                if (buffVo.type == 5)
                {
                    //如果达到触发层数，创建此层数所在的触发BUFF
                    for (int i = 0; i < buffVo.valueArray.Length; i++)
                    {
                        // Each row is [buff id, level, stack threshold]; with rows thresholded at
                        // 3 and 5, reaching 5 stacks adds both triggered buffs, each through a
                        // recursive AddBuff with the same target and sync flags.
                        if (buff.pBuff.overlap >= buffVo.valueArray[i][2])
                        {
                            AddBuff((uint)buffVo.valueArray[i][0], (uint)buffVo.valueArray[i][1], actionDisplay, needSyn, attDisplay, skillId, parm);
                        }
                    }
                }
            }

            roleVo.AddBuff(buff);

            // The player's attributes are not recomputed here, matching the rest of this class.
            if (roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
            
            if (buffVo.id == BUFFID_UNBEAT)
            {
                roleVo.SetUnbeatFlag();
            }

            #region 侠客魅惑目标
            if (buffVo.id == BUFFID_CHARM && attDisplay != null)
            {
                roleVo.CharmTargetID = attDisplay.GetVo().Id;
                roleVo.CharmTargetType = attDisplay.Type;
            }
            #endregion

            #region 伤害共享
            if (buffVo.id == BUFFID_DAMAGE_SHARE && attDisplay != null)
            {
                // The attacker's role is stored as the share partner; the cast assumes its vo is a
                // BaseRoleVo.
                roleVo.BuffDamageShareRole = (BaseRoleVo)attDisplay.GetVo();            //拥有此技能的角色

                for (int i = 0; i < buffVo.valueArray.Length; i++)
                {
                    // Only rows whose first value is 1013 and that hold at least three values set
                    // the share end time and rate; a third value of 2500 gives 2500 / 10000 =
                    // 0.25.
                    if (buffVo.valueArray[i].Length > 2 && buffVo.valueArray[i][0] == 1013)
                    {
                        roleVo.BuffDamageShareEndTime = buff.endTime;
                        roleVo.BuffDamageShareRate = buffVo.valueArray[i][2] / 10000f;
                    }
                }
            }
            #endregion

            // Special fields are copied after the buff is in the role's list, so they share the
            // new buff's endTime.
            CheckSpecialBuff(roleVo, buffVo, buff);

            // A synced pet buff is also sent with the pet's owner id, which is 0 when no master is
            // known.
            if (needSyn && actionDisplay.Type == 402)
            {
                PetVo pvo = actionDisplay.GetVo() as PetVo;
                ulong ownerID = 0;
                if (pvo != null && pvo.MasterVo != null)
                {
                    ownerID = pvo.MasterVo.Id;
                }

                Singleton<BuffControl>.Instance.SendPetBuff((uint)actionDisplay.GetVo().Id, ownerID, (uint)(buffVo.id), buffVo.lvl, attDisplay);
            }
        }

        private void CheckSpecialBuff(BaseRoleVo roleVo, SysBuffVo buffVo, BuffData buff)
        {
            for (int i = 0; i < buffVo.valueArray.Length; i++)
            {
                // Rows with fewer than two values are skipped; the branches below also read index
                // 2.
                if (!(buffVo.valueArray[i].Length > 1))
                {
                    continue;
                }

                //检查是否是反弹伤害的buff
                if (buffVo.valueArray[i][0] == 1004)
                {
                    roleVo.BuffReflectEndTime = buff.endTime;
                    int[] arr = buffVo.valueArray[i];  
                    // A second value of 1 marks the third value as a proportion; any other value
                    // makes it a fixed amount.
                    roleVo.BuffReflectHurtPercent = (arr[1] == 1 ? true : false);   //是否是按比例
                    roleVo.BuffReflectHurtValue = arr[2];                           //反弹伤害值或比例
                }

                //护盾吸收伤害buff
                else if (buffVo.valueArray[i][0] == 1012)
                {
                    roleVo.BuffAbsorbEndTime = buff.endTime;
                    int[] arr = buffVo.valueArray[i];
                    if (arr[1] == 1)    //如果是按比例，取得生命比率
                    {
                        // The long product keeps the multiply from overflowing int before
                        // dividing: with arr[2] = 2000 and Hp = 12346, 2000 * 12346 / 10000 =
                        // 2469.2, rounded up to 2470.
                        roleVo.BuffAbsorbValue = (int)Math.Ceiling((float)(arr[2] * (long)roleVo.Hp / 10000F));
                    }
                    else                //如果是绝对值，直接生命值
                    {
                        roleVo.BuffAbsorbValue = arr[2];
                    }

                    // The first absorb buff id is kept; later absorb buffs refresh value and end
                    // time but not the id.
                    if (roleVo.buffAbsortId == 0)
                    {
                        roleVo.buffAbsortId = buff.id;
                    }
                }

                else if (buffVo.valueArray[i][0] == 1011)
                {
                    roleVo.BuffSuckBloodEndTime = buff.endTime;
                    roleVo.BuffSuckBloodBuffLevel = buff.pBuff.lvl;
                    int[] arr = buffVo.valueArray[i];
                    // The third value is in ten-thousandths, so 500 gives a rate of 0.05.
                    roleVo.BuffSuckBloodRate = arr[2] / 10000F;                     
                    //吸到的血取万分比由配置文件读取
                }
                else if (buffVo.valueArray[i][0] == 1025)
                {
                    roleVo.buffHurtMonEndTime = buff.endTime;
                    // Same ten-thousandths scale as the suck-blood rate, with the buff id kept for
                    // later checks.
                    roleVo.buffHurtMon = buffVo.valueArray[i][2] / 10000f;
                    roleVo.buffHurtMonId = buff.id;
                }

            }
        }

        /// <summary>
        /// 检查buff触发效果
        /// </summary>
        /// <param name="buffId"></param>
        /// <param name="lv"></param>
        /// <param name="actionDisplay"></param>
        /// <param name="isAdd"></param>
        public void CheckBuffTriggerSkill(uint buffId, uint lv, ActionDisplay actionDisplay, bool isAdd)
        {
            if (actionDisplay == null)
            {
                return;
            }

            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, lv);

            if (buffVo != null && actionDisplay.IsCheckObject())
            {
                // buff_trigger is [when, skill id]: when 1 fires the skill on add and 2 on
                // removal; shorter arrays trigger nothing.
                if (buffVo.buff_trigger != null && buffVo.buff_trigger.Length >= 2)
                {
                    if (isAdd)
                    {
                        if (buffVo.buff_trigger[0] == 1)
                            actionDisplay.UseSkillNoneAction(buffVo.buff_trigger[1]);
                    }
                    else
                    {
                        if (buffVo.buff_trigger[0] == 2)
                            actionDisplay.UseSkillNoneAction(buffVo.buff_trigger[1]);
                    }
                }
            }
        }

        public void RemoveBuff(uint buffID, ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo roleVo = actionDisplay.GetVo() as BaseRoleVo;

            // The level argument is always 1 here, and the returned flag says whether a buff was
            // actually removed; nothing else happens when it is false.
            bool needUpdate = roleVo.removeBuff(buffID, 1);

            if (needUpdate)
            {
                if (MeVo.instance == roleVo || needSyn)
                {
                    // Display types map to server object types 400 to 1, 402 to 3, 403 to 10, and
                    // 100 or any other type to 2.
                    byte objType = 2;
                    if (actionDisplay.Type == 400)
                    {
                        objType = 1;
                    }
                    else if (actionDisplay.Type == 100)
                    {
                        objType = 2;
                    }
                    else if (actionDisplay.Type == 402)
                    {
                        objType = 3;
                    } 
                    else if (actionDisplay.Type == 403)
                    {
                        objType = 10;
                    } 

                    Singleton<BuffControl>.Instance.RemoveBuff(objType, roleVo.Id, buffID);
                }
            }

            if (needUpdate && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        /// <summary>
        /// 清除目标身上所有的BUFF
        /// </summary>
        /// <param name="actionDisplay"></param>
        /// <param name="removeType">
        /// 只能是常量
        /// (
        /// BUFF_ALL = 1;       清除所有BUFF和DEBUFF
        /// BUFF_ALL_BUFF = 2;  只清除BUFF
        /// BUFF_ALL_DEBUFF = 3;只清除DEBUFF
        /// )
        /// </param>
        /// <param name="rate"></param>
        public void RemoveAllBuff(ActionDisplay actionDisplay, int removeType, int rate)
        {
            BaseRoleVo roleVo = actionDisplay.GetVo() as BaseRoleVo;
            
            // Only the player's own removals are marked for server sync.
            bool isOwner = (roleVo.Id == MeVo.instance.Id);
            // Walking from the end keeps lower indices valid as RemoveBuff removes entries.
            for (int i = roleVo.BufferCount - 1; i >= 0; i--)
            {
                BuffData buff = roleVo.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);

                bool remove = false;

                //检查是否是不可移出
                if (buffVo.type == 31)  //SBuff_RESERVE
                {
                    remove = false;
                }
                else
                {
                    // Each eligible buff gets its own roll, so with a rate below the maximum some
                    // buffs may go and others stay in one call.
                    if (removeType == BUFF_ALL)
                    {
                        remove = CheckRate(rate);
                    }
                    else if (removeType == BUFF_ALL_BUFF && buffVo.is_debuff == false)
                    {
                        remove = CheckRate(rate);
                    }
                    else if (removeType == BUFF_ALL_DEBUFF && buffVo.is_debuff)
                    {
                        remove = CheckRate(rate);
                    }
                }

                if (remove)
                {
                    RemoveBuff(buff.id, actionDisplay, isOwner);
                }
            }
        }

        private bool CheckRate(int rate)
        {   
            //0-10000万分比
            int random = MathUtils.Random();
            // Passes when the roll is at most rate; with the 0 to 10000 range a rate of 10000
            // always passes and 3000 passes about 30% of the time.
            if (random <= rate)
            {
                return true;
            }
            return false;
        }

        public void AwakeAfterBeAttack(ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo roleVo = actionDisplay.GetVo() as BaseRoleVo;

            // A sleeping role loses buff 100007 through RemoveBuff, so sync and attribute rules
            // match any other removal.
            if (roleVo.isSleep())
            {
                RemoveBuff(100007, actionDisplay, needSyn);
            }
        }
    }

    public class BuffParm
    {
        /// <summary>
        /// Multiplies last_val_pet in MakePBuff; a null BuffParm adds nothing.
        /// </summary>
        public int petEvolution;        //侠客的进化状态
    }
}
