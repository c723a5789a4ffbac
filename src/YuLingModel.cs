/*
 * Keeps the client state for inlaid items and the bag. m_pearList holds the inlays per group,
 * m_bagGoods holds bag goods by instance id, and m_typeGoods holds bag goods by soul type, with
 * key 0 holding every item. Server messages reach the Update methods, which change that state and
 * then call DataUpdate or DataUpdateWithParam with one of the Update_ codes so listeners can
 * refresh. Each inlay list is kept sorted strongest first, so its last entry is the weakest;
 * GetMinFightPointID, CheckIsPromote and GetUsePos rely on that order. ShowTips caches a red-point
 * result and recomputes only the checks whose NeedCheck flags the Update methods have raised.
 * Several checks read ball state from the YuLingView singleton's m_daZaoView.m_lingZhuItems,
 * indexed by soul type minus one.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.DevilsTower;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.test;

using Proto;


/// <summary>
/// 御灵Model
/// </summary>
/// 
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class YuLingModel : BaseMode<YuLingModel>
{
    #region 协议参数
    /// <summary>
    /// Event codes passed to DataUpdate and DataUpdateWithParam so listeners can tell which part of
    /// the model changed.
    /// </summary>
    public const int Update_LingLi = 1;
    public const int Update_Level = 2;
    public const int Update_CenterCardsInfo = 4;
    public const int Update_AddCard = 5;
    public const int Update_AddCard_Auto = 9;
    public const int Update_RemoveCard = 6;
    public const int Update_ResloveCard = 7;
    public const int Update_BagItems = 8;

    public const int AfterAutoAddCardUpdateBag = 10;

    #endregion


    public const int Effet_Boom = 80006;//爆炸
    public const int Effet_Active = 80004;//激活

    /// <summary>
    /// Ball type that GetYuLingOpenState and GetCurSoulBallByType work on. GetYuLingOpenState uses
    /// it as a 1-based index into the view's ball items.
    /// </summary>
    public uint m_TogType = 0;

    /// <summary>
    /// Bag items keyed by PGoods.id. UpdateBagItems toggles entries, so a second message with the
    /// same id removes the item.
    /// </summary>
    public Dictionary<uint, PCustomDataType.PGoods> m_bagGoods = new Dictionary<uint, PCustomDataType.PGoods>();
    /// <summary>
    /// Last list returned by GetShowItem. For a known type it is the same list object stored in
    /// m_typeGoods, not a copy.
    /// </summary>
    public List<PCustomDataType.PGoods> m_curTypeGoods = new List<PCustomDataType.PGoods>();
    /// <summary>
    /// Bag items grouped by the SysEleSoul type of their goodsId. Key 0 holds every item regardless
    /// of type, and UpdateTypeDic keeps it in step with the typed lists.
    /// </summary>
    public Dictionary<uint, List<PCustomDataType.PGoods>> m_typeGoods = new Dictionary<uint, List<PCustomDataType.PGoods>>();
    /// <summary>
    /// 灵力
    /// </summary>
    public uint m_lingLi = 0;
    /// <summary>
    /// 御灵阶位
    /// </summary>
    private uint m_yuLingLevel = 1;

    /// <summary>
    /// Cached red-point result that ShowTips returns when neither NeedCheck flag is set.
    /// </summary>
    private bool _showTips = false;

    /// <summary>
    /// One entry per group (type) of inlaid items. Each inlayList maps a slot position (key, 1 to
    /// 4) to a goodsId (val) and is kept sorted strongest first.
    /// </summary>
    public List<PCustomDataType.PPearlInlay> m_pearList = new List<PCustomDataType.PPearlInlay>();

    public bool canUpdateRedPoint = true;
    /// <summary>
    /// Raised by inlay or bag changes; on its next read ShowTips reruns CheckDZTogRedPoint.
    /// </summary>
    public bool NeedCheckDZShowTips = true;
    /// <summary>
    /// Raised by lingLi or level changes; on its next read ShowTips reruns CheckRLTogRedPoint
    /// before the equip check.
    /// </summary>
    public bool NeedCheckRLShowTips = true;

    public void UpdateAddSoulInfo(ElemSoulInlayMsg_148_5 msg)
    {
        // Groups are matched by PPearlInlay.type. A missing group gets a new entry holding only
        // this slot.
        PCustomDataType.PPearlInlay pearInlay = m_pearList.Find(g => g.type == msg.groupId);
        //返回空则新建  存在则替换
        if (pearInlay != null)
        {

            PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
            if (pearInlay.inlayList != null)
            {
                // A slot that already holds an item has its goodsId overwritten, so each position
                // appears at most once in the list.
                PCustomDataType.PKeyValue keyValue2 = pearInlay.inlayList.Find(g => g.key == msg.pos);
                if (keyValue2 != null)
                {
                    keyValue2.val = msg.goodsId;
                }
                else
                {
                    keyValue2 = new PCustomDataType.PKeyValue();
                    keyValue2.val = msg.goodsId;
                    keyValue2.key = msg.pos;
                    pearInlay.inlayList.Add(keyValue2);
                }
                // Resorting keeps the weakest item last, which GetMinFightPointID, CheckIsPromote
                // and GetUsePos depend on.
                pearInlay.inlayList.Sort(SortCompare);
            }
        }
        else
        {
            // A new group's list has a single entry, so it needs no sort.
            pearInlay = new PCustomDataType.PPearlInlay();
            PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
            keyValue = new PCustomDataType.PKeyValue();
            keyValue.val = msg.goodsId;
            keyValue.key = msg.pos;
            pearInlay.inlayList = new List<PCustomDataType.PKeyValue>();
            pearInlay.type = (byte)msg.groupId;
            pearInlay.inlayList.Add(keyValue);
            m_pearList.Add(pearInlay);
        }
        // A single add raises Update_AddCard. A one-key add raises Update_CenterCardsInfo and then
        // Update_AddCard_Auto with the whole message, so listeners see the group refresh first.
        if (!msg.isOnekey)
        {
            DataUpdateWithParam(Update_AddCard, msg.groupId);
        }
        else
        {
            DataUpdateWithParam(Update_CenterCardsInfo, msg.groupId);
            DataUpdateWithParam(Update_AddCard_Auto, msg);

        }
    }

    /// <summary>
    /// Raises AfterAutoAddCardUpdateBag with no parameter and changes no state of its own.
    /// </summary>
    public void AfterAutoAddCardUpdateBagInfo() { DataUpdate(AfterAutoAddCardUpdateBag); }


    public void UpdateReduceInfo(ElemSoulRemoveMsg_148_6 msg)
    {
        PCustomDataType.PPearlInlay pearInlay = m_pearList.Find(g => g.type == msg.groupId);
        if (pearInlay != null)
        {
            PCustomDataType.PKeyValue keyValue = new PCustomDataType.PKeyValue();
            if (pearInlay.inlayList != null)
            {
                // Only the entry at msg.pos is removed; a position that holds no item leaves the
                // list unchanged.
                PCustomDataType.PKeyValue keyValue2 = pearInlay.inlayList.Find(g => g.key == msg.pos);
                if (keyValue2 != null)
                {
                    pearInlay.inlayList.Remove(keyValue2);
                }

            }
            // A group whose last slot is emptied is dropped from m_pearList, so GetEquipCards and
            // CheckBallIsEquipMax then treat that type as having nothing inlaid.
            if (pearInlay.inlayList.Count == 0)
            {
                m_pearList.Remove(pearInlay);
            }
            {
                pearInlay.inlayList.Sort(SortCompare);
            }
        }
        // Update_RemoveCard is raised even when no group matched msg.groupId.
        DataUpdateWithParam(Update_RemoveCard, msg.groupId);
    }
    /// <summary>
    /// 刷新灵力
    /// </summary>
    /// <param name="lingli"></param>
    public void UpdateLingLiInfo(uint lingli)
    {
        m_lingLi = lingli;
        // Raising this flag makes the next ShowTips read compare the new lingLi against the next
        // level's cost.
        NeedCheckRLShowTips = true;
        DataUpdate(Update_LingLi);
    }
    /// <summary>
    /// 刷新等級
    /// </summary>
    /// <param name="level"></param>
    public void UpdateLevelInfo(uint level)
    {
        m_yuLingLevel = level;
        // The next ShowTips read recomputes from the new level, so the cost it looks up is that of
        // level + 1.
        NeedCheckRLShowTips = true;
        DataUpdate(Update_Level);
    }

    /// <summary>
    /// Returns true when the lingLi held covers the consume of the level after m_yuLingLevel. At
    /// the top level there is no next row, so IsMaxLevel is checked first. Example: at level 3,
    /// with row 4 consume 500 and lingLi 600, the result is true.
    /// </summary>
    public bool CheckRLTogRedPoint()
    {
        if (IsMaxLevel)
        {
            return false;
        }
        SysEleSoulLevel lv = BaseDataMgr.instance.GetDataById<SysEleSoulLevel>(m_yuLingLevel + 1);
        return m_lingLi >= lv.consume;
    }

    /// <summary>
    /// Number of SysEleSoulLevel rows. Level ids are taken to run from 1 up to this count.
    /// </summary>
    public int YuLingMaxLevel
    {
        get
        {
            return BaseDataMgr.instance.GetDataListByType<SysEleSoulLevel>().Count;
        }
    }

    public bool IsMaxLevel
    {
        get
        {

            // Reads the level through the singleton instance rather than through this object's
            // field.
            return YuLingMaxLevel == Singleton<YuLingModel>.Instance.YuLingLevel;
        }
    }

    /// <summary>
    /// 刷新御灵中间信息
    /// </summary>
    /// <param name="pearList"></param>
    public void UpdateCenterCardInfo(List<PCustomDataType.PPearlInlay> pearList)
    {
        // Replaces the whole inlay state with the caller's list and stores that reference itself.
        // Each group is then sorted strongest first, so every group must carry an inlayList.
        NeedCheckDZShowTips = true;
        m_pearList = pearList;
        for (int i = 0; i < m_pearList.Count; i++)
        {
            m_pearList[i].inlayList.Sort(SortCompare);
        }
        DataUpdate(Update_CenterCardsInfo);
    }

    #region 红点

    public override bool ShowTips
    {
        get
        {
            // The level check runs first. When it is true, the equip check is skipped and its flag
            // cleared, since the tip is already shown.
            if (NeedCheckRLShowTips) 
            {
                NeedCheckRLShowTips = false;
                _showTips = CheckRLTogRedPoint();
                if (_showTips)
                {
                    NeedCheckDZShowTips = false;
                    return _showTips;
                }
                // When the level check is false, the equip check is forced to run, because
                // _showTips now holds only the level result.
                NeedCheckDZShowTips = true;
            }

            // Each check runs once per flag raise; later reads return the cached _showTips.
            if (NeedCheckDZShowTips)
            {
                NeedCheckDZShowTips = false;
                _showTips = CheckDZTogRedPoint();
            }
            return _showTips;
        }
    }

    public void UpdateBagItems(List<PCustomDataType.PGoods> goods)
    {
        // Each entry in goods acts as a toggle: an id already in m_bagGoods is removed, and an
        // unknown id is added. Example: bag {7} with goods [7, 9] leaves bag {9}.
        for (int i = 0; i < goods.Count; i++)
        {
            //判断是否存在   true 移除    false增加
            if (m_bagGoods.ContainsKey(goods[i].id))
            {
                m_bagGoods.Remove(goods[i].id);
            }
            else
            {
                m_bagGoods[goods[i].id] = goods[i];
            }
        }


        // m_typeGoods is toggled with the same list so both views stay in agreement. Then
        // Update_BagItems is raised and the equip red point is marked for recheck.
        UpdateTypeDic(goods);
        UpdateBagItems();
        NeedCheckDZShowTips = true;
    }

    public void UpdateTypeDic(List<PCustomDataType.PGoods> goods)
    {

        // Toggles each item in the list for its SysEleSoul type and again in list 0, creating
        // either list on first use.
        for (int i = 0; i < goods.Count; i++)
        {


            // Every goodsId must have a SysEleSoul row, because soulvo.type is read directly.
            SysEleSoul soulvo = BaseDataMgr.instance.GetDataById<SysEleSoul>(goods[i].goodsId);
            if (m_typeGoods.ContainsKey(soulvo.type))
            {
                PCustomDataType.PGoods finditem = m_typeGoods[soulvo.type].Find(g => g.id == goods[i].id);
                if (finditem != null)
                {
                    m_typeGoods[soulvo.type].Remove(finditem);
                }
                else
                {
                    m_typeGoods[soulvo.type].Add(goods[i]);
                }
            }
            else
            {
                m_typeGoods[soulvo.type] = new List<PCustomDataType.PGoods>();
                m_typeGoods[soulvo.type].Add(goods[i]);
            }



            // Bucket 0 mirrors every toggle, so GetShowItem(0) lists items of all types.
            if (m_typeGoods.ContainsKey(0))
            {
                PCustomDataType.PGoods finditem = m_typeGoods[0].Find(g => g.id == goods[i].id);
                if (finditem != null)
                {
                    m_typeGoods[0].Remove(finditem);
                }
                else
                {
                    m_typeGoods[0].Add(goods[i]);
                }
            }
            else
            {
                m_typeGoods[0] = new List<PCustomDataType.PGoods>();
                m_typeGoods[0].Add(goods[i]);
            }
        }
    }

    private void UpdateBagItems()
    {
        DataUpdate(Update_BagItems);
    }



    /// <summary>
    /// One candidate for a slot. A pos of 0 marks a bag item whose id is its instance id; a nonzero
    /// pos marks an inlaid item with id 0.
    /// </summary>
    public struct YuLingCards
    {
        public uint group;
        public uint pos;
        public uint id;
        public uint goodsId;
    }
    /// <summary>
    /// 获取最优装备
    /// </summary>
    /// <param name="type">魂珠类型</param>
    public List<YuLingCards> GetBestEquip(uint type)
    {
        // Pools the inlaid items and the usable bag items of the type, then ranks them by fight
        // point. SetEquipPos then returns only the bag items that rank in the top four, each with
        // the slot it should take.
        List<YuLingCards> yuLingCards = new List<YuLingCards>();
        yuLingCards.AddRange(GetEquipCards(type));
        yuLingCards.AddRange(GetBagCards(type));
        yuLingCards.Sort(SortCompare);
        return SetEquipPos(yuLingCards);
    }


    /// <summary>
    /// Sorts strongest first: the higher fight point gives -1 and so comes earlier. Example: fight
    /// points 30 (left) and 50 (right) give 1, which puts the 50 item first.
    /// </summary>
    private int SortCompare(YuLingCards l, YuLingCards r)
    {
        uint rightFightPoint = GetFightPoint(BaseDataMgr.instance.GetDataById<SysEleSoul>(r.goodsId));
        uint leftFightPoint = GetFightPoint(BaseDataMgr.instance.GetDataById<SysEleSoul>(l.goodsId));
        if (leftFightPoint < rightFightPoint)
        {
            return 1;
        }
        else if (leftFightPoint > rightFightPoint)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Applies the same descending fight-point order to bag goods, looking each one up by goodsId.
    /// </summary>
    public int SortCompare(PCustomDataType.PGoods l, PCustomDataType.PGoods r)
    {
        SysEleSoul lsoulVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(l.goodsId);
        SysEleSoul rsoulVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(r.goodsId);

        uint rightFightPoint = GetFightPoint(rsoulVo);
        uint leftFightPoint = GetFightPoint(lsoulVo);
        if (leftFightPoint < rightFightPoint)
        {
            return 1;
        }
        else if (leftFightPoint > rightFightPoint)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// 设置最优装备的位置
    /// </summary>
    /// <param name="cards"></param>
    /// <returns></returns>
    private List<YuLingCards> SetEquipPos(List<YuLingCards> cards)
    {
        // Only the first four sorted cards matter. The first pass records the slots held by inlaid
        // cards among them. The second pass gives each bag card among them the lowest free slot,
        // so an inlaid card that falls out of the top four frees its slot.
        List<YuLingCards> result = new List<YuLingCards>();
        List<uint> hasIndex = new List<uint>();
        for (int i = 0; i < 4; i++)
        {
            if (i >= cards.Count)
            {
                break;
            }
            if (cards[i].pos != 0)
            {
                hasIndex.Add(cards[i].pos);
            }
        }

        // Example: inlaid 40@4, 30@3, 20@2, 10@1 plus a bag card of 50 sort to 50, 40, 30, 20, 10.
        // Slots {4, 3, 2} are taken, so the bag card gets slot 1 and replaces the 10.
        for (int i = 0; i < 4; i++)
        {
            if (i >= cards.Count)
            {
                break;
            }
            if (cards[i].pos!=0)
            {
                continue;
            }
            // GetPos also records the slot it returns. A return of 0 means all four slots are
            // taken, and the card is left out of the result.
            uint emptyIndex = GetPos(hasIndex);
            if (emptyIndex!=0)
            {
                YuLingCards card = new YuLingCards();
                card.pos = emptyIndex;
                hasIndex.Add(emptyIndex);
                card.id = cards[i].id;
                card.goodsId = cards[i].goodsId;
                card.group = cards[i].group;
                // The sorted list is updated in place. The result holds only the newly placed bag
                // cards.
                cards[i] = card;
                result.Add(card);
            }
        }
        return result;
    }


    private uint GetPos(List<uint> indexs)
    {
        // Returns the first of slots 1 to 4 that is missing from indexs and adds it there, or 0
        // when all four are present. With an empty list it returns 1 without adding it.
        uint[] qizhaoPos = new uint[] { 1, 2, 3, 4 };
        uint emptyPos = 0;
        if (indexs.Count == 0)
        {
            return qizhaoPos[0];
        }

        for (int i = 0; i < qizhaoPos.Length; i++)
        {
            if (!indexs.Contains(qizhaoPos[i]))
            {
                indexs.Add(qizhaoPos[i]);
                return emptyPos = qizhaoPos[i];
            }
        }
        return emptyPos;
    }
    public string GetMapNameByCondition(uint condition)
    {
        // The condition packs two SysDemonTower keys: its quotient by 10 and its last digit.
        // Example: 35 looks up (3, 5).
        uint mapid = (uint)BaseDataMgr.instance.GetDataById<SysDemonTower>(condition/10, condition%10).map;
        string name = string.Empty;
        // Any exception from the map lookup is rethrown unchanged to the caller.
        try
        {
            SysMapVo sysMap = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);
            name = sysMap.name;
        }
        catch (Exception)
        {

            throw;
        }
        return name;
    }
    /// <summary>
    /// 装备的星灵
    /// </summary>
    /// <returns></returns>
    public List<YuLingCards> GetEquipCards(uint type)
    {
        // Each inlay entry becomes a card with its slot as pos and an id of 0. A null list or an
        // unknown type gives an empty list.
        if (m_pearList == null)
        {
            return new List<YuLingCards>();
        }
        PCustomDataType.PPearlInlay pearlInlay = m_pearList.Find(g => g.type == type);
        if (pearlInlay == null)
        {
            return new List<YuLingCards>();
        }

        List<YuLingCards> yuLingCards = new List<YuLingCards>();
        for (int i = 0; i < pearlInlay.inlayList.Count; i++)
        {
            YuLingCards card = new YuLingCards();
            card.pos = pearlInlay.inlayList[i].key;
            card.goodsId = pearlInlay.inlayList[i].val;
            card.id = 0;
            card.group = pearlInlay.type;
            yuLingCards.Add(card);
        }
        return yuLingCards;
    }
    /// <summary>
    /// 背包中的星灵
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<YuLingCards> GetBagCards(uint type)
    {

        List<YuLingCards> yuLingCards = new List<YuLingCards>();
        // Types with no bag items give an empty list; type 0 gives items of every type.
        if (!m_typeGoods.ContainsKey(type))
        {
            return yuLingCards;
        }
        //去除未开启的
        for (int i = 0; i < m_typeGoods[type].Count; i++)
        {
            // Items that fail CheckEquipCanEquip are skipped. The rest get pos 0, which marks them
            // as bag cards for SetEquipPos.
            SysEleSoul sysEleSoul = BaseDataMgr.instance.GetDataById<SysEleSoul>(m_typeGoods[type][i].goodsId);
            if (!CheckEquipCanEquip(sysEleSoul))
                continue;
            YuLingCards card = new YuLingCards();
            card.pos = 0;
            card.id = m_typeGoods[type][i].id;
            card.goodsId = sysEleSoul.id;
            card.group = sysEleSoul.type;
            yuLingCards.Add(card);
        }
        return yuLingCards;
    }

    /// <summary>
    /// 0 不可升级
    /// 1 可升级
    /// 2 不可升级但生命周较弱
    /// 3魂球未开启
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public byte CheckIsPromote(LZBagItem item)
    {

        // A goodsId of 0 or 1 is handled like an empty cell and yields 0.
        if (item.m_goodsid == null || item.m_goodsid.goodsId == 0 || item.m_goodsid.goodsId == 1)
        {
            return 0;
        }

        SysEleSoul sysEleSoul = BaseDataMgr.instance.GetDataById<SysEleSoul>(item.m_goodsid.goodsId);
        if (sysEleSoul == null)
        {
            return 0;
        }
        // Ball state comes from the view's m_lingZhuItems at index type - 1, so the type must be
        // at least 1 and within that list.
        if (!Singleton<YuLingView>.Instance.m_daZaoView.m_lingZhuItems[(int)sysEleSoul.type - 1].isOpen)
        {
            return 3;
        }
        // With fewer than four items inlaid, any item of the type counts as an improvement: 1 when
        // its level requirement is met, otherwise 2.
        if (Singleton<YuLingView>.Instance.m_daZaoView.m_lingZhuItems[(int)sysEleSoul.type - 1].m_dataInfo == null || Singleton<YuLingView>.Instance.m_daZaoView.m_lingZhuItems[(int)sysEleSoul.type - 1].m_dataInfo.inlayList.Count < 4)
        {
            return CheckEquipCanEquip(sysEleSoul) ? (byte)1 : (byte)2;
        }

        List<PCustomDataType.PKeyValue> keyValues = PlayerConst.GetPKeyValueBySysVo(sysEleSoul.attribute);
        uint fightPoint1 = PlayerConst.GetFightPointByKeyValue(keyValues);
        List<PCustomDataType.PKeyValue> equipi = Singleton<YuLingView>.Instance.m_daZaoView.m_lingZhuItems[(int)sysEleSoul.type - 1].m_dataInfo.inlayList;
        // The last inlay entry is the weakest, because the lists are kept sorted strongest first.
        // The item counts as an upgrade only if it beats that entry. Example: with a weakest entry
        // of 60, an item of 75 gives 1 or 2, while an item of 60 gives 0.
        SysEleSoul soulvo = BaseDataMgr.instance.GetDataById<SysEleSoul>(equipi[equipi.Count - 1].val);
        uint fightPoint2 = Assets.Scripts.com.game.consts.PlayerConst.GetFightPointByKeyValue(Assets.Scripts.com.game.consts.PlayerConst.GetPKeyValueBySysVo(soulvo.attribute));
        if (fightPoint2 < fightPoint1)
        {
            return CheckEquipCanEquip(sysEleSoul) ? (byte)1 : (byte)2;
        }

        return 0;
    }


    /// <summary>
    /// 魂珠是否开启
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private bool CheckBallIsActive(uint type)
    {
        // A ball is active when its row exists and the task at its level is finished in
        // DevilsTowerMode.
        SysEleSoulBall ballVo = BaseDataMgr.instance.GetDataById<SysEleSoulBall>(type);
        if (ballVo == null)
        {
            return false;
        }
        if (!CheckBallIsOpen(ballVo))
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// 检查魂珠是否满装备
    /// </summary>
    /// <returns></returns>
    private bool CheckBallIsEquipMax(uint type)
    {
        // A ball is full at four or more entries. A missing group or list counts as not full.
        if (m_pearList == null)
        {
            return false;
        }
        PCustomDataType.PPearlInlay pearlInlay = m_pearList.Find(g => g.type == type);
        if (pearlInlay == null || pearlInlay.inlayList == null || pearlInlay.inlayList.Count < 4)
        { 
            return false;
        }
        return true;
    }



    /// <summary>
    /// 检查御灵是否能够升级
    /// </summary>
    /// <returns></returns>
    public bool CheckDZTogRedPoint()
    {
        // Ball types 1 to 5 are checked; the first promotable one ends the loop.
        for (uint i = 1; i < 6; i++)
        {
            if (CheckBallPromote(i))
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckBallPromote(uint type)
    {
        if (!CheckBallIsActive(type))
        {
            return false;
        }
        List<SysEleSoul> soulVos = new List<SysEleSoul>();

        // Only bag items whose SysEleSoul type equals the ball type are candidates. Every bag
        // goodsId must have a row.
        foreach (var bageItem in m_bagGoods) {
            SysEleSoul soulVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(bageItem.Value.goodsId);
            if (type == soulVo.type)
            {
                soulVos.Add(soulVo);
            }
        }

        if (soulVos.Count == 0)
        {
            return false;
        }

        for (int j = 0; j < soulVos.Count; j++)
        {
            // A candidate counts only when it both improves the ball and meets its own level
            // requirement.
            if (CheckEquipCanPromote(soulVos[j]) && CheckEquipCanEquip(soulVos[j]))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 获取装备中战斗力最小的物品
    /// </summary>
    /// <returns></returns>
    private uint GetMinFightPointID(uint type)
    {
        // Returns the goodsId of the last entry, which is the weakest, or 0 when the group is
        // missing. An existing group must have at least one entry.
        PCustomDataType.PPearlInlay pearlInlay = m_pearList.Find(g => g.type == type);
        if (pearlInlay == null)
        {
            return 0;
        }
        return pearlInlay.inlayList[pearlInlay.inlayList.Count - 1].val;
    }


    /// <summary>
    /// 检查装备是否能升级
    /// </summary>
    /// <param name="soulVo"></param>
    /// <returns></returns>
    private bool CheckEquipCanPromote(SysEleSoul soulVo)
    {


        // An inactive ball takes no item. A ball with a free slot takes any item, and a full ball
        // takes only one stronger than its weakest item.
        if (!CheckBallIsActive(soulVo.type))
        {
            return false;
        }
        if (!CheckBallIsEquipMax(soulVo.type))
        {
            return true;
        }
        uint minId = GetMinFightPointID(soulVo.type);
        return IsBetter(soulVo, BaseDataMgr.instance.GetDataById<SysEleSoul>(minId));
    }

    /// <summary>
    /// 第一个是否比第二个好
    /// </summary>
    /// <param name="soulVo"></param>
    /// <param name="equipSoulVo"></param>
    /// <returns></returns>
    private bool IsBetter(SysEleSoul soulVo, SysEleSoul equipSoulVo)
    {
        // Requires a strictly greater fight point; items of equal strength are not better.
        List<PCustomDataType.PKeyValue> keyValues = PlayerConst.GetPKeyValueBySysVo(soulVo.attribute);
        uint fightPoint = PlayerConst.GetFightPointByKeyValue(keyValues);
        List<PCustomDataType.PKeyValue> keyValues2 = PlayerConst.GetPKeyValueBySysVo(equipSoulVo.attribute);
        uint fightPoint2 = PlayerConst.GetFightPointByKeyValue(keyValues2);

        return fightPoint > fightPoint2;

    }

    /// <summary>
    /// 获取物品属性的战斗力
    /// </summary>
    /// <param name="soulVo"></param>
    /// <returns></returns>
    private uint GetFightPoint(SysEleSoul soulVo)
    {
        // Fight point is derived from the row's attribute data through PlayerConst.
        List<PCustomDataType.PKeyValue> keyValues = PlayerConst.GetPKeyValueBySysVo(soulVo.attribute);
        uint fightPoint = PlayerConst.GetFightPointByKeyValue(keyValues);
        return fightPoint;
    }
    /// <summary>
    /// 获取废物物品
    /// </summary>
    /// <returns></returns>
    public List<LZBagItem> GetRubbishCard(List<LZBagItem> items, List<LingZhuItem> lingZhuItems, uint type)
    {
        // An item is listed when its ball is open and full and no inlaid item is weaker than it,
        // so it cannot replace any of them. Empty cells and items for closed or unfilled balls are
        // never listed.
        List<LZBagItem> result = new List<LZBagItem>();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].m_goodsid == null || items[i].m_goodsid.goodsId == 0 || items[i].m_goodsid.goodsId == 1)
            {
                continue;
            }

            SysEleSoul sysEleSoul = BaseDataMgr.instance.GetDataById<SysEleSoul>(items[i].m_goodsid.goodsId);
            if (sysEleSoul == null)
            {
                continue;
            }
            if (!lingZhuItems[(int)sysEleSoul.type - 1].isOpen)
            {
                continue;
            }

            if (lingZhuItems[(int)sysEleSoul.type - 1].m_dataInfo == null || lingZhuItems[(int)sysEleSoul.type - 1].m_dataInfo.inlayList.Count < 4)
            {
                continue;
            }
            List<PCustomDataType.PKeyValue> keyValues = PlayerConst.GetPKeyValueBySysVo(sysEleSoul.attribute);
            uint fightPoint1 = PlayerConst.GetFightPointByKeyValue(keyValues);

            // Find returns the first inlaid entry weaker than the item. Example: with inlaid 100,
            // 80, 60, 50, an item of 40 finds none and is listed, while an item of 55 finds the 50
            // and is kept.
            PCustomDataType.PKeyValue result2 = lingZhuItems[(int)sysEleSoul.type - 1].m_dataInfo.inlayList.Find(
                    g =>
                    {
                        List<PCustomDataType.PKeyValue> keyValues2 = PlayerConst.GetPKeyValueBySysVo(BaseDataMgr.instance.GetDataById<SysEleSoul>(g.val).attribute);
                        uint fightPoint2 = PlayerConst.GetFightPointByKeyValue(keyValues2);
                        return fightPoint2 < fightPoint1;
                    });
            if (result2 == null)
            {
                result.Add(items[i]);
            }

        }
        return result;
    }

    public uint GetIndexByLevel(uint level)
    {

        // Levels below 10 give 1. A multiple of 10 gives tens - 1, and any other level gives tens
        // * 10 + 1. Examples: 7 → 1, 10 → 0, 30 → 2, 23 → 21.
        uint tens = level / 10;
        if (tens == 0)
        {

            return 1;
        }
        if (level % 10 == 0)
        {
            return tens -= 1;
        }
        else
        {

            return tens * 10 + 1;
        }

    }

    public bool GetYuLingOpenState()
    {
        // m_TogType is used as a 1-based index into the view's ball items.
        return Singleton<YuLingView>.Instance.m_daZaoView.m_lingZhuItems[(int)m_TogType - 1].isOpen;
    }

    public List<PCustomDataType.PPearlInlay> PearList
    {
        get
        {
            // The getter and setter expose the stored list itself. Assigning here skips the
            // sorting and flag raise that UpdateCenterCardInfo applies.
            return m_pearList;
        }
        set
        {
            m_pearList = value;
        }
    }

    public uint YuLingLevel
    {
        get
        {
            return m_yuLingLevel;
        }
        set
        {
            // Setting the level here skips the NeedCheckRLShowTips raise that UpdateLevelInfo
            // performs.
            m_yuLingLevel = value;
        }
    }

    /// <summary>
    /// 获取当前魂球属性 
    /// </summary>
    /// <returns></returns>
    public SysEleSoulBall GetCurSoulBallByType()
    {
        // Looks up the ball row for the current m_TogType.
        return BaseDataMgr.instance.GetDataById<SysEleSoulBall>(m_TogType);
    }

    #endregion

    /// <summary>
    /// 获取当前显示
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<PCustomDataType.PGoods> GetShowItem(uint type)
    {
        // m_curTypeGoods is left pointing at the returned list. For a known type that is the live
        // list in m_typeGoods, so later bag toggles change it too.
        List<PCustomDataType.PGoods> result = new List<PCustomDataType.PGoods>();
        if (!m_typeGoods.ContainsKey(type))
        {
            return m_curTypeGoods=result;
        }

        return m_curTypeGoods=m_typeGoods[type];
    }


    /// <summary>
    /// 获取合成物品表
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public List<PCustomDataType.PKeyValue> GetSelComposeItem(List<LZBagItem> items)
    {
        // Each selected item (IsCompose set, goodsId not 1) becomes key = instance id and val = 1,
        // one entry per item. m_goodsid must be set on every item.
        List<PCustomDataType.PKeyValue> result = new List<PCustomDataType.PKeyValue>();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].m_goodsid.goodsId != 1 && items[i].IsCompose)
            {
                PCustomDataType.PKeyValue value = new PCustomDataType.PKeyValue();
                value.key = items[i].m_goodsid.id;
                value.val = 1;
                result.Add(value);
            }
        }
        return result;
    }
    public bool CheckBallIsOpen(uint type)
    {
        SysEleSoulBall ballVo = BaseDataMgr.instance.GetDataById<SysEleSoulBall>(type);
        // A ball counts as open when the task at its row's level is finished in DevilsTowerMode.
        return Singleton<DevilsTowerMode>.Instance.CheckTaskIsFinish(ballVo.level);
    }

    public bool CheckBallIsOpen(SysEleSoulBall ballVo)
    {
        return Singleton<DevilsTowerMode>.Instance.CheckTaskIsFinish(ballVo.level);
    }


    public bool CheckEquipCanEquip(SysEleSoul soulVo)
    {

        // An item is usable once the task at its own level is finished. This check is separate
        // from whether its ball is open.
        return Singleton<DevilsTowerMode>.Instance.CheckTaskIsFinish(soulVo.level);
    }

    /// <summary>
    /// 获取物品使用位置
    /// </summary>
    /// <param name="goodsid"></param>
    /// <returns></returns>
    public byte GetUsePos(uint goodsid)
    {
        // Looks up the ball item for the soul's type at index type - 1 in the view's list.
        List<LingZhuItem> lingZhuItems = Singleton<YuLingView>.Instance.m_daZaoView.m_lingZhuItems;
        SysEleSoul soulVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(goodsid);
        LingZhuItem lingZhuItem = lingZhuItems[(int)soulVo.type - 1];
        // A closed ball only shows an error; a slot is still returned.
        if (!lingZhuItem.isOpen)
        {
            ErrorCodeManager.ShowError(@"魂珠未开启");
        }
        if (lingZhuItem.m_dataInfo != null)
        {
            // A full ball returns the key of entry 3, the weakest after sorting, so the new item
            // replaces it.
            if (lingZhuItem.m_dataInfo.inlayList.Count == 4)
            {
                return (byte)lingZhuItem.m_dataInfo.inlayList[3].key;
            }
            //获取一个不重复的位置
            for (int i = 0; i < 4; i++)
            {
                // Otherwise the lowest slot from 1 to 4 that is not yet in the list is returned.
                if (lingZhuItem.m_dataInfo.inlayList.Find(g => (int)g.key == (i + 1)) == null)
                {
                    return (byte)(i + 1);
                }
            }
        }

        //出错
        return 1;
    }



    /// <summary>
    /// 属性排序
    /// </summary>
    /// <param name="l"></param>
    /// <param name="r"></param>
    /// <returns></returns>
    public int SortCompare(PCustomDataType.PKeyValue l, PCustomDataType.PKeyValue r)
    {
        // Applies the same descending order to inlay entries, using the goodsId held in val.
        uint leftFightPoint = GetFightPoint(BaseDataMgr.instance.GetDataById<SysEleSoul>(l.val));
        uint rightFightPoint = GetFightPoint(BaseDataMgr.instance.GetDataById<SysEleSoul>(r.val));
        if (leftFightPoint < rightFightPoint)
        {
            return 1;
        }
        else if (leftFightPoint > rightFightPoint)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Attribute ids that GetEquipAttribute pads with zero values; m_rlShowAttribute plays the same
    /// role for GetAttrByLevel.
    /// </summary>
    private readonly uint[] m_mustShowAttribute = new uint[] { 1, 32, 33, 34, 13, 14, 46 };
    private readonly uint[] m_rlShowAttribute = new uint[] { 1, 32, 33, 34};
    /// <summary>
    /// Uses the same selection as GetSelComposeItem but returns goodsIds, one per selected item, so
    /// a goodsId can repeat.
    /// </summary>
    public List<uint> GetSelComposeGoods(List<LZBagItem> items)
    {
        List<uint> result = new List<uint>();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].m_goodsid.goodsId != 1 && items[i].IsCompose)
            {
                result.Add(items[i].m_goodsid.goodsId);
            }
        }
        return result;
    }
    /// <summary>
    /// 属性道具对应的属性加成
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetAttrByLevel(uint level)
    {
        // Level attributes are cumulative: every row at or below the level adds its attributes.
        // Example: level 3 sums rows 1, 2 and 3.
        List<SysEleSoulLevel> lvVos = BaseDataMgr.instance.GetDataListByType<SysEleSoulLevel>().FindAll(g => g.level <= level);
        Dictionary<uint, uint> baseDic = new Dictionary<uint, uint>();
        for (int i = 0; i < lvVos.Count; i++)
        {
            baseDic = PlayerConst.AddAttr(baseDic, lvVos[i].attribute);
        }
        baseDic = GetMustShowAttr(baseDic, m_rlShowAttribute);
        // The summed id-to-value map is padded and then converted to string pairs by
        // PlayerConst.GetDicByAttr.
        return PlayerConst.GetDicByAttr(baseDic, false);
    }
    /// <summary>
    /// 获取已经装备的属性
    /// </summary>
    /// <returns></returns>
    public Dictionary<uint, uint> GetEquipAttribute()
    {
        // Sums the attributes of every inlaid item across all groups into one id-to-value map.
        Dictionary<uint, uint> dic = new Dictionary<uint, uint>();

        if (m_pearList == null)
        {
            return dic;
        }
        for (int i = 0; i < m_pearList.Count; i++)
        {

            for (int j = 0; j < m_pearList[i].inlayList.Count; j++)
            {

                // Entries whose goodsId has no SysEleSoul row are skipped.
                SysEleSoul vo = BaseDataMgr.instance.GetDataById<SysEleSoul>(m_pearList[i].inlayList[j].val);
                if (vo == null)
                {
                    continue;
                }
                dic = PlayerConst.AddAttr(dic, vo.attribute);
            }
        }
        dic = GetMustShowAttr(dic, m_mustShowAttribute);
        return dic;
    }

    public Dictionary<uint, uint> GetMustShowAttr(Dictionary<uint, uint> dic, uint[] attr)
    {
        // Adds zero-valued entries for listed ids that are missing, but stops once dic has as many
        // entries as attr has ids. The same dictionary is changed and returned.
        if (dic.Count >= attr.Length)
        {
            return dic;
        }

        // Example: a dictionary with 5 unrelated entries and the 7-id list gets only ids 1 and 32
        // added, reaching 7 entries.
        for (int i = 0; i < attr.Length && attr.Length > dic.Count; i++)
        {
            if (!dic.ContainsKey(attr[i]))
            {
                dic[attr[i]] = 0;
            }
            else
            { 
                continue;
            }

        }
        return dic;
    }



    public void SetKapaiInfo(UISprite sprite, uint goodsid)
    {
        SysEleSoul soulVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(goodsid);

        // A missing row shows sprite kapai_0 and hides the label; otherwise the sprite is chosen
        // by the item's color.
        string spriteName = soulVo == null ? "kapai_0" : "kapai_" + soulVo.color;
        sprite.spriteName = spriteName;
        UILabel label = sprite.gameObject.FindInChild<UILabel>("Label");
        NGUITools.SetActive(label, soulVo != null);
        if (soulVo != null)
        {
            // The label shows the item's grade followed by the rank suffix.
            label.text = soulVo.grade + "阶";
        }
    }


}
