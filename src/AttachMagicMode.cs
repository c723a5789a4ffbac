/*
 * Derives display values for attached magic attributes: a combat score from a list of attribute
 * entries, an attribute's top value at a grade from config data, and a color from how close a
 * value comes to that top. UpdateInfo broadcasts UPDATE_SUCCESS to data listeners.
 */
using System.Collections.Generic;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.data;
using PCustomDataType;

public class AttachMagicMode : BaseMode<AttachMagicMode>
{
    public static int UPDATE_SUCCESS = 1;

    public uint GetFight(List<PPolish> list)
    {
        Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();
        // Entries sharing an attrKey are summed before scoring. For example, two entries of key 5
        // worth 10 and 20 count as key 5 worth 30.
        for (int i = 0; i < list.Count; i++)
        {
            if (dict.ContainsKey((PropertyConst)list[i].attrKey))
                dict[(PropertyConst)list[i].attrKey] += (int)list[i].attrVal;
            else
                dict.Add((PropertyConst)list[i].attrKey, (int)list[i].attrVal);
        }
        return com.game.consts.GoodsConst.CalcFightPoint(dict, true);
    }

    public uint GetMax(uint id, int grade)
    {
        SysPolishTerm cfg = BaseDataMgr.instance.GetDataById<SysPolishTerm>(id);
        // This expects id to exist and a team-3 row with the same attr to exist, since both
        // results are read without checks.
        SysPolishTerm vlu = BaseDataMgr.instance.GetItem<SysPolishTerm>(delegate(SysPolishTerm x)
        {
            return x.attr == cfg.attr && x.team == 3;
        });

        switch (grade)
        {
            case 4:
                return vlu.value4[1];
            case 5:
                return vlu.value5[1];
            case 6:
                return vlu.value6[1];
            case 7:
                return vlu.value7[1];
            case 8:
                return vlu.value8[1];
            case 9:
                return vlu.value9[1];
            case 10:
                return vlu.value10[1];
            // Grades outside 4 to 10 use the grade-4 maximum. Each branch reads index 1 of its
            // array.
            default:
                return vlu.value4[1];

        }
    }

    public string GetAttrColor(uint id, uint key, uint value, int grade)
    {
        uint max = GetMax(id, grade);
        // A zero max becomes uint.MaxValue, so the ratio is near zero and the lowest color results
        // instead of a division by zero.
        if (max == 0)
            max = uint.MaxValue;
        int m = 0;
        // The percentage is split into 20-point bands. With value 50 and max 100, this gives 50/20
        // = 2, so color level 3 is requested.
        m = (int)((((float)value * 100) / max )/ 20);
        return com.game.consts.GoodsConst.GetNormalColor(m + 1);
    }

    public void UpdateInfo()
    {
        DataUpdate(UPDATE_SUCCESS);
    }

}
