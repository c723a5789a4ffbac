using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;

/// <summary>
/// Conversions views share: filling a grid with copies of an item, attribute names and values
/// (percent attributes are in ten-thousandths: 1250 shows "12.5%"), attribute sums keyed by
/// attribute id, currencies (a currency's goods id is 900000 + its money type), equipment rows,
/// numbers in short or Chinese form, and job names.
/// </summary>
public static class VoUtils
{
    private static readonly string[] ChineseDigits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

    private static readonly string[] JobNames = { "", "剑士", "枪手", "法师" };

    private static readonly string[] EquipPosNames = { "", "武器", "头盔", "衣服", "护腿", "鞋子", "项链", "戒指", "手镯", "护符", "勋章" };

    private static readonly string[] WeekNames = { "", "周一", "周二", "周三", "周四", "周五", "周六", "周日" };

    private static readonly string[] WingEquipPosNames = { "", "羽冠", "羽翎", "羽坠", "羽晶" };

    /// <summary>
    /// Display names of the attributes callers show most; other ids show their key name.
    /// </summary>
    private static readonly Dictionary<PropertyConst, string> AttrNames = new Dictionary<PropertyConst, string>
    {
        { PropertyConst.hp, "生命" }, { PropertyConst.mp, "魔法" },
        { PropertyConst.att, "攻击" }, { PropertyConst.att_min, "攻击下限" }, { PropertyConst.att_max, "攻击上限" },
        { PropertyConst.att_p_min, "物攻下限" }, { PropertyConst.att_p_max, "物攻上限" },
        { PropertyConst.att_m_min, "魔攻下限" }, { PropertyConst.att_m_max, "魔攻上限" },
        { PropertyConst.def_min, "防御下限" }, { PropertyConst.def_max, "防御上限" },
        { PropertyConst.def_p, "物防" }, { PropertyConst.def_m, "魔防" },
        { PropertyConst.hit, "命中" }, { PropertyConst.dodge, "闪避" }, { PropertyConst.crit, "暴击" },
        { PropertyConst.flex, "韧性" }, { PropertyConst.luck, "幸运" }, { PropertyConst.speed, "移速" },
        { PropertyConst.att_speed, "攻速" }, { PropertyConst.crit_hurt, "暴击伤害" },
        { PropertyConst.hurt_add, "伤害加成" }, { PropertyConst.hurt_re, "伤害减免" },
        { PropertyConst.hp_per, "生命加成" }, { PropertyConst.att_max_per, "攻击加成" },
        { PropertyConst.recover_hp, "生命恢复" }, { PropertyConst.recover_mp, "魔法恢复" },
    };

    // ---- grids ----

    /// <summary>
    /// count active items under grid, copies of its first child (the template row the prefab's grid
    /// holds); extra children are hidden.
    /// </summary>
    public static List<GameObject> GetGameObjList(this UIGrid grid, int count)
    {
        if (grid == null) return new List<GameObject>();
        foreach (Transform first in grid.transform)
        {
            return GetGameObjList(grid, first.gameObject, count);
        }
        return new List<GameObject>();
    }

