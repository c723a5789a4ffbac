/*
 * Holds the player's guarder list from the server and answers lookups against it and against the
 * guarder config tables. The list stays null until the first 170_1 or 170_2 reply, and every
 * lookup treats null as empty, returning 0 or null. InitGuarderInfo replaces the list,
 * UpdateGuarderInfo merges by instance id, and OnOrOffGuard moves guarders into or out of slots.
 * Listeners are told through DataUpdate with the two codes, and the skills of worn guarders are
 * copied to the player's passive skill list.
 */
using Com.Game.Module;
using com.game.module.test;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.consts;
using com.game.data;

namespace Com.Game.Module.Guard
{
    public class GuarderMode : BaseMode<GuarderMode>
    {
        public const int UPDATE_GUARDER = 1;

        public const int EQUIP_GUARDER = 2;

        /// <summary>
        /// Entries carry an instance id (id) and a config id (guarderId); lookups use one or the
        /// other, and pos 0 means not worn.
        /// </summary>
        List<PCustomDataType.PGuarder> info;

        public GuarderMode()
        {

        }

        public uint GetGuardExp(uint guarderId)
        {
            if (info != null)
            {
                foreach (PCustomDataType.PGuarder guarder in info)
                {
                    if (guarder.guarderId == guarderId)
                    {
                        return guarder.exp;
                    }
                }
            }
            return 0;
        }

        public List<PCustomDataType.PGuarder> GetGuarderList()
        {
            return info;
        }
        public uint GuarderId
        {
            get{return 164003;}
        }

        public List<SysGuarder> GetAllGuarderList()
        {
            return BaseDataMgr.instance.GetDataListByType<SysGuarder>();
        }

        /// <summary>
        /// Matches the instance id, whereas GetPGurader matches the config id.
        /// </summary>
        public PCustomDataType.PGuarder GetPGuraderByOId(uint id)
        {
            if (info != null)
            {
                foreach (PCustomDataType.PGuarder guarder in info)
                {
                    if (guarder.id == id)
                    {
                        return guarder;
                    }
                }
            }
            return null;
        }

        public PCustomDataType.PGuarder GetPGurader(uint guarderId)
        {
            if (info != null)
            {
                foreach (PCustomDataType.PGuarder guarder in info)
                {
                    if (guarder.guarderId == guarderId)
                    {
                        return guarder;
                    }
                }
            }
            return null;
        }

        public uint GetGuardLvl(uint guarderId)
        {
            if (info != null)
            {
                foreach (PCustomDataType.PGuarder guarder in info)
                {
                    if (guarder.guarderId == guarderId)
                    {
                        return guarder.lvl;
                    }
                }
            }
            return 0;
        }

        public uint GetLvlUpExp(uint id)
        {
            // Level 0, which is also the result when there is no entry, is read as level 1; rows
            // are keyed id * 100 + level, e.g. config 12 at level 3 reads row 1203.
            uint lvl = GetGuardLvl(id);
            if (lvl == 0)
                lvl = 1;
            SysGuarderExp vo = BaseDataMgr.instance.GetDataById<SysGuarderExp>(id*100 + lvl);
            return vo.exp;
        }

        public uint GetGuardMaxLvl(uint id)
        {
            // Exp rows for one guarder are keyed id * 100 + level, so count its consecutive rows.
            uint lvl = 0;
            // E.g. rows 1201 to 1205 present and 1206 absent give 5; no row 1201 gives 0.
            while (BaseDataMgr.instance.GetDataById<SysGuarderExp>(id * 100 + lvl + 1) != null)
                lvl++;
            return lvl;
        }

