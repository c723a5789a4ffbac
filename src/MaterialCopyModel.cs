/*
 * Holds the client-side state for material dungeons: the dungeon group list received from the
 * server, the last reward popup message and the last monster wave message. Each update method
 * stores its incoming message, where it keeps one, and then raises one of the int notification
 * codes through DataUpdate or DataUpdateWithParam so listeners can refresh. Lookup helpers go from
 * a map id to its SysDungeonMaterial config row, and from there to the group entry whose group
 * equals that row's type. The price helpers index a config price array by that entry's buyTimes.
 * The cost goods id is read from config lazily and cached once it is non-zero.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;
using PCustomDataType;
using com.game.data;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MaterialCopyModel : BaseMode<MaterialCopyModel>
{
    public enum copyType { exp = 1, copy_money = 2 }  // SysDungeonMaterial.type (as MaterialView: 441 -> 1, 442 -> 2)
    /// <summary>
    /// 更新副本组集合
    /// </summary>
    public const int UpdateMaterial = 1;
    /// <summary>
    /// 随机到下一个
    /// </summary>
    public const int UpdateResultSucc = 2;
    /// <summary>
    /// 随机失败，表现重新入组
    /// </summary>
    public const int UpdateResultFail = 3;
    /// <summary>
    /// 奖励
    /// </summary>
    public const int UpdateReward = 4;
    /// <summary>
    /// 更新下一波
    /// </summary>
    public const int UpdateWave = 5;

    /// <summary>
    /// 更新副本次数信息
    /// </summary>
    public const int UpdateCopyCount = 6;
    /// <summary>
    /// 更新挂机次数;
    /// </summary>
    public const int UpdateSaoDang = 7;

    /// <summary>
    /// 消耗物品ID
    /// </summary>
    private uint costGoodsId;
    

    /// <summary>
    /// 副本组信息
    /// </summary>
    public List<PDungeonMapInfo> m_mapGroup = new List<PDungeonMapInfo>();
    /// <summary>
    /// 奖励信息
    /// </summary>
    public GoodsRewardPopUpMsg_5_21 m_msgReward = new GoodsRewardPopUpMsg_5_21();

    /// <summary>
    /// 下一波怪物信息
    /// </summary>
    public DungeonWaveMsg_8_36 m_msgWave = new DungeonWaveMsg_8_36();

    /// <summary>
    /// 获取消耗物品Id
    /// </summary>
    public uint GetCostGoodId()
    {
        // Zero means not loaded yet, so a missing config row or a zero value is looked up again on
        // the next call.
        if (costGoodsId == 0)
        {

            SysMiscClient sysmisc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1044);

            if (sysmisc != null)
            {
                // Takes the third value of the first row of num.
                costGoodsId = sysmisc.num[0][2];
            }
        }

        return costGoodsId;
    }

    /// <summary>
    /// 更新 材料副本数据
    /// </summary>
    public void UpdateMaterialInfo(DungeonGroupInfoMsg_8_3 copysInfo)
    {
        // Replaces the whole group list, and listeners receive the new list as the parameter.
        m_mapGroup = copysInfo.group;
        DataUpdateWithParam(UpdateMaterial, m_mapGroup);
    }

    /// <summary>
    /// 根据ID获取信息
    /// </summary>
    public PDungeonMapInfo GetMapInfoByID(uint group)
    {
        // Find returns null when no group matches, so callers must handle a null result.
        PDungeonMapInfo info = m_mapGroup.Find(delegate(PDungeonMapInfo g)
        {
            return g.group == group;
        });

        return info;
    }

    /// <summary>
    /// 结算奖励信息
    /// </summary>
    public void ResultReward(GoodsRewardPopUpMsg_5_21 msg)
    {
        m_msgReward = msg;
        DataUpdate(UpdateReward);
    }

    /// <summary>
    /// 随机到下一个
    /// </summary>
    public void ResultSuccuss()
    {
        DataUpdate(UpdateResultSucc);
    }
    /// <summary>
    /// 随机未果
    /// </summary>
    public void ResultFail()
    {
        DataUpdate(UpdateResultFail);
    }

    /// <summary>
    /// 怪物信息
    /// </summary>
    public void UpdateMateriaWaveNum(DungeonWaveMsg_8_36 msg)
    {
        m_msgWave = msg;
        DataUpdate(UpdateWave);
    }

    /// <summary>
    /// 副本次数信息更新
    /// </summary>
    public void UpdateCopyCountInfo(DungeonBuyEnterCountMsg_8_63 msg)
    {
        DataUpdateWithParam(UpdateCopyCount, msg);
    }

    public void UpdateSaoDangCount()
    {
        // Sends a null parameter, so listeners must look up the counts themselves.
        DataUpdateWithParam(UpdateSaoDang, null);
    }

    public uint GetBuyMoney(uint mapid)
    {
        SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4904);
        PDungeonMapInfo sysInfo = GetSysDungeonMaterial(mapid);
        // Clamps buyTimes to the last price, so later purchases keep the top price; with 3 prices,
        // buyTimes 1 gives index 1 and buyTimes 5 gives index 2.
        uint index = (uint)(sysInfo.buyTimes > (vo.diam.Length - 1) ? (vo.diam.Length - 1) : sysInfo.buyTimes);

        return vo.diam[index];
    }

    public uint GetSaoDangMoney(uint mapid)
    {
        PDungeonMapInfo sysInfo = GetSysDungeonMaterial(mapid);
        SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4918);
        // Clamps the same way as GetBuyMoney, using the same buyTimes counter but a different
        // price row.
        uint index = (uint)(sysInfo.buyTimes >= vo.diam.Length ? vo.diam.Length - 1 : sysInfo.buyTimes);

        return vo.diam[index];
    }

    public PDungeonMapInfo GetSysDungeonMaterial(uint mapid)
    {
        // Zero is treated as no map and returns null without a config lookup.
        if (mapid == 0)
        {
            return null;
        }

        SysDungeonMaterial mapVo = BaseDataMgr.instance.GetDataById<SysDungeonMaterial>(mapid);

        if (mapVo == null)
        {
            return null;
        }

        // The group list is searched by the config row's type, not by the map id, and the result
        // is null when no group has that type.
        PDungeonMapInfo sysInfo =  Singleton<MaterialCopyModel>.Instance.GetMapInfoByID(mapVo.type);
        return sysInfo;
    }
}
