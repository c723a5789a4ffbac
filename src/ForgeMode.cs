/*
 * Caches the server's per-position forge state and answers forge questions from it and from the
 * SysSuit and SysSuitAttVo config tables. ForgeControl passes each 14_2 message to UpdateMsg_14_2,
 * which merges it into cacheMsg, recomputes the ShowTips red-dot flag and raises
 * UPDATE_FORGE_INFO. Most queries turn a position and suit into a SysSuit row id through
 * GetPosSuitId and then read that row. GetFight adds set bonuses and percentage modifiers on top
 * of per-position attributes. Clear drops the cache and the cached top suit.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using System;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ForgeMode : BaseMode<ForgeMode> {
    public ForgeType m_curType = ForgeType.Brave;
    /// <summary>
    /// Event codes passed to DataUpdate. ForgeControl raises UPDATE_FORGE_ERROR when a forge
    /// request fails.
    /// </summary>
    public readonly int UPDATE_FORGE_INFO = 1;
    public readonly int UPDATE_FORGE_ERROR = 2;
    public Dictionary<uint, List<PKeyValue>> suitDic = new Dictionary<uint, List<PKeyValue>>();
    /// <summary>
    /// Merged server state, one PEquipPos per position, each holding prefix pairs of suit to level.
    /// It is null until the first 14_2 message and again after Clear. GetFight, GetSuitNum,
    /// GetEquipPos and GetPosLvl read its info without a null check, so they expect it to be
    /// filled.
    /// </summary>
    private Proto.SmeltGetEquipInfoMsg_14_2 cacheMsg;
    /// <summary>
    /// -1 marks the value as not yet computed.
    /// </summary>
    private int maxSuitLv = -1;
    public int MaxSuitLv {
        get {
            // Takes the last entry of the ascending title list, which is the highest suit value.
            // If the list is null or empty, the field stays -1 and is recomputed on every read.
            if (maxSuitLv == -1) {
                List<SysSuit> suitList = GetSuitTitleList();
                if (suitList != null && suitList.Count > 0) {
                    maxSuitLv = (int)suitList[suitList.Count - 1].suit;
                }
            }
            return maxSuitLv;
        }
    }

    public override void Clear() {
        maxSuitLv = -1;
        cacheMsg = null;
        base.Clear();
    }

    public void UpdateMsg_14_2(Proto.SmeltGetEquipInfoMsg_14_2 msg) {
        // The first message is stored as it is. Later ones are merged by position: a known
        // position gets its prefix list replaced, a new position is appended, and positions
        // missing from the message keep their old data.
        if (cacheMsg == null) {
            cacheMsg = msg;
        } else {
            if (msg.info != null) {
                foreach(PEquipPos pos in msg.info) {
                    if (cacheMsg.info == null) {
                        cacheMsg.info = new List<PEquipPos>();
                    }
                    PEquipPos cachePos = cacheMsg.info.Find(x => x.pos == pos.pos);
                    if (cachePos != null) {
                        cachePos.prefix = pos.prefix;
                    } else {
                        cacheMsg.info.Add(pos);
                    }
                }
            }
        }
        // The red dot is recomputed before listeners are notified, so they read the updated
        // ShowTips.
        CalulateHHHD();
        DataUpdate(UPDATE_FORGE_INFO);
    }

    public void CalulateHHHD() {
        // When feature 435 is not open, the flag is cleared without scanning any suits.
        if (!OpenLevelLimitManager.CheckOpenState(435, false)) {
            ShowTips = false;
            return;
        }
        List<SysSuit> suitList = GetSuitTitleList();
        if (suitList != null) {
            foreach (var item in suitList) {
                if (GetSuitHHHD(item.suit)) {
                    ShowTips = true;
                    return;
                }
            }
        }
        ShowTips = false;
    }

    public List<SysSuit> GetSuitTitleList() {
        // Keeps one row per distinct suit value, the first met in table order, then sorts
        // ascending by suit. For example, rows with suits 2,1,2,3 yield representatives for 1, 2
        // and 3. Returns null when the table is missing.
        var table = BaseDataMgr.instance.GetTable(typeof(SysSuit).Name);
        if (table != null) {
            List<SysSuit> list = new List<SysSuit>();
            foreach (var item in table) {
                var cfg = item.Value as SysSuit;
                var sData = list.Find(x => x.suit == cfg.suit);
                if (sData == null) {
                    list.Add(cfg);
                }
            }
            list.Sort((x, y) => {
                return (x.suit < y.suit) ? -1 : (x.suit > y.suit) ? 1 : 0;
            });
            return list;
        }
        return null;
    }

    //当前阶段基础装备属性
    public List<PKeyValue> GetBaseAttr(uint suit) {
        List<PKeyValue> attList = new List<PKeyValue>();
        List<SysSuitAttVo> list = BaseDataMgr.instance.GetDataListByType<SysSuitAttVo>().FindAll(o => o.suit == suit);
        // Scans positions 1 to 10 and reads the row of the level the player holds in this suit.
        // Positions with no matching row are skipped. Each attribute entry is a [key, value] pair,
        // and values with the same key are summed.
        for (int i = 0; i < 10; i++) {
            uint posId = this.GetPosSuitId((uint)(i + 1), suit);
            SysSuit curSuit = BaseDataMgr.instance.GetDataById<SysSuit>(posId);
                if (curSuit == null) {
                    continue;
                }
                for (int j = 0; j < curSuit.attribute.Length; j++) {
                    PKeyValue temp = attList.Find(o => o.key == curSuit.attribute[j][0]);
                    if (temp == null) {
                        temp = new PKeyValue();
                        temp.key = curSuit.attribute[j][0];
                        temp.val = curSuit.attribute[j][1];
                        attList.Add(temp);
                    } else {
                        temp.val += curSuit.attribute[j][1];
                    }
                }
        }
        return attList;
    }

    //战力
    public uint GetFight(uint suit) {
        // Builds the same per-position attribute sum as GetBaseAttr, adds set bonuses and
        // percentage modifiers, and converts the result with PlayerConst.GetFightPointByKeyValue.
        List<PKeyValue> attList = new List<PKeyValue>();
        List<PKvt> lvList = new List<PKvt>();
        for (int i = 0; i < cacheMsg.info.Count; i++) {
            for (int j = 0; j < cacheMsg.info[i].prefix.Count; j++) {
                if (cacheMsg.info[i].prefix[j].key == suit) {
                    PKvt pkv = lvList.Find(o => o.key == cacheMsg.info[i].prefix[j].val);
                    if (pkv == null) {
                        pkv = new PKvt() { key = cacheMsg.info[i].prefix[j].val, val = 1, type = cacheMsg.info[i].pos };
                        lvList.Add(pkv);
                    } else {
                        pkv.val += 1;
                    }
                }
            }
        }
        List<SysSuitAttVo> list = BaseDataMgr.instance.GetDataListByType<SysSuitAttVo>().FindAll(o => o.suit == suit);
        for (int i = 0; i < 10; i++) {
            uint posId = this.GetPosSuitId((uint)(i + 1), suit);
            SysSuit curSuit = BaseDataMgr.instance.GetDataById<SysSuit>(posId);
                if (curSuit == null) {
                    continue;
                }
                for (int j = 0; j < curSuit.attribute.Length; j++) {
                    PKeyValue temp = attList.Find(o => o.key == curSuit.attribute[j][0]);
                    if (temp == null) {
                        temp = new PKeyValue();
                        temp.key = curSuit.attribute[j][0];
                        temp.val = curSuit.attribute[j][1];
                        attList.Add(temp);
                    } else {
                        temp.val += curSuit.attribute[j][1];
                    }
                }
        }
        // Gives cumulative counts: for each level, how many positions in this suit are at that
        // level or higher.
        List<PKeyValue> lvlList = ForgeMode.Instance.GetSuitNum(suit);
        //增加、修改激活属性集
        List<SysSuitAttVo> suitAttList = BaseDataMgr.instance.GetItems<SysSuitAttVo>(x => (x.suit == suit && x.grade == 1));
        for (int i = 0; i < suitAttList.Count; i++) {
            SysSuitAttVo attVo = suitAttList[i];
            bool add = false;
            //取已激活的最大等级属性
            for (int j = lvlList.Count - 1; j >= 0; j--) {
                if (lvlList[j].val >= attVo.num) {
                    add = true;
                    attVo = BaseDataMgr.instance.GetItem<SysSuitAttVo>(x => (x.suit == suit && x.grade == lvlList[j].key && x.num == attVo.num));
                    if (attVo.attribute != null && attVo.attribute.Length > 0) {
                        List<PKvt> attr = new List<PKvt>();
                        for (int k = 0; k < attVo.attribute.Length; k++) {
                            PKeyValue temp = attList.Find(o => o.key == attVo.attribute[k][0]);
                            if (temp == null) {
                                temp = new PKeyValue();
                                temp.key = attVo.attribute[k][0];
                                temp.val = attVo.attribute[k][1];
                                attList.Add(temp);
                            } else {
                                temp.val += attVo.attribute[k][1];
                            }
                        }
                    }
                    break;
                }
            }
        }
        //增加攻血百分比修改关系
        for (int i = 0; i < attList.Count; i++) {
            if (attList[i].key == 284) {
                PKeyValue temp = attList.Find(o => o.key == 1);
                if (temp != null) {
                    temp.val = (uint)(temp.val * (1 + (float)attList[i].val / 10000));
                }
            } else if (attList[i].key == 285) {
                List<PKeyValue> keyTemp = attList.FindAll(o => o.key == 32 || o.key == 33);
                for (int j = 0; j < keyTemp.Count; j++) {
                    keyTemp[j].val = (uint)(keyTemp[j].val * (1 + (float)attList[i].val / 10000));
                }
            }
        }
        return PlayerConst.GetFightPointByKeyValue(attList);
    }

    //装备列表
    public List<SysSuit> GetSuitList(uint suit) {
        return BaseDataMgr.instance.GetItems<SysSuit>(x => x.suit == suit);
    }

    /// <summary>
    /// Row id is suit*1000 + level*10 + pos. For example, suit 2, position 3, level 5 gives 2053.
    /// Returns 0 when there is no cache, no entry for the position, or no level in that suit.
    /// </summary>
    public uint GetPosSuitId(uint pos, uint suit) {
        if (cacheMsg == null || cacheMsg.info == null) {
            return 0;
        }
        PEquipPos posData = cacheMsg.info.Find(x => x.pos == (byte)pos);
        if (posData != null) {
            for (int i = 0; i < posData.prefix.Count; i++) {
                if (posData.prefix[i].key == suit) {
                    return suit * 1000 + pos + posData.prefix[i].val * 10;
                }
            }
        }
        return 0;
    }

    //当前部分的装备对象
    public SysSuit GetCurPosSuit(uint pos, uint suit){
		uint posId = GetPosSuitId(pos, suit);
		return BaseDataMgr.instance.GetDataById<SysSuit>(posId);
	}

    /// <summary>
    /// An id with no config row counts as forgeable. A row that exists needs a next-level row at id
    /// + 10; otherwise the piece is at its top level.
    /// </summary>
    public bool CanForge(uint posId) {
        SysSuit curSuit = BaseDataMgr.instance.GetDataById<SysSuit>(posId);
        if (curSuit == null) {
            return true;
        }
        SysSuit nextSuit = BaseDataMgr.instance.GetDataById<SysSuit>(posId + 10);
        if (nextSuit == null) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false when the position has no level yet in this row's suit. Otherwise it compares
    /// the suit of this row with the suit of the held row.
    /// </summary>
    public bool HasPosOpend(uint posId) {
        SysSuit posSuit = BaseDataMgr.instance.GetDataById<SysSuit>(posId);
        uint opendPosId = this.GetPosSuitId(posSuit.pos, posSuit.suit);
        if (opendPosId == 0) {
            return false;
        }
        SysSuit opendSuit = BaseDataMgr.instance.GetDataById<SysSuit>(opendPosId);
        return posSuit.suit <= opendSuit.suit;
    }

    /// <summary>
    /// With isOld the material check uses the next level's row (posId + 10); without it, posId's
    /// own row. The bag must hold at least goodsnum1 of goods1.
    /// </summary>
    public bool CanForgeWithMat(uint posId, bool isOld = true) {
        if (this.CanForge(posId)) {
            SysSuit curSuit = BaseDataMgr.instance.GetDataById<SysSuit>(posId + (uint)(isOld ? 10 : 0));
            if (curSuit == null) {
                return false;
            }
            uint count = GoodsMode.Instance.getGoodsCountInBag(curSuit.goods1);
            if (count < curSuit.goodsnum1) {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts cached positions whose held level in this row's suit, rebuilt into an id with the
    /// same formula, lands on a row of the same grade. Suit 0 or an empty cache gives 0.
    /// </summary>
    public int GetSuitPosOpendNum(SysSuit suit) {
        if (suit.suit == 0) {
            return 0;
        }
        if (cacheMsg != null && cacheMsg.info != null) {
            int count = 0;
            foreach (PEquipPos posLv in cacheMsg.info) {
                PKeyValue cacheSuit = posLv.prefix.Find(o => o.key == suit.suit);
                if (cacheSuit != null) {
                    SysSuit cacheSuitData = BaseDataMgr.instance.GetDataById<SysSuit>(cacheSuit.val * 10 + suit.suit * 1000 + suit.pos);
                    if (cacheSuitData != null && cacheSuitData.grade == suit.grade) {
                        count += 1;
                    }
                }
            }
            return count;
        }
        return 0;
    }

    public PEquipPos GetEquipPos(uint pos) {
        return cacheMsg.info.Find(o => o.pos == pos);
    }

    /// <summary>
    /// Returns 0 when the position has no entry or no level in the suit.
    /// </summary>
    public uint GetPosLvl(uint pos, uint suit) {
        uint val = 0;
        PEquipPos posData = cacheMsg.info.Find(o => o.pos == pos);
        if (posData != null) {
            PKeyValue prefix = posData.prefix.Find(o => o.key == suit);
            if (prefix != null) {
                val = prefix.val;
            }
        }
        return val;
    }

    //套装所含装备数量
    public int GetSuitPosNum(uint suit, uint grade) {
        // Counts every SysSuit row of the suit.
        List<SysSuit> sList = BaseDataMgr.instance.GetItems<SysSuit>(x => (x.suit == suit));
        return sList != null ? sList.Count : 0;
    }

    /// <summary>
    /// A row counts toward the red dot when its id is above the held id for its position. Ids at
    /// one position rise by 10 per level, and an unforged position gives 0. The row must also pass
    /// CanForgeWithMat on its own materials.
    /// </summary>
    public bool GetSuitHHHD(uint suit) {
        List<SysSuit> posList = GetSuitList(suit);
        if (posList != null) {
            foreach (var item in posList) {
                if (item.id > GetPosSuitId(item.pos, item.suit) && CanForgeWithMat(item.id, false)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Picks the first row, scanning suits in ascending order, that can be forged with the
    /// materials in the bag. pos receives the row id, not the position. If none is found, suit is
    /// set to 1 and pos to the first row of suit 1; pos is left unchanged when suit 1 has no rows.
    /// </summary>
    public void GetDefaultCanForge(ref uint suit, ref uint pos) {
        List<SysSuit> suitList = GetSuitTitleList();
        if (suitList != null) {
            foreach (var item in suitList) {
                List<SysSuit> suitPosList = GetSuitList(item.suit);
                if (suitPosList != null) {
                    foreach (var suitPos in suitPosList) {
                        if (this.CanForgeWithMat(suitPos.id, false)) {
                            suit = suitPos.suit;
                            pos = suitPos.id;
                            return;
                        }
                    }
                }
            }
        }
        suit = 1;
        List<SysSuit> p = GetSuitList(1);
        if (p != null && p.Count > 0) {
            pos = p[0].id;
        }
    }

    /// <summary>
    /// Same search limited to one suit; 0 means no row can be forged now.
    /// </summary>
    public uint GetDefaultCanForgeWithSuit(uint suit) {
        List<SysSuit> suitPosList = GetSuitList(suit);
        if (suitPosList != null) {
            foreach (var suitPos in suitPosList) {
                if (this.CanForgeWithMat(suitPos.id, false)) {
                    return suitPos.id;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Groups this suit's cached positions by level as key and count as val. Sorts by level, then
    /// turns counts into running totals from the top. Levels 3, 3 and 5 give [(3,2),(5,1)] and then
    /// [(3,3),(5,1)].
    /// </summary>
    public List<PKeyValue> GetSuitNum(uint id) {
        //过滤属于Id套装的装备
        List<PKeyValue> sNum = new List<PKeyValue>();
        //统计每个阶的个数
        List<PKeyValue> lvlNum = new List<PKeyValue>();
        for (int i = 0; i < cacheMsg.info.Count; i++) {
            PEquipPos pos = cacheMsg.info[i];
            for (int j = 0; j < pos.prefix.Count; j++) {
                if (id == pos.prefix[j].key) {
                    PKeyValue suit = lvlNum.Find(o => o.key == pos.prefix[j].val);
                    if (suit != null) {
                        suit.val += 1;
                    } else {
                        suit = new PKeyValue();
                        suit.key = pos.prefix[j].val;
                        suit.val = 1;
                        lvlNum.Add(suit);
                    }
                }
            }
        }
        lvlNum.Sort((a, b) => {
            return (int)(a.key - b.key);
        });
        // Each level adds the counts of every higher level after it, so val means pieces at this
        // level or above.
        for (int a = 0; a < lvlNum.Count; a++) {
            for (int b = a + 1; b < lvlNum.Count; b++) {
                lvlNum[a].val += lvlNum[b].val;
            }
        }
        return lvlNum;
    }

}