    /// <summary>
    /// count active items under grid, made from template when the grid lacks them (a template
    /// that is itself a child of the grid is used as the first item). Extra children are hidden;
    /// with reposition the grid is laid out again.
    /// </summary>
    public static List<GameObject> GetGameObjList(this UIGrid grid, GameObject template, int count, bool reposition = false)
    {
        List<GameObject> list = new List<GameObject>();
        if (grid == null) return list;
        Transform root = grid.transform;
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject child = root.GetChild(i).gameObject;
            if (list.Count < count)
            {
                list.Add(child);
            }
            else
            {
                child.SetActive(false);
            }
        }
        while (list.Count < count && template != null)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, template);
            list.Add(go);
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(true);
        }
        if (template != null && template.transform.parent != root && count > 0)
        {
            template.SetActive(false);
        }
        if (reposition) grid.Reposition();
        return list;
    }

    // ---- attributes ----

    /// <summary>
    /// A buff of the player's own list that the buff table marks to be shown (show): the
    /// server-run buffs (experience potion, kill streak) that the global buff list shows and whose
    /// expiry the server handles itself.
    /// </summary>
    public static bool IsGlobalBuff(PBuff buff)
    {
        SysBuffVo vo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.lvl);
        return vo != null && vo.show;
    }

    /// <summary>
    /// Percent attributes: rates, chances and bonuses, given in ten-thousandths.
    /// </summary>
    public static bool IsPercent(PropertyConst type)
    {
        string name = type.ToString();
        return name.EndsWith("_per") || name.EndsWith("_pro") || name.EndsWith("_rate") || name.EndsWith("probability")
            || name.EndsWith("resistance") || name.StartsWith("ratio_") || name.StartsWith("hurt_add") || name.StartsWith("hurt_re")
            || name.StartsWith("hurtRe") || name.EndsWith("ahurt") || name.EndsWith("ahurt_reduce") || name.EndsWith("_add")
            || name == "crit_hurt" || name == "hurt_reduce" || name == "suck_blood" || name == "def_ignore";
    }

    /// <summary>
    /// A percent value from ten-thousandths: 1250 gives "12.5%".
    /// </summary>
    public static string GetAttr(ulong value)
    {
        return (value / 100f).ToString("0.##") + "%";
    }

    public static string GetAttr(long value)
    {
        return (value / 100f).ToString("0.##") + "%";
    }

    /// <summary>
    /// value as attribute key shows it: percent attributes as a percent, others as a number.
    /// </summary>
    public static string GetAttr(ulong value, PropertyConst key)
    {
        return IsPercent(key) ? GetAttr(value) : value.ToString();
    }

    /// <summary>
    /// As GetAttr(value, PropertyConst); key 0 (no attribute) means a percent value.
    /// </summary>
    public static string GetAttr(ulong value, uint key)
    {
        return key == 0 ? GetAttr(value) : GetAttr(value, (PropertyConst)key);
    }

    public static string GetAttr(ulong value, int key)
    {
        return GetAttr(value, (uint)key);
    }

    public static string GetAttr(ulong value, ulong key)
    {
        return GetAttr(value, (uint)key);
    }

    public static string GetRoleAttr(int id)
    {
        string name;
        if (AttrNames.TryGetValue((PropertyConst)id, out name)) return name;
        return ((PropertyConst)id).ToString();
    }

    /// <summary>
    /// value of attribute type shown as the attribute shows it; with add above 0 the bonus follows
    /// as "+add".
    /// </summary>
    public static string GetAttrValue(PropertyConst type, uint add, uint value)
    {
        string s = GetAttr(value, type);
        return add > 0 ? s + "+" + GetAttr(add, type) : s;
    }

    public static string GetAttrValue(uint type, uint add, uint value)
    {
        return GetAttrValue((PropertyConst)type, add, value);
    }

    /// <summary>
    /// "name:value" (separator sep) with name and value each put through their format ({0});
    /// newline puts the value on its own line, showName false leaves the name out.
    /// </summary>
    public static string RoleAttrFormat(PropertyConst type, ulong value, bool newline, bool showName, bool showValue,
        string sep, string nameFormat, string valueFormat, bool plus)
    {
        string name = showName ? GetRoleAttr((int)type) : string.Empty;
        string val = showValue ? (plus ? "+" : string.Empty) + GetAttr(value, type) : string.Empty;
        if (!string.IsNullOrEmpty(nameFormat)) name = string.Format(nameFormat, name);
        if (!string.IsNullOrEmpty(valueFormat)) val = string.Format(valueFormat, val);
        if (!showName) return val;
        return name + (showValue ? sep : string.Empty) + (newline ? "\n" : string.Empty) + val;
    }

    /// <summary>
    /// The name and shown value of an [attribute id, value] row.
    /// </summary>
    public static void GetAttr3(uint[] arr, out string name, out string value)
    {
        name = arr != null && arr.Length > 0 ? GetRoleAttr((int)arr[0]) : string.Empty;
        value = arr != null && arr.Length > 1 ? GetAttr(arr[1], (PropertyConst)arr[0]) : string.Empty;
    }

    /// <summary>
    /// The name and shown value of an attribute row whose first number is the id and last the
    /// value ([id, value] or [id, kind, value]).
    /// </summary>
    public static void GetAttr4(int[] arr, out string name, out string value)
    {
        name = arr != null && arr.Length > 0 ? GetRoleAttr(arr[0]) : string.Empty;
        value = arr != null && arr.Length > 1 ? GetAttr((ulong)arr[arr.Length - 1], (PropertyConst)arr[0]) : string.Empty;
    }

    /// <summary>
    /// value of attribute key as it is shown.
    /// </summary>
    public static string GetAttr5(int key, uint value)
    {
        return GetAttr(value, (PropertyConst)key);
    }

    /// <summary>
    /// Adds val to key in dic.
    /// </summary>
    public static void MergeAttrByKeyVal(uint key, uint val, Dictionary<uint, uint> dic)
    {
        uint old;
        dic.TryGetValue(key, out old);
        dic[key] = old + val;
    }

    /// <summary>
    /// Adds every [key, value] row of arr to dic.
    /// </summary>
    public static void MergeAttrByArr(uint[][] arr, Dictionary<uint, uint> dic)
    {
        if (arr == null) return;
        foreach (uint[] row in arr)
        {
            if (row != null && row.Length >= 2) MergeAttrByKeyVal(row[0], row[1], dic);
        }
    }

    public static void MergeAttr(Dictionary<PropertyConst, int> from, Dictionary<uint, uint> dic)
    {
        if (from == null) return;
        foreach (KeyValuePair<PropertyConst, int> kv in from)
        {
            MergeAttrByKeyVal((uint)kv.Key, (uint)kv.Value, dic);
        }
    }

    /// <summary>
    /// list with val added to the [key, value] row of key (a row is added when there is none).
    /// </summary>
    public static List<uint[]> MergeAttr(List<uint[]> list, uint key, uint val)
    {
        if (list == null) list = new List<uint[]>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Length >= 2 && list[i][0] == key)
            {
                list[i] = new uint[] { key, list[i][1] + val };
                return list;
            }
        }
        list.Add(new uint[] { key, val });
        return list;
    }

    /// <summary>
    /// Shows [key, value] rows as two columns: names in nameLabel and values in valueLabel, one
    /// row a line, each put through its format ({0}) when given. A null label is skipped.
    /// </summary>
    public static void FormatAttr(List<uint[]> list, UILabel nameLabel, UILabel valueLabel, string nameFormat = null, string valueFormat = null)
    {
        System.Text.StringBuilder names = new System.Text.StringBuilder();
        System.Text.StringBuilder values = new System.Text.StringBuilder();
        if (list != null)
        {
            foreach (uint[] row in list)
            {
                if (row == null || row.Length < 2) continue;
                if (names.Length > 0) { names.Append('\n'); values.Append('\n'); }
                string name = GetRoleAttr((int)row[0]);
                string value = GetAttr(row[1], (PropertyConst)row[0]);
                names.Append(string.IsNullOrEmpty(nameFormat) ? name : string.Format(nameFormat, name));
                values.Append(string.IsNullOrEmpty(valueFormat) ? value : string.Format(valueFormat, value));
            }
        }
        if (nameLabel != null) nameLabel.text = names.ToString();
        if (valueLabel != null) valueLabel.text = values.ToString();
    }

    /// <summary>
    /// Attribute sums keyed by attribute id, from a dictionary keyed by PropertyConst.
    /// </summary>
    public static Dictionary<uint, uint> FormatAttr(Dictionary<PropertyConst, int> dic)
    {
        Dictionary<uint, uint> result = new Dictionary<uint, uint>();
        MergeAttr(dic, result);
        return result;
    }

    /// <summary>
    /// The other way: attribute sums keyed by PropertyConst.
    /// </summary>
    public static Dictionary<PropertyConst, int> RevertFormatAttr(Dictionary<uint, uint> dic)
    {
        Dictionary<PropertyConst, int> result = new Dictionary<PropertyConst, int>();
        if (dic == null) return result;
        foreach (KeyValuePair<uint, uint> kv in dic)
        {
            result[(PropertyConst)kv.Key] = (int)kv.Value;
        }
        return result;
    }

    /// <summary>
    /// Attack kind of a job: the magic job (3) attacks with magic, the others physically.
    /// </summary>
    public static AttType getAttType(int job)
    {
        return job == 3 ? AttType.magic : AttType.phy;
    }

    // ---- currencies ----

    public static uint GetMoneyId(long moneyType)
    {
        return (uint)(900000 + moneyType);
    }

    public static int GetMoneyIcon(uint moneyType)
    {
        SysItemVo vo = BaseDataMgr.instance.getGoodsVo(GetMoneyId(moneyType));
        return vo != null ? vo.icon : 0;
    }

    public static string GetMoneyName(uint moneyType)
    {
        SysItemVo vo = BaseDataMgr.instance.getGoodsVo(GetMoneyId(moneyType));
        return vo != null ? vo.name : string.Empty;
    }

    public static string GetMoneyType(uint moneyType)
    {
        return GetMoneyName(moneyType);
    }

    /// <summary>
    /// Shows need in green when have covers it, else in red.
    /// </summary>
    public static void SetLabelColorByEnough(this UILabel label, long need, long have)
    {
        if (label == null) return;
        label.color = have >= need ? com.game.utils.ColorUtils.colors[1] : com.game.utils.ColorUtils.colors[5];
    }

    // ---- goods and equipment ----

    public static SysEquipVo GetEquiptVo(uint goodsId)
    {
        return BaseDataMgr.instance.getEquipVo(goodsId);
    }

    public static SysEquipVo GetEquiptVo(PGoods goods)
    {
        return goods != null ? GetEquiptVo(goods.goodsId) : null;
    }

    public static string GetEquipPosName(int pos)
    {
        return pos > 0 && pos < EquipPosNames.Length ? EquipPosNames[pos] : string.Empty;
    }

    public static string GetWingEquipPosName(int pos)
    {
        return pos > 0 && pos < WingEquipPosNames.Length ? WingEquipPosNames[pos] : string.Empty;
    }

    /// <summary>
    /// Sprite of an empty equipment slot: "equip_pos_3".
    /// </summary>
    public static string GetEquipPosIcon(int pos)
    {
        return "equip_pos_" + pos;
    }

    // ---- numbers and names ----

    /// <summary>
    /// Counts from 100000 in 万 (ten thousands): 123456 gives "12万"; smaller as they are.
    /// </summary>
    public static string GetStringValue(this ulong value)
    {
        if (value >= 100000000UL) return (value / 100000000UL) + "亿";
        if (value >= 100000UL) return (value / 10000UL) + "万";
        return value.ToString();
    }

    public static string GetStringValue(this uint value)
    {
        return GetStringValue((ulong)value);
    }

    public static string GetStringValue(long value)
    {
        return value < 0 ? "-" + GetStringValue((ulong)(-value)) : GetStringValue((ulong)value);
    }

    /// <summary>
    /// Hit points: from 1000000 in 万 with one decimal ("123.4万").
    /// </summary>
    public static string GetHpStringValue(ulong value)
    {
        if (value >= 1000000UL) return (value / 10000f).ToString("0.#") + "万";
        return value.ToString();
    }

    /// <summary>
    /// {display text, number}: "Lv.12" and "12"; withPrefix false gives "12级".
    /// </summary>
    public static string[] GetLevelString(uint level, bool withPrefix = true)
    {
        return new string[] { withPrefix ? "Lv." + level : level + "级", level.ToString() };
    }

    /// <summary>
    /// A number in Chinese numerals up to 99: 3 "三", 10 "十", 12 "十二", 25 "二十五".
    /// </summary>
    public static string GetChineseNum(long num)
    {
        if (num < 0) return num.ToString();
        if (num < 10) return ChineseDigits[num];
        if (num < 100)
        {
            long tens = num / 10;
            long ones = num % 10;
            return (tens > 1 ? ChineseDigits[tens] : string.Empty) + "十" + (ones > 0 ? ChineseDigits[ones] : string.Empty);
        }
        return num.ToString();
    }

    /// <summary>
    /// Each character as a sprite-font symbol with the prefix: "12" with "yqs_" gives
    /// "yqs_1yqs_2".
    /// </summary>
    public static string ConvertToColorStr(string text, string prefix)
    {
        if (string.IsNullOrEmpty(text)) return string.Empty;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in text)
        {
            sb.Append(prefix).Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// name cut to maxLen characters, with "..." when cut.
    /// </summary>
    public static string GetSimpleName(string name, int maxLen)
    {
        if (name == null || name.Length <= maxLen) return name;
        return name.Substring(0, maxLen) + "...";
    }

    public static string GetJobName(int job)
    {
        return job > 0 && job < JobNames.Length ? JobNames[job] : string.Empty;
    }

    /// <summary>
    /// Job icon sprite: "job_2".
    /// </summary>
    public static string GetJobSpName(int job)
    {
        return "job_" + job;
    }

    /// <summary>
    /// The next day the activity opens, by server time: "今天", a weekday ("周三") from its
    /// day_special weekdays (1 Monday ... 7 Sunday), or "每天" when it lists none.
    /// </summary>
    public static string GetActivityOpenWeek(SysCrontabActivity vo)
    {
        if (vo == null || vo.day_special == null || vo.day_special.Length == 0) return "每天";
        int today = com.game.utils.TimeUtil.GetCurWeekDay();
        for (int i = 0; i < 7; i++)
        {
            int day = (today - 1 + i) % 7 + 1;
            if (Array.IndexOf(vo.day_special, (uint)day) >= 0)
            {
                return i == 0 ? "今天" : WeekNames[day];
            }
        }
        return "每天";
    }

    /// <summary>
    /// A shallow copy of list.
    /// </summary>
    public static List<T> CloneList<T>(List<T> list)
    {
        return list != null ? new List<T>(list) : new List<T>();
    }

    /// <summary>
    /// Kind of goods: Equip for an equipment id (GoodsMode keeps those in EquipDic), else its
    /// SysItemVo type (0 when the goods is not in the table).
    /// </summary>
    public static GoodsMode.GoodsType GetGoodsType(PGoods goods)
    {
        if (goods != null && GoodsConst.IsEquip(goods.goodsId))
        {
            return GoodsMode.GoodsType.Equip;
        }
        SysItemVo vo = goods != null ? BaseDataMgr.instance.getGoodsVo(goods.goodsId) : null;
        return (GoodsMode.GoodsType)(vo != null ? vo.type : 0);
    }

    public static int GetGoodsSubType(uint goodsId)
    {
        SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goodsId);
        return vo != null ? vo.subtype : 0;
    }

    /// <summary>
    /// The skill the equipment carries (0 for none).
    /// </summary>
    public static uint GetEquiptSkillID(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo != null && vo.equip_skill > 0 ? (uint)vo.equip_skill : 0u;
    }

    /// <summary>
    /// The equipment's name in its quality colour.
    /// </summary>
    public static string GetEquipNameShow(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo != null ? com.game.utils.ColorUtils.GetEquipColor(vo.color, vo.name) : string.Empty;
    }

    /// <summary>
    /// Equipment the smelt page would pick by default: its quality is at or below the collect
    /// colour setting and it is not a wing (type 7).
    /// </summary>
    public static bool IsRubbishEquip(PGoods goods)
    {
        SysEquipVo vo = GetEquiptVo(goods);
        return vo != null && vo.color <= Com.Game.Module.SystemSetting.SystemSettingMode.Instance.CollectEquipColor && vo.type != 7;
    }

    /// <summary>
    /// Adds every key's value of from to dic.
    /// </summary>
    public static void MergeAttr(Dictionary<uint, uint> from, Dictionary<uint, uint> dic)
    {
        if (from == null) return;
        foreach (KeyValuePair<uint, uint> kv in from)
        {
            MergeAttrByKeyVal(kv.Key, kv.Value, dic);
        }
    }

    /// <summary>
    /// As GetAttr(ulong, PropertyConst) for a signed value.
    /// </summary>
    public static string GetAttr(int value, Assets.Scripts.com.game.consts.PropertyConst key)
    {
        return IsPercent(key) ? GetAttr(value) : value.ToString();
    }

    /// <summary>
    /// A robot player (PVP robots, arena opponents) as a PlayerVo.
    /// </summary>
    public static PlayerVo ToPlayerVo(this PRobot robot)
    {
        PlayerVo vo = new PlayerVo();
        vo.Name = robot.name;
        vo.job = robot.job;
        vo.sex = robot.sex;
        vo._changJobLevel = robot.turnLvl;
        vo.custom_icon = robot.customIcon;
        vo.FightPoint = robot.fightpoint;
        vo.setAttrByPBase(robot.attr);
        return vo;
    }

    /// <summary>
    /// A robot opponent enters the fight at full HP and MP, whatever its sheet carried.
    /// </summary>
    public static void SetRobotAttr(PBaseAttr attr)
    {
        attr.hpCur = attr.hpFull;
        attr.mpCur = attr.mpFull;
    }
}
