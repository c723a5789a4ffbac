/*
 * Static helpers for player jobs, sex, skill and hair ids, damage permission and attribute display
 * text. Attribute data moves in two steps: raw uint[][] rows or uint dictionaries become PKeyValue
 * lists through GetPKeyValueBySysVo, and GetAttrByPKeyValue then turns those lists into
 * name-to-text dictionaries. GetDicByAttr chains both steps. Names come from LanguageManager and
 * VoUtils. The class keeps no state, and the damage checks read the current map flags from
 * MapParser.Instance on each call.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;

namespace Assets.Scripts.com.game.consts
{
    public class PlayerConst
    {
        public enum PlayerJobConst
        {
            JOB_NONE    = 0, // 无职业
            JOB_JIANZUN = 1, // 剑尊
            JOB_YAOHU   = 2, // 妖狐
            JOB_MOYING  = 3, // 魔影
            JOB_MAX     = 4
        }

        public PlayerConst()
        { }

        /// <summary>
        /// JOB_NONE, values at or above JOB_MAX and any other undefined value give an empty string;
        /// the three real jobs map to their localized word keys.
        /// </summary>
        public static string getJobNameById(PlayerJobConst job)
        {
            if (job >= PlayerJobConst.JOB_MAX || job == PlayerJobConst.JOB_NONE)
                return string.Empty;

            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                    return LanguageManager.GetWord("PlayerConst_100");
                case PlayerJobConst.JOB_YAOHU:
                    return LanguageManager.GetWord("PlayerConst_200");
                case PlayerJobConst.JOB_MOYING:
                    return LanguageManager.GetWord("PlayerConst_300");
            }

            return string.Empty;
        }

        //任务显示要把其它类型的也加进dic
        public static Dictionary<uint, uint> AddAttr(Dictionary<uint, uint>dic, uint[][] attr)
        {
            // Adds each [key, value] row into dic in place and returns that same instance. Rows
            // shorter than two entries are skipped, and repeated keys add up, e.g. rows {5,10} and
            // {5,3} give dic[5] = 13.
            for (int i = 0; i < attr.Length; i++)
            {
                if (attr[i].Length < 2)
                    continue;

                uint key = attr[i][0];
                if (dic.ContainsKey(key))
                    dic[attr[i][0]] += attr[i][1];
                else
                    dic[attr[i][0]] = attr[i][1];
            }

            return dic;
        }

        /// <summary>
        /// Only YAOHU gives 2; JIANZUN, MOYING and any other value give 1.
        /// </summary>
        public static int getSexByJob(PlayerJobConst job)
        {
            switch (job)
            {
                case PlayerJobConst.JOB_JIANZUN:
                case PlayerJobConst.JOB_MOYING: return 1;
                case PlayerJobConst.JOB_YAOHU: return 2;
            }
            return 1;
        }

        /// <summary>
        /// 伤害判断
        /// </summary>
        public static bool CheckCanDamage(RoleDisplay role)
        {
            // Damage is refused only when the role's fight mode is PVE and the current map is none
            // of the listed exception maps; every other case allows it.
            if (role.PlayerVo.FightMode == FightMode.PVE && !MapParser.Instance.Is3_10 && !MapParser.Instance.IsKingWarMap && !MapParser.Instance.IsSoloMap && !MapParser.Instance.isChallengeBattle)
                return false;

            return true;
        }

        /// <summary>
        /// Same rule as CheckCanDamage, but it reads the fight mode of the pet's master.
        /// </summary>
        public static bool CheckPetCanDamage(PetDisplay pet)
        {
            if (pet.MasterDisplay.PlayerVo.FightMode == FightMode.PVE && !MapParser.Instance.Is3_10 && !MapParser.Instance.IsKingWarMap && !MapParser.Instance.IsSoloMap && !MapParser.Instance.isChallengeBattle)
                return false;

            return true;
        }

        public static uint GetHairSkin(uint hairModel, uint hairColor)
        {
            // Packs model and color into one id, e.g. model 12 with color 3 gives 1203; the color
            // must stay below 100 or it spills into the next model's range.
            return hairModel * 100 + hairColor;
        }

        public static uint GetSkillId(uint skillId)
        {
            // Ids of 100000 and above lose their last digit through integer division, e.g. 1001015
            // becomes 100101; 99999 is returned unchanged.
            uint tskillId = skillId >= 100000u ? skillId / 10u : skillId;
            skillId = tskillId;
            return skillId;
        }

        /// <summary>
        /// 获取属性的名称
        /// </summary>
        public static string getPropertyNameById(PropertyConst propertyId, bool isMergeAtkName = false)
        {
            // With isMergeAtkName, the min and max of each attack or defense pair share one label
            // so that a range shows as a single row; otherwise VoUtils gives the name for each
            // property.
            if (isMergeAtkName)
            {
                switch (propertyId)
                {
                    case PropertyConst.att_p_min:
                    case PropertyConst.att_p_max:
                        return LanguageManager.GetWord("PlayerConst_6700");
                    case PropertyConst.att_m_min:
                    case PropertyConst.att_m_max:
                        return LanguageManager.GetWord("PlayerConst_6800");
                    case PropertyConst.att_min:
                    case PropertyConst.att_max:
                        return "攻击";
                    case PropertyConst.def_min:
                    case PropertyConst.def_max:
                        return "防御";
                }
            }
            return VoUtils.GetRoleAttr((int)propertyId);
        }

        //普通属性
        public static Dictionary<string, string> GetAttrByPKeyValue(List<PCustomDataType.PKeyValue> attr, bool state = true)
        {
            // Keys are display names, so two entries that resolve to the same name overwrite each
            // other and the last one wins. A null list gives an empty dictionary, and key 0 is
            // skipped.
            Dictionary<string, string> AttrDic = new Dictionary<string, string>();
            if (attr == null) return AttrDic;
            for (int i = 0; i < attr.Count; i++)
            {
                if (attr[i].key == 0) continue;
                if (IsSpecialPro(attr[i].key) && state)
                {
                    //特殊属性
                    AttrDic[getPropertyNameById((PropertyConst)attr[i].key, true)] = GetSpecialPropertyByList(attr[i], attr);
                }
                else
                {
                    // Percentage properties are formatted through VoUtils.GetAttr; all others are
                    // shown as their plain integer.
                    if (VoUtils.IsPercent((PropertyConst)attr[i].key))
                        AttrDic[getPropertyNameById((PropertyConst)attr[i].key)] = VoUtils.GetAttr(attr[i].val);
                    else
                        AttrDic[getPropertyNameById((PropertyConst)attr[i].key)] = attr[i].val.ToString();
                }
            };
            return AttrDic;
        }

        //基础属性转alink
        public static Dictionary<string, string> GetAttrByPKeyValue(List<PCustomDataType.PKvt> attr, bool state = true)
        {
            // Splits each PKvt into two parallel lists that share indices: one takes the base val
            // and the other takes type as its value, and the loop below reads both at the same
            // index.
            List<PCustomDataType.PKeyValue> attrKeyVal = new List<PCustomDataType.PKeyValue>();
            List<PCustomDataType.PKeyValue> attrKurikesituVal = new List<PCustomDataType.PKeyValue>();
            for (int i = 0; i < attr.Count; i++)
            {
                attrKeyVal.Add(new PCustomDataType.PKeyValue { key = attr[i].key, val = attr[i].val });
            }
            for (int i = 0; i < attr.Count; i++)
            {
                attrKurikesituVal.Add(new PCustomDataType.PKeyValue { key = attr[i].key, val = attr[i].type });
            }

            Dictionary<string, string> AttrDic = new Dictionary<string, string>();
            if (attrKeyVal == null) return AttrDic;
            for (int i = 0; i < attrKeyVal.Count; i++)
            {
                if (attrKeyVal[i].key == 0) continue;

                // A nonzero type value adds a colored bonus suffix, e.g. val 100 with type 20
                // gives "100   [129f31]+20"; a type of 0 adds nothing.
                if (VoUtils.IsPercent((PropertyConst)attrKeyVal[i].key))
                    AttrDic[getPropertyNameById((PropertyConst)attrKeyVal[i].key)] = VoUtils.GetAttr(attrKeyVal[i].val) + (attrKurikesituVal[i].val == 0 ? "" : "   [129f31]+" + VoUtils.GetAttr(attrKurikesituVal[i].val));
                else
                    AttrDic[getPropertyNameById((PropertyConst)attrKeyVal[i].key)] = attrKeyVal[i].val.ToString() + (attrKurikesituVal[i].val == 0 ? "" : "   [129f31]+" + attrKurikesituVal[i].val.ToString());
            };
            return AttrDic;
        }

        public static List<PCustomDataType.PKeyValue> GetPKeyValueBySysVo(uint[][] attribute)
        {
            // An empty array gives null rather than an empty list, and GetAttrByPKeyValue turns
            // that null into an empty dictionary. Null rows and rows with key 0 are skipped, and
            // every other row needs at least two entries.
            if (attribute.Length < 1)
                return null;

            List<PCustomDataType.PKeyValue> attr = new List<PCustomDataType.PKeyValue>();
            for (int i = 0; i < attribute.Length; i++)
            {
                if (attribute[i] == null || attribute[i][0] == 0)
                    continue;

                PCustomDataType.PKeyValue p = new PCustomDataType.PKeyValue();
                p.key = attribute[i][0];
                p.val = attribute[i][1];
                attr.Add(p);
            }

            return attr;
        }

        //PKeyValue集合
        public static List<PCustomDataType.PKeyValue> GetPKeyValueBySysVo(Dictionary<uint, uint> dic)
        {
            // An empty dictionary gives null. A null dictionary throws when Count is read;
            // GetPKeyValueByDic is the variant that accepts null.
            if (dic.Count < 1)
                return null;

            List<PCustomDataType.PKeyValue> attr = new List<PCustomDataType.PKeyValue>();
            foreach (KeyValuePair<uint, uint> kv in dic)
            {
                PCustomDataType.PKeyValue p = new PCustomDataType.PKeyValue();
                p.key = kv.Key;
                p.val = kv.Value;
                attr.Add(p);
            }

            return attr;
        }

        public static List<PCustomDataType.PKeyValue> GetPKeyValueByDic(Dictionary<uint, uint> dic)
        {
            // Same conversion as GetPKeyValueBySysVo for dictionaries, except that a null input
            // also gives null.
            if (dic == null || dic.Count < 1)
                return null;

            List<PCustomDataType.PKeyValue> attr = new List<PCustomDataType.PKeyValue>();
            foreach (KeyValuePair<uint, uint> kv in dic)
            {
                PCustomDataType.PKeyValue p = new PCustomDataType.PKeyValue();
                p.key = kv.Key;
                p.val = kv.Value;
                attr.Add(p);
            }

            return attr;
        }

        public static string GetJobName(byte job, uint turnLvl)
        {
            // Looks up the job table row by job and turn level. When no row exists, it falls back
            // to the base localized job names, so an unknown job gives an empty string.
            SysJob sysJob = BaseDataMgr.instance.GetDataById<SysJob>(job, turnLvl);
            if (sysJob == null)
                return GetJobName(job);//为了兼容测试环境数据和线上不一致的情况
            return sysJob.name;
        }

        /// <summary>
        /// Compares against the enum values cast to uint; 0 and anything from 4 up give an empty
        /// string.
        /// </summary>
        public static string GetJobName(uint job)
        {
            if (job == (uint)PlayerJobConst.JOB_JIANZUN)
                return LanguageManager.GetWord("PlayerConst_100");
            if (job == (uint)PlayerJobConst.JOB_YAOHU)
                return LanguageManager.GetWord("PlayerConst_200");
            if (job == (uint)PlayerJobConst.JOB_MOYING)
                return LanguageManager.GetWord("PlayerConst_300");
            return string.Empty;
        }

        // '5006:100|5007:10'
        public static Dictionary<string, string> GetDicByAttr(uint[][] attribute, bool state = true)
        {
            // Empty input becomes null after the conversion and ends as an empty dictionary.
            return GetAttrByPKeyValue(GetPKeyValueBySysVo(attribute), state);
        }

        public static Dictionary<string, string> GetDicByAttr(Dictionary<uint, uint> attr, bool state = true)
        {
            return GetAttrByPKeyValue(GetPKeyValueBySysVo(attr), state);
        }

        public static StringPlus ConvertToColorStr(string val, string colorPrefix)
        {
            // Puts colorPrefix in front of every non-space character and drops the spaces, e.g. "a
            // b" with prefix "X" gives "XaXb".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Remove(0, sb.Length);

            for (int i = 0; i < val.Length; i++)
            {
                char c = val[i];
                if (c.Equals(' ')) continue;

                sb.Append(colorPrefix);
                sb.Append(c);
            }

            return sb.ToString();
        }

        public static uint GetFightPointByKeyValue(List<PCustomDataType.PKeyValue> keyValue)
        {
            // A null list gives 0. A later entry with the same key overwrites an earlier one, and
            // each value is cast to int before the fight point is computed as physical attack type
            // with 0 as the last argument.
            if (keyValue == null) return 0;

            Dictionary<PropertyConst, int> attr = new Dictionary<PropertyConst, int>();
            foreach (PCustomDataType.PKeyValue item in keyValue)
            {
                attr[(PropertyConst)item.key] = (int)item.val;
            }
            return GoodsConst.CalcFightPoint(attr,AttType.phy, 0);
        }

        public static string GetSpecialPropertyByList(PCustomDataType.PKeyValue pk, List<PCustomDataType.PKeyValue> list)
        {
            // Builds "min-max" text for an attack or defense pair. For each case it finds the
            // partner entry in the same list by its numeric key and removes it from the caller's
            // list, so the pair is shown only once. A missing partner shows 0 on that side, e.g.
            // att_min 50 with a partner of 80 gives "50-80" and with no partner gives "50-0". Any
            // other key gives an empty string.
            switch ((PropertyConst)pk.key)
            {
                case PropertyConst.att_min:
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].key == 33u)
                        {
                            string str = pk.val + "-" + list[i].val;
                            list.Remove(list[i]);
                            return str;
                        }
                    }
                    return pk.val + "-0";
                case PropertyConst.att_max:
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].key == 32u)
                        {
                            string str = list[i].val + "-" + pk.val;
                            list.Remove(list[i]);
                            return str;
                        }
                    }
                    return "0-" + pk.val;
                case PropertyConst.def_min:
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].key == 223u)
                        {
                            string str = pk.val + "-" + list[i].val;
                            list.Remove(list[i]);
                            return str;
                        }
                    }
                    return pk.val + "-0";
                case PropertyConst.def_max:
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].key == 34u)
                        {
                            string str = list[i].val + "-" + pk.val;
                            list.Remove(list[i]);
                            return str;
                        }
                    }
                    return "0-" + pk.val;
            }
            return string.Empty;
        }

        public static bool IsSpecialPro(uint pro)
        {
            return false;
        }

    }
}
