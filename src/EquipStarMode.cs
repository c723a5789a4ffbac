/*
 * Tracks equipment star progress: the last claimed star tier (getStarId) and the special-attribute
 * choice made per tier. Both UpdateStar overloads fire UPDATE_STAR to listeners. GetAllEquipStar
 * adds up the star counts of equipped items, and CheckEquipStarTips compares that sum with the
 * configured tier thresholds to open a tip for the highest tier reached.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using Com.Game.Module.Role;

public class EquipStarMode : BaseMode<EquipStarMode>
{
    public const int UPDATE_STAR = 1;

    /// <summary>
    /// Star thresholds in config order, filled on the first read of AllEquipStars.
    /// </summary>
    private List<uint> allStars = new List<uint>();
    public uint getStarId;
    public List<PCustomDataType.PKeyValue> selectList = new List<PCustomDataType.PKeyValue>();

    public List<uint> AllEquipStars
    {
        get
        {
            // Filled only while empty, so an empty config is read again on each access.
            if (allStars.Count == 0)
            {
                var starsList = BaseDataMgr.instance.GetDataListByType<SysEquipStarVo>();
                for (int i = 0; i < starsList.Count; i++)
                    allStars.Add(starsList[i].star);
            }
           
            return allStars;
        }
    }

    public uint GetStar
    {
        get
        {
            return getStarId;
        }
    }

    public void UpdateStar(uint sellectId,uint star)
    {
        // A zero selection means no special choice, so nothing is stored; otherwise an entry maps
        // tier (key) to choice (val).
        if (sellectId != 0)
        {
            PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue
                {
                    key = star,
                    val = sellectId
                };
            selectList.Add(kv);
        }

        getStarId = star;

        DataUpdate(UPDATE_STAR);
    }

    public void UpdateStar(List<PCustomDataType.PKeyValue> list,uint star)
    {
        // Replaces the whole choice list rather than merging into it.
        selectList = list;
        getStarId = star;

        DataUpdate(UPDATE_STAR);
    }

    public void CheckEquipStarTips()
    {
        var cur = GetAllEquipStar();
        // Scans from the highest threshold down and stops at the first one the total reaches. For
        // example, with thresholds [10,20,30] and a total of 25, only i = 1 is checked.
        for (int i = AllEquipStars.Count - 1; i >= 0; i--)
        {
            if (cur >= AllEquipStars[i])
            {
                // The tip opens only when index i is at least getStarId and CheckOpenState(526)
                // passes.
                if (i >= getStarId && OpenLevelLimitManager.CheckOpenState(526))
                {
                    // While the synthesis view is open, the tip is deferred to the synthesis tips'
                    // close callback.
                    if (Singleton<EquipSynthesisView>.Instance.IsOpened)
                    {
                        Singleton<com.game.module.Synthesis.SynthesisTips>.Instance.closedCallback = () =>
                        {
                            Singleton<EquipStarEnoughTipsView>.Instance.OpenView(AllEquipStars[i]);
                        };
                    }
                    else
                    {
                        Singleton<EquipStarEnoughTipsView>.Instance.OpenView(AllEquipStars[i]);
                    }
                }
                break;
            }           
        }
    }

    public int GetAllEquipStar()
    {
        // Joins the equipped lists for set types 2 and 24, then adds the first star value of each
        // item's config.
        var curList = new List<PCustomDataType.PGoods>(Singleton<RoleMode>.Instance.GetCurEquipSetList(2));

        curList.AddRange(Singleton<RoleMode>.Instance.GetCurEquipSetList(24));
        int count = 0;
        for (int i = 0; i < curList.Count; i++)
        {
            var data = BaseDataMgr.instance.GetDataById<SysEquipVo>(curList[i].goodsId);
            count += (int)data.star[0];
        }

        return count;
    }

    public int GetEquipStar(int color)
    {
        // Color minus 4, floored at zero; for example, color 6 gives 2 and color 3 gives 0.
        var star = color - 4;
        return star < 0 ? 0 : star;
    }
}
