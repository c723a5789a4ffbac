using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.vo;
using PCustomDataType;

/// <summary>
/// The conversions that need the goods module and the role data.
/// </summary>
public static partial class VoUtils
{
    /// <summary>
    /// Kind of goods, from its SysItemVo type (0 when the goods is not in the table).
    /// </summary>
    public static GoodsMode.GoodsType GetGoodsType(PGoods goods)
    {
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
        return vo != null && vo.color <= (long)Com.Game.Module.SystemSetting.SystemSettingMode.Instance.CollectEquipColor && vo.type != 7;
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
        return IsPercent(key) ? GetAttr((long)value) : value.ToString();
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