        public List<uint[]> GetGrowAttr(uint id, int lvl = -1)
        {
            uint lvlUp = 0;
            // A negative lvl, the default, uses the current level from the list.
            if (lvl < 0)
                lvlUp = GetGuardLvl(id);
            else
                lvlUp = (uint)lvl;
            SysGuarder vo = BaseDataMgr.instance.GetDataById<SysGuarder>(id);
            List<uint[]> list = new List<uint[]>();
            for (int i = 0; i < vo.grow_attribute.Length; i++)
            {
                uint[][] att = vo.grow_attribute[i];
                for (int j = 0; j < att.Length; j++)
                {
                    uint type = att[j][0];
                    uint baseValue = att[j][1];
                    uint upValue = att[j][2];
                    // Each triple is type, base and per-level step, scaled linearly: base 100 with
                    // step 20 at level 3 gives 160; all groups are flattened into one list.
                    list.Add(new uint[] { type, baseValue + upValue * lvlUp });
                }
            }
            return list;
        }

        /// <summary>
        /// 获取装备在身上的守护兽
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public PCustomDataType.PGuarder GetGuarderOnBody(int pos = 1)
        {
            if (info == null)
                return null;
            foreach (PCustomDataType.PGuarder guarder in info)
            {
                // Returns the first entry in the matching slot; pos 0 is the not-worn value.
                if (guarder.pos == pos)
                {
                    return guarder;
                }
            }
            return null;
        }

        public SysItemVo GetItemByGuarder(uint guardId)
        {
            string id = guardId.ToString();
            // Finds the first guard-type item whose other field equals the config id as text, or
            // null when none matches.
            return BaseDataMgr.instance.GetDataListByType<SysItemVo>().Find(o => 
            {
                return GoodsConst.IsGuard(o) && o.other == id;
            });
        }

        public void InitGuarderInfo(List<PCustomDataType.PGuarder> list)
        {
            // Takes the list as given and rebuilds skills without raising DataUpdate.
            info = list;
            UpdateGuarderSkill();
        }

        public void UpdateGuarderInfo(List<PCustomDataType.PGuarder> list)
        {
            if (info == null)
            {
                info = list;
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Matches on instance id: a new id is appended and a known one is replaced in
                    // place; when the model has no list yet, the incoming list is taken whole.
                    int j = info.FindIndex(o => 
                    {
                        return o.id == list[i].id;
                    });
                    if (j == -1)
                    {
                        info.Add(list[i]);
                    }
                    else
                    {
                        info[j] = list[i];
                    }
                }
            }
            DataUpdate(UPDATE_GUARDER);
           
        }

        public void OnOrOffGuard(GuarderOnOffMsg_170_3 msg)
        {
            uint onId = msg.onId;
            uint offId = msg.offId;
            // An id of 0 means no guarder on that side, and unknown ids are skipped.
            if (onId != 0)
            {
                PCustomDataType.PGuarder onG = GetPGuraderByOId(onId);
                if (onG != null)
                    onG.pos = msg.pos;
            }
            if (offId != 0)
            {
                PCustomDataType.PGuarder offG = GetPGuraderByOId(offId);
                if (offG != null)
                    offG.pos = 0;
            }
            // EQUIP_GUARDER is raised before UPDATE_GUARDER, and skills are rebuilt after both.
            DataUpdate(EQUIP_GUARDER);
            DataUpdate(UPDATE_GUARDER);

            UpdateGuarderSkill();
        }

        public void UpdateGuarderSkill()
        {
            if (info != null)
            {
                List<uint> skill = com.game.vo.MeVo.instance.guarderSkillList;
                // The player's skill list is cleared in place and refilled with the skills of
                // every guarder whose pos is non-zero, then passive skills are re-initialised if
                // the player object exists.
                skill.Clear();
                foreach (PCustomDataType.PGuarder guarder in info)
                {
                    if (guarder.pos != 0)
                    {
                        var sys = BaseDataMgr.instance.GetDataById<SysGuarder>(guarder.guarderId);
                        skill.AddRange(sys.skill);
                    }
                }
                if (com.game.AppMap.Instance.me != null)
                {
                    com.game.AppMap.Instance.me.InitPassiveSkill();
                }
            }
        }
    }
}
