/*
 * Holds the player's sub-job state: the chosen job id plus the collection and production skills,
 * all taken from the first entry of the server's sub-job list. It raises update events when info
 * arrives or a skill is upgraded. It also answers queries from the sub-job screens: skill levels,
 * whether a level unlocks something, job names, which goods lists to show, and whether bag
 * materials and vigour cover a production count. Level and goods checks read configuration tables
 * through BaseDataMgr, and bag counts come from GoodsMode.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.data;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubJobSkillModel : BaseMode<SubJobSkillModel>
{
    //更新副职业技能信息
    public readonly int UpdateMySubSkillInfo = 1;
    /// <summary>
    /// Event code raised by AfterUpgradeSkill; UpdateMySubSkillInfo, code 1, is raised by
    /// UpdateMySubInfo.
    /// </summary>
    public readonly int UpgradeSkillInfo = 2;
    public List<PSubjob> subList = new List<PSubjob>();
    //自己技能信息
    SubjobInfoMsg_141_1 skillInfo;
    /// <summary>
    /// Zero means no sub-job has been chosen yet, as IsChangeJob reports.
    /// </summary>
    public uint SubJobId;
    /// <summary>
    /// Taken from skills[0] and skills[1] of the first sub-job entry; level lookups and upgrades
    /// choose between the two by comparing an id with CollectSkill.id.
    /// </summary>
    public PSubjobSkill CollectSkill;
    public PSubjobSkill ProductSkill;

    public SubjobInfoMsg_141_1 SkillInfo
    {
        get { return skillInfo; }
        set
        {
            skillInfo = value;
            // An empty list, or a first entry with id 0, stores the message but keeps the previous
            // job id and skills; otherwise the first entry must hold at least two skills.
            if (skillInfo.list.Count == 0) return;
            if (skillInfo.list[0].id == 0) return;
            SubJobId = skillInfo.list[0].id;
            CollectSkill = skillInfo.list[0].skills[0];
            ProductSkill = skillInfo.list[0].skills[1];
        }
    }

    /// <summary>
    /// 检测当前技能是否解锁
    /// </summary>
    public bool CheckIsUnlock(uint type, uint id, uint level)
    {
        // Finds the level-table row whose lvl and type both match; the first match wins.
        var lockVo = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>()
            .Find(g => g.lvl == level && g.type == type);
        if (lockVo == null) return false;
        if (lockVo.item_show.Length==0) return false;
        // id is a one-based index into item_show, so id 2 reads item_show[1][0]; a non-zero value
        // there means the level unlocks something.
        var unlockId = lockVo.item_show[id - 1][0];
        if (unlockId == 0) return false;
        return true;
    }

    public bool IsChangeJob
    {
        get
        {
            return SubJobId != 0;
        }
    }

    public uint GetFishSkillLevel()
    {
        // Passes skillType 1, so the collection level is returned only when CollectSkill.id is 1;
        // otherwise the production level is returned.
        return GetSkillLevel(1, 1);
    }

    public uint GetCurSkillLevel(int type)
    {
        // Any type other than the collection skill's id returns the production level, not only the
        // production skill's id.
        if (type == CollectSkill.id)
        {
            return CollectSkill.level;
        }
        else
        {
            return ProductSkill.level;
        }
    }

    public uint GetSkillLevel(int skillId,int skillType)
    {
        // skillType is compared with CollectSkill.id: a match returns the collection level, and
        // any other value returns the production level.
        if (skillType == CollectSkill.id)
        {
            return CollectSkill.level;
        }
        else
        {
            return ProductSkill.level;
        }
    }

    /// <summary>
    /// 响应返回副职数据
    /// </summary>
    /// <param name="list"></param>
    public void UpdateMySubInfo(List<PSubjob> list)
    {
        // Replaces subList with the given list, and the first entry's first two skills become the
        // collection and production skills; Fun_141_1 calls this only with a non-empty list.
        subList = list;
        CollectSkill = list[0].skills[0];
        ProductSkill = list[0].skills[1];
        DataUpdateWithParam(UpdateMySubSkillInfo, list);
    }

    /// <summary>
    /// 升级成功处理
    /// </summary>
    /// <param name="msg"></param>
    public void AfterUpgradeSkill(SubjobUpSkillMsg_141_3 msg)
    {
        // A skillId other than the collection skill's id raises the production skill's level; the
        // event fires after the level is set.
        if (msg.skillId == CollectSkill.id)
        {
            CollectSkill.level = msg.skillLevel;
        }
        else
        {
            ProductSkill.level = msg.skillLevel;
        }
        DataUpdateWithParam(UpgradeSkillInfo, msg);
    }

    /// <summary>
    /// 获得副职名称
    /// </summary>
    public string GetJobName(uint job)
    {
        switch (job)
        {
            case 1:
                return LanguageManager.GetWord("SubJobName_01");
            case 2:
                return LanguageManager.GetWord("SubJobName_02");
            case 3:
                return LanguageManager.GetWord("SubJobName_03");
            default:
                return string.Empty;
        }
    }

    #region 定制制作界面逻辑判断
    //判断制作制作所需材料数量是否满足
    public uint CheckMaterialIsEnough(AssignMadeItem item, uint count)
    {
        // Returns the id of the first of the three required goods whose amount times count exceeds
        // the bag count, or 0 when all are enough. For example, goodsnum1 of 3 and count 4 need
        // 12, so a bag holding 10 returns goods1.
        if (item.m_jobGoods.goodsnum1 * count > Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods1, -1))
        {
            return item.m_jobGoods.goods1;
        }
        if (item.m_jobGoods.goodsnum2 * count > Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods2, -1))
        {
            return item.m_jobGoods.goods2;
        }
        if (item.m_jobGoods.goodsnum3 * count > Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods3, -1))
        {
            return item.m_jobGoods.goods3;
        }
        return 0;
    }

    //替换材料种类是否足够
    public uint CheckMaterialIsEnough(AssignMadeItem item, AssignMaterialItem[] m_canSelectMaterials, uint count)
    {
        // Checks only the replacement slots whose material entry is selected; the array must hold
        // at least two entries, matched to exgoods1 and exgoods2.
        if (m_canSelectMaterials[0].GetSelectState() && item.m_jobGoods.exgoodsnum1 * count > Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods1, -1))
        {
            return item.m_jobGoods.exgoods1;
        }
        if (m_canSelectMaterials[1].GetSelectState() && item.m_jobGoods.exgoodsnum2 * count > Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods2, -1))
        {
            return item.m_jobGoods.exgoods2;
        }
        return 0;
    }

    //检测体力是否足够
    public uint CheckPowerIsEnough(AssignMadeItem item, SubSkillItem info, uint count)
    {
        // Compares the total vigour cost, vp times count, with the player's vigour; a shortfall
        // returns 900042, otherwise 0.
        if (item.m_jobGoods.vp * count > MeVo.instance.vigour)
        {
            return 900042;
        }
        return 0;
    }

    /// <summary>
    /// 根据大类获得物品详细信息
    /// </summary>
    /// <param name="type"> 0:全部 1:采集（渔获） 2:厨师 3:医生 4:铁匠</param>
    /// <returns></returns>
    public List<SysSubjobGoods> GetSubSkillVo(uint type, bool showAll)
    {
        List<SysSubjobGoods> listvo = new List<SysSubjobGoods>();
        // Type 0 takes all goods rows of table type 3 or 4, type 1 the rows of type 3 subtype 1,
        // type 2 those of type 4 subtype 2, and any other value those of type 4 subtype 3.
        if (type == 0)
        {
            listvo = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
                .FindAll(g => g.type == 4 || g.type == 3);
        }
        else if (type == 1)
        {
            listvo = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
                .FindAll(g => g.type == 3 && g.subtype == 1);
        }
        else if (type == 2)
        {
            listvo = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
                .FindAll(g => g.type == 4 && g.subtype == 2);
        }
        else
        {
            listvo = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
                .FindAll(g => g.type == 4 && g.subtype == 3);
        }
        if (showAll)
        {
            return listvo;
        }
        else
        {
            // Unless showAll is set, keeps only the rows whose sub_lvl does not exceed the level
            // from m_myJobSkillInfo on SubJobMakeView's equipment panel, which is read again for
            // each row.
            return listvo
                .FindAll(g => Singleton<SubJobMakeView>.Instance.m_assign_equipView.m_myJobSkillInfo.GetLvlInfo().lvl >= g.sub_lvl);
        }

    }

    //获取 消耗体力
    public uint GetCollectPower()
    {
        // Every branch, and the fallback, returns num[0][0] of misc client entry 1006, whatever
        // SubJobId holds.
        if (SubJobId == 1)
        {
            return BaseDataMgr.instance.GetDataById<SysMiscClient>(1006).num[0][0];
        }
        else if (SubJobId == 2)
        {
            return BaseDataMgr.instance.GetDataById<SysMiscClient>(1006).num[0][0];
        }
        return BaseDataMgr.instance.GetDataById<SysMiscClient>(1006).num[0][0];
    }
    #endregion
}
