/*
 * Keeps the client copy of the player's mount state and turns it into UI tips, attribute totals
 * and fight points. Server messages arrive through the Update methods. These either replace
 * m_CurMountInfo or patch single fields of it, then call DataUpdate with a code that listeners
 * compare against. The Check methods read that state together with SysMountGrow and SysMount
 * config rows and GoodsMode bag counts to decide whether a tip should show, and ShowTips caches
 * their result until NeedReCheckTips is set. AllAttr and GetItemSAttr sum attributes from the
 * current level, exp, owned mounts, talent and grow, and most readers expect the info message to
 * have arrived first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PCustomDataType;
using Proto;
using com.game;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.vo;
using com.game.module.test;
using XLua;

[Hotfix]
public class MountMode : BaseMode<MountMode>
{
    public bool isUpdateMountList = false;
    /// <summary>
    /// MountView's UpdatedDataWithParam compares incoming codes against these fields;
    /// UPDATE_MOUNTLIST and UPDATE_STAR both refresh its tip markers.
    /// </summary>
    public readonly byte UPDATE_MOUNTLIST = 21;
    public readonly byte UPDATE_MOUNT = 22;
    public readonly byte UPDATE_STAR = 23;
	/// <summary>
	/// Codes passed to DataUpdate here: 1 full info, 2 exp and breakThrough, 3 talent, 4 grow, 5
	/// mount in use, 6 mounts removed, 9 image, 10 and 12 equipment, 13 level change from
	/// UpdateTuPo.
	/// </summary>
	public readonly int UPDATE_CODE_1 = 1;
    public readonly int UPDATE_CODE_2 = 2;
	public readonly int UPDATE_CODE_3 = 3;
	public readonly int UPDATE_CODE_4 = 4;
	public readonly int UPDATE_CODE_5 = 5;
	public readonly int UPDATE_CODE_6 = 6;
	public readonly int UPDATE_CODE_7 = 7;
    public readonly int UPDATE_CODE_8 = 8;
    public readonly int UPDATE_CODE_9 = 9;
    public readonly int UPDATE_CODE_10 = 10;
	public readonly int UPDATE_CODE_12 = 12;
	public readonly int UPDATE_CODE_13 = 13;

    /// <summary>
    /// Last full info message. Later messages patch its fields in place, and most methods below
    /// read it directly, so they expect UpdateMountinfoMsg to have run first.
    /// </summary>
    public MountInfoMsg_68_1 m_CurMountInfo;
	public MountAdvanceMsg_68_2 jinjiemsg;

    /// <summary>
    /// Every SysMountGrow row, captured once when the instance is created. AllAttr and GetItemSAttr
    /// search it by level, and AllAttr also reads its first row.
    /// </summary>
    public List<SysMountGrow> mountDic = BaseDataMgr.instance.GetDataListByType<SysMountGrow>();

    public List<PGoods> MountEquipList = new List<PGoods>() ;

    /// <summary>
    /// Cached result of CheckShowTips, refreshed only when ShowTips sees NeedReCheckTips.
    /// </summary>
    private bool isShowTips = false;

    /// <summary>
    /// Within this class only UpdateMountinfoMsg sets this to true; ShowTips clears it after
    /// recomputing.
    /// </summary>
    public bool NeedReCheckTips { get; set; }

    private bool _isShowQiPao = false;
    public bool ShowQiPao { get { return _isShowQiPao; } }

    public List<uint> MountAdvancedIdList { get; private set; }

    public bool HasMountAdd()
    {
        return MeVo.instance.MountId != 0;
    }

    public void MountDown()
    {
        // request9(2) is sent only while the player has a nonzero MountId; MountRide sends
        // request9(1).
        if (MeVo.instance.MountId > 0)
        {
            Singleton<MountControl>.Instance.request9(2);
        }

    }

    public void MountRide(bool showTip = false)
    {
        // Ride requests are dropped while the player's ActState is 133.
        if( AppMap.Instance.me.ActState == 133 )
        {
            return;
        }
        // Riding needs the info loaded and a nonzero inUse, which UpdateInUse sets from the
        // server; otherwise the error is shown only when showTip is true.
        if (m_CurMountInfo != null && m_CurMountInfo.inUse !=0)
        {
            Singleton<MountControl>.Instance.request9(1);
        }
        else
        {
            if (showTip)
            {
                com.game.Public.Message.MessageManager.ShowError("当前没有坐骑");
            }
            
        }
        

    }

    public override bool ShowTips
    {
        get {
            // Both cached flags are recomputed once per raise of NeedReCheckTips; between raises
            // the stored value is returned even if bag counts change.
            if (NeedReCheckTips)
            {
                _isShowQiPao = checkAdvancedQiPqoTips();
                isShowTips = CheckShowTips();
                NeedReCheckTips = false;
            }
            return isShowTips;
        }
    }

    /// <summary>
    /// Gives the same result as CheckShowTips; MountView uses it for the advance tab marker.
    /// </summary>
    public bool checkAdvancedQiPqoTips()
    {
        return CheckShowTips();
    }
    public bool CheckShowTips()
    {
        // Short-circuits, so CheckUseItem runs only when CheckGrowup is false.
        return CheckGrowup() || CheckUseItem() ;
    }

    /// <summary>
    /// 成长提示
    /// </summary>
    public bool CheckGrowup()
    {
        // 287 is also MountView's panelID; while that state is closed no tip is raised.
        if (!OpenLevelLimitManager.CheckOpenState(287))
        {
            return false;
        }

        var currentInfo = m_CurMountInfo;
        if (currentInfo == null)
        {
            return false;
        }

        // Config row for the current level; passing it on spares the two tip checks a second
        // lookup.
        SysMountGrow currentInfoX = BaseDataMgr.instance.GetDataById<SysMountGrow>(currentInfo.level);
        if (currentInfoX == null)
        {
            return false;
        }

        // Past this point every path returns false, so the result comes from these two checks
        // alone.
        if (CheckAptitudeTips(currentInfoX) || CheckGrowupTips(currentInfoX))
        {
            return true;
        }


        SysMountGrow nextInfo = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)currentInfo.level + 1);
        if (nextInfo == null)
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// 升阶提示
    /// </summary>
    public bool CheckUseItem()
    {
        if (!OpenLevelLimitManager.CheckOpenState(287))
        {
            return false;
        }

        var currentInfo = m_CurMountInfo;
        if (currentInfo == null)
        {
            return false;
        }

        // No row for level + 1 means there is nothing to advance to, so no tip.
        SysMountGrow nextInfo = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)currentInfo.level + 1);
        if (nextInfo == null)
        {
            return false;
        }
        SysMountGrow currentInfoX = BaseDataMgr.instance.GetDataById<SysMountGrow>(currentInfo.level);

        // goods holds [item id, count] pairs for the current level, and one covered pair is enough
        // to return true. For example, [[A,5],[B,3]] with 2 of A and 4 of B fails on A, passes on
        // B and returns true.
        for (int i = 0; i < currentInfoX.goods.Length; ++i)
        {
            int[] data = currentInfoX.goods[i];
            SysItemVo matVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)(data[0]));

            uint curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)matVo.id);
            if (data[1] <= curCount )
            {
                //材料充足后 再检测特殊材料
                if (currentInfo.breakThrough == 1)
                {
                    // With breakThrough 1 the next level's first special_goods pair must also be
                    // covered. If it is not, the loop moves on, and the next covered material
                    // repeats the same special check.
                    curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)nextInfo.special_goods[0][0]);
                    if (curCount >= nextInfo.special_goods[0][1])
                    {
                        return true;
                    }

                }
                else
                {
                    return true;

                }
            }
        }

        return false;
    }

    public bool CheckBreakIsEnough()
    {
        // Expects the info loaded and a row for level + 1; with breakThrough other than 1 it
        // returns false without reading config.
        var currentInfo = m_CurMountInfo;
        //材料充足后 再检测特殊材料
        if (m_CurMountInfo.breakThrough == 1)
        {
            SysMountGrow nextInfo = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)currentInfo.level + 1);
            uint curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)nextInfo.special_goods[0][0]);

            if (curCount >= nextInfo.special_goods[0][1])
            {
                return true;
            }

        }
        else
        {
            return false;

        }

        return false;
    }

    /// <summary>
    /// Same test as one pass of the CheckUseItem loop, for material index i, which must lie within
    /// the current level's goods array. Unlike that loop, it returns false when either level row is
    /// missing.
    /// </summary>
    public bool CheckMatrialIsEnouht(int i)
    {
        var currentInfo = m_CurMountInfo;
        if (currentInfo == null)
        {
            return false;
        }

        SysMountGrow currentInfoX = BaseDataMgr.instance.GetDataById<SysMountGrow>(currentInfo.level);
        if (currentInfoX == null)
        {
            return false;
        }
        SysMountGrow nextInfo = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)currentInfo.level + 1);
        if (nextInfo == null)
        {
            return false;
        }


        int[] data = currentInfoX.goods[i];
        SysItemVo matVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)(data[0]));

        uint curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)matVo.id);
        if (data[1] <= curCount)
        {
            //材料充足后 再检测特殊材料
            if (currentInfo.breakThrough == 1)
            {
                curCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)nextInfo.special_goods[0][0]);
                if (curCount >= nextInfo.special_goods[0][1])
                {
                    return true;
                }

            }
            else
            {
                return true;

            }
        }

        return false;
    }

    public bool CheckHavItem()
    {
        // True as soon as any configured mount can be activated from the bag, as judged by
        // CanUseGoodsActiveMount.
        List<SysMount> mounts = BaseDataMgr.instance.GetDataListByType<SysMount>();
        foreach (SysMount vo in mounts)
        {
            if (CanUseGoodsActiveMount(vo))
            {
                return true;
            }
        }
        return false;
    }

    //能否通过拥有道具激活
    public bool CanUseGoodsActiveMount(SysMount vo = null)
    {
        // A mount already in mountList never counts, whatever the bag holds. vo must be given,
        // since vo.id is read here.
        bool isFind = Singleton<MountMode>.Instance.m_CurMountInfo.mountList.Find(o => o.mountId == vo.id) != null;
        if (isFind)
        {
            return false;
        }
        // goods 0 means the row names no activating item; otherwise one copy in the bag is enough.
        if (vo.goods != 0)
        {
            return Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goods) != 0;
        }

        return false;
    }

    /// <summary>
    /// 到了可以提升外观大阶
    /// </summary>
    public bool CheckAptitudeTips(SysMountGrow sysGrow = null)
    {
        // With no row passed in, falls back to the row for the current level.
        if (sysGrow == null)
        {
            sysGrow = BaseDataMgr.instance.GetDataById<SysMountGrow>(m_CurMountInfo.level);
        }
        // aptitude_max is read as [item id, talent cap]. With a cap of 50, talent 48 and one item
        // in the bag the tip shows; at talent 50 it never does.
        if (sysGrow != null && m_CurMountInfo.talent < sysGrow.aptitude_max[1])
        {
            uint toolid = (uint)sysGrow.aptitude_max[0];
            uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(toolid);
            if (num > 0)
            {
                return true;
            }
        }

        return false;
    }
    

    public void UpdateDestory(MountDestroyMsg_68_6 msg)
    {
        // Find yields null for an id not in the list, and List.Remove(null) then just returns
        // false, so unknown ids are skipped.
        for (int i = 0; i < msg.idList.Count; i++)
        {
            m_CurMountInfo.mountList.Remove(m_CurMountInfo.mountList.Find(o => o.mountId == msg.idList[i]));
        }
        DataUpdate(UPDATE_CODE_6);
    }

    /// <summary>
    /// 成长提示
    /// </summary>
    public bool CheckGrowupTips(SysMountGrow sysGrow = null)
    {
        if (sysGrow == null)
        {
            sysGrow = BaseDataMgr.instance.GetDataById<SysMountGrow>(m_CurMountInfo.level);
        }
        var item = BaseDataMgr.instance.GetDataById<SysItemVo>(100404);
        int[][] data = StringUtils.GetArrayStringToInt2(item.other);
        // The cap depends on how many mounts are owned (see GetMaxCZ); with an empty mount list it
        // is 0.
        int maxCZ = GetMaxCZ();



        //成长丹
        if (sysGrow != null && m_CurMountInfo.grow < maxCZ)//小于当前需要的数量
        {
            // Only whether the bag holds the item matters here, not how many it holds.
            uint toolid = 100404;

            uint num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(toolid);
            //如果道具数量足够（成长丹）
            if (num > 0)
            {
                return true;
            }
        }

        return false;
    }

    private double getAtt(PGoods goods)
    {
        double att = 0d;
        return att;
    }

    public void UpdateMountinfoMsg(MountInfoMsg_68_1 msg)
    {
        // Replaces the whole info object; the Update methods below patch fields on whichever
        // object is held here.
        m_CurMountInfo = msg;
        // Clear empties the previous list object itself, so any other holder of that reference
        // sees it empty. The new list is a copy of the level's skill array.
        MeVo.instance.mountSkillList.Clear();
        MeVo.instance.mountSkillList = new List<uint>(BaseDataMgr.instance.GetDataById<SysMountGrow>(msg.level).skill);
        if (AppMap.Instance.me != null)
        {
            // Passive skills are reinitialised only when the player entity already exists.
            AppMap.Instance.me.InitPassiveSkill();
        }
        // Marks cached tips stale so the next ShowTips read recomputes them.
        NeedReCheckTips = true;
        DataUpdate(UPDATE_CODE_1);
    }

    /// <summary>
    /// 获取属性列表
    /// </summary>
    public List<PKeyValue> GetMountGrowAttrs(uint lv = 0)
    {
        // lv is used as a SysMount id here. Each attribute row is [property key, value] and is
        // copied into a PKeyValue in config order.
        SysMount sys = BaseDataMgr.instance.GetDataById<SysMount>(lv);
        List<PKeyValue> resList = new List<PKeyValue>();
        for (int i = 0; i < sys.attribute.Length; i++)
        {
            PKeyValue pKey = new PKeyValue();
            pKey.key = sys.attribute[i][0];
            pKey.val = sys.attribute[i][1];
            resList.Add(pKey);
        }
        return resList;
    }

    public void UpdateInUse(MountInUseMsg_68_5 msg)
    {
        // MountRide reads this value, so a zero here sends it down the no-mount path.
        m_CurMountInfo.inUse = msg.mountId;
        DataUpdate(UPDATE_CODE_5);
    }

    public void UpdateJinjieMsg(MountAdvanceMsg_68_2 msg)
    {
        // exp later scales the per-exp attributes in AllAttr.
        jinjiemsg = msg;
        m_CurMountInfo.exp = msg.exp;
        m_CurMountInfo.breakThrough = msg.breakThrough;
        DataUpdate(UPDATE_CODE_2);
    }

    public void UpdateTuPo(MountBreakThroughMsg_68_6 msg)
    {
        // A level change resets breakThrough to 0 until the next UpdateJinjieMsg sets it.
        m_CurMountInfo.level = msg.level;
        m_CurMountInfo.breakThrough = 0;
        MeVo.instance.mountSkillList.Clear();
        // Unlike UpdateMountinfoMsg, this stores the message's own list object, not a copy.
        MeVo.instance.mountSkillList = msg.skills;
        AppMap.Instance.me.InitPassiveSkill();
        if (msg.activateMount.Count > 0)
        {
            // Mounts unlocked with the new level are appended; more owned mounts can raise
            // GetMaxCZ's cap.
            m_CurMountInfo.mountList.AddRange(msg.activateMount);
        }
        DataUpdate(UPDATE_CODE_13);
    }

    public void UpdateZiZhiMsg(MountTalentUpMsg_68_3 msg)
    {
        // Code 3 is one of the codes that make MountView refresh its tip markers.
        m_CurMountInfo.talent = msg.talent;
        DataUpdate(UPDATE_CODE_3);
    }

    public void UpdateGrowUpMsg(MountGrowUpMsg_68_4 msg)
    {
        // Code 4 is likewise one of MountView's refresh codes.
        m_CurMountInfo.grow = msg.grow;
        DataUpdate(UPDATE_CODE_4);
    }
    

    public void UpdateImage()
    {
        DataUpdate(UPDATE_CODE_9);
    }

	public void UpdataMountEquip(List<PGoods> goodsInfo)
	{
		DataUpdate(UPDATE_CODE_12);
	}

    public void RemoveEquipInfo(List<uint> goodsId)
    {
       // Only the first id in goodsId is looked up, so the list must hold at least one entry. Code
       // 12 is raised whether or not anything was removed.
       PGoods temGoods = MountEquipList.Find(o => o.id == goodsId[0]);
       if (temGoods != null)
       {
           MountEquipList.Remove(temGoods);
       }
        DataUpdate(UPDATE_CODE_12);
    }

    public void UpdataMountEquip2()
    {
        DataUpdate(UPDATE_CODE_10);
    }

    /// <summary>
    /// Static: reads the singleton's state and sums five sources into one map, adding values
    /// whenever a property key repeats.
    /// </summary>
    public static Dictionary<PropertyConst, int> AllAttr()
    {
        var info = Singleton<MountMode>.Instance.m_CurMountInfo;
        SysMountGrow currentSys = Singleton<MountMode>.Instance.mountDic.Find(o => o.level == info.level);

        // Both are item rows whose attr strings parse into [property, value per point] rows.
        // testInfo is the first material of the first grow row.
        SysItemVo mountTalent = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)currentSys.aptitude_max[0]);
        SysItemVo testInfo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)Singleton<MountMode>.Instance.mountDic[0].goods[0][0]);

        int[][] data1 = StringUtils.GetArrayStringToInt2(testInfo.attr);
        int[][] data2 = StringUtils.GetArrayStringToInt2(mountTalent.attr);
        //成长丹
        var item = BaseDataMgr.instance.GetDataById<SysItemVo>(100404);
        int[][] data3 = StringUtils.GetArrayStringToInt2(item.attr);



        Dictionary<PropertyConst, int> dicProAtt = new Dictionary<PropertyConst, int>();
        SysMountGrow sys = Singleton<MountMode>.Instance.mountDic.Find(o => o.level ==info.level);
        
        // Base attributes of the current level's grow row.
        for (int i = 0; i < sys.attribute.Length; i++)//基础
        {
            
           
            if (!dicProAtt.ContainsKey((PropertyConst)sys.attribute[i][0]))
            {
                dicProAtt.Add((PropertyConst)(sys.attribute[i][0]), (int)sys.attribute[i][1]);
            }
            else
            {

                dicProAtt[(PropertyConst)(sys.attribute[i][0])] += (int)sys.attribute[i][1];

            }

        }


        // Each row scales with exp: a base 100 for property P plus a row [P, 5] with exp 3 gives
        // 100 + 15 = 115.
        for (int i = 0; i < data1.Length; ++i)//炼丹
        {
            if (!dicProAtt.ContainsKey((PropertyConst)data1[i][0]))
            {
                dicProAtt.Add((PropertyConst)(data1[i][0]), data1[i][1]*info.exp);
            }
            else
            {

                dicProAtt[(PropertyConst)(data1[i][0])] += data1[i][1] * info.exp;

            }
        }

        //洗练影响外面坐骑
        for (int i = 0; i < info.mountList.Count; i++)
        {
            // Every owned mount adds its own SysMount base attributes.
            SysMount temSys = BaseDataMgr.instance.GetDataById<SysMount>(info.mountList[i].mountId);
            for (int j = 0; j < temSys.attribute.Length; j++)//基础
            {
                if (!dicProAtt.ContainsKey((PropertyConst)temSys.attribute[j][0]))
                {
                    dicProAtt.Add((PropertyConst)(temSys.attribute[j][0]), (int)temSys.attribute[j][1]);
                }
                else
                {

                    dicProAtt[(PropertyConst)(temSys.attribute[j][0])] += (int)temSys.attribute[j][1];

                }

            }
        }


        for (int i = 0; i < data2.Length; i++)//资质丹
        {
            PropertyConst key = (PropertyConst)data2[i][0];
            // talent and grow multiply their item rows the same way exp does above.
            int value = (int)(info.talent* data2[i][1]);
            if (!dicProAtt.ContainsKey(key))
            {
                dicProAtt.Add(key, value);
            }
            else
            {
                dicProAtt[key] += value;
            }

        }

        for (int i = 0; i < data3.Length; i++)//成长丹
        {
            PropertyConst key = (PropertyConst)data3[i][0];
            int value = (int)(info.grow * data3[i][1]);
            if (!dicProAtt.ContainsKey(key))
            {
                dicProAtt.Add(key, value);
            }
            else
            {
                dicProAtt[key] += value;
            }
        }


        return dicProAtt;
    }

    public int GetMaxCZ()
    {
        // No owned mounts means a cap of 0.
        if (m_CurMountInfo.mountList.Count == 0)
        {
            return 0;
        }
        int maxCZ = 0;
        var goodItem2 = BaseDataMgr.instance.getGoodsVo(100404);
        int[][] data4 = StringUtils.GetArrayStringToInt2(goodItem2.other);
        // Rows of item 100404's other string are read as [mount count threshold, cap]. The last
        // row's cap applies when no threshold exceeds the mount count.
        if (data4.Length > 0)
        {
            maxCZ = data4[data4.Length - 1][1];
        }
        for (int i = 0; i < data4.Length; i++)
        {
            // The first row whose threshold exceeds the mount count selects the previous row's
            // cap. Rows [[1,10],[3,20],[5,30]] with 2 mounts stop at [3,20] and return 10; with 6
            // mounts they return 30.
            if (data4[i][0] > m_CurMountInfo.mountList.Count)
            {
                maxCZ = StringUtils.GetArrayStringToInt2(goodItem2.other)[i - 1][1];
                break;
            }
        }
        return maxCZ;
    }

    public uint GetZhanli()
    {
        // The full AllAttr map goes to GoodsConst.CalcFightPoint with the attack type for the
        // player's job and the player's level.
        return GoodsConst.CalcFightPoint(AllAttr(), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level);
    }

    /// <summary>
    /// Maps each property id to its total from talent and grow. pkv keeps the aptitude item id with
    /// its per-point value and item 100404 with its per-point value.
    /// </summary>
    public Dictionary<int, ItemSAttr> GetItemSAttr()
    {
        SysMountGrow currentSys = Singleton<MountMode>.Instance.mountDic.Find(o => o.level ==m_CurMountInfo.level);
        Dictionary<int, ItemSAttr> dict = new Dictionary<int, ItemSAttr>();
        SysItemVo mountTalent = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)currentSys.aptitude_max[0]); 
        uint aptitudeItemId = (uint)(currentSys.aptitude_max[0]);
        SysItemVo mountMount = BaseDataMgr.instance.GetDataById<SysItemVo>(aptitudeItemId); 
        uint growItemId = 100404;
        SysItemVo cdVo = BaseDataMgr.instance.GetDataById<SysItemVo>(growItemId);
        int[][] aptitudes = StringUtils.GetArrayStringToInt2(mountMount.attr);
        int[][] grows = StringUtils.GetArrayStringToInt2(cdVo.attr);
        for (int i = 0; i < aptitudes.Length; i++)
        {
            int pro = aptitudes[i][0];
            if (dict.ContainsKey(pro))
            {
                // A property listed twice adds to the existing entry rather than creating a new
                // one.
                dict[pro].value += (uint)(m_CurMountInfo.talent * aptitudes[i][1]);
            }
            else
            {    ItemSAttr temAtt = new ItemSAttr();
                temAtt.pkv = new List<PKeyValue>();
                PKeyValue pkv = new PKeyValue();
                pkv.key=aptitudeItemId;
                pkv.val = (uint)aptitudes[i][1];
                temAtt.pkv.Add(pkv);
                PKeyValue pkv1 = new PKeyValue();
                pkv1.key = growItemId;
                // Pairs the grow row at the same index i as the aptitude row.
                pkv1.val = (uint)grows[i][1];
                temAtt.pkv.Add(pkv1);


                temAtt.value = (uint)(m_CurMountInfo.talent * aptitudes[i][1]);
                dict.Add(pro, temAtt);
            }
        }

        for (int i = 0; i < grows.Length; i++)
        {
            int fac = grows[i][0];
            // Properties in both lists end with the sum: aptitudes [[P,4]], grows [[P,2]], talent
            // 10 and grow 5 give 40 + 10 = 50.
            if (dict.ContainsKey(fac))
            {
                     dict[fac].value += (uint)(m_CurMountInfo.grow * grows[i][1]);  
            }
            else
            {
                ItemSAttr temAtt = new ItemSAttr();
                temAtt.pkv = new List<PKeyValue>();
                PKeyValue pkv = new PKeyValue();
                pkv.key = aptitudeItemId;
                pkv.val = (uint)aptitudes[i][1];
                temAtt.pkv.Add(pkv);
                PKeyValue pkv1 = new PKeyValue();
                pkv1.key = growItemId;
                pkv1.val = (uint)grows[i][1];
                temAtt.pkv.Add(pkv1);


                temAtt.value = (uint)(m_CurMountInfo.grow * grows[i][1]);
                dict.Add(fac, temAtt);
            }
        }

        return dict;
    }
}
