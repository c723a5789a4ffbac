/*
 * Shows the level panel for the book selected in IllustratedBooksView.Instance.m_curItem. The
 * player places goods into StarAddItem slots, and the panel previews the experience they add
 * against the next level. It also shows the current and next level attributes, the gold cost, and
 * effects when the slots are emptied. Level data comes from SysMonsterBookLevelUp rows matched by
 * bookgrid. level_exp is read as the cumulative experience for a level, so the need for one level
 * is the difference of two rows. Init must run before the other methods, and SetFrameIcon and
 * ClearAddItemIcon both end by recomputing the experience display through UpdateExpInfo.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Proto;
using Assets.Scripts.com.game.consts;
using static com.game.AppNet;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using com.game.module.effect;
using XLua;

/// <summary>
/// Holds one star-up row and one level-up row together; both start as empty instances rather than
/// null.
/// </summary>
[Hotfix]
public class MonsterBookInfo
{
    public SysMonsterBookStarUp m_starUp = new SysMonsterBookStarUp();
    public SysMonsterBookLevelUp m_levelUp = new SysMonsterBookLevelUp();
}


[Hotfix]
public class IllustratedPromoteStarView : BaseView<IllustratedPromoteStarView>
{
    #region Private function
    /// <summary>
    /// 用于显示经验进度的滑动条
    /// </summary>
    private UISlider m_expSlider;
    /// <summary>
    /// 经验数值显示Label
    /// </summary>
    private UILabel m_exp;
	/// <summary>
	/// Found at the same path as m_canPromoteLevel, so both refer to one label.
	/// </summary>
	private UILabel m_nextLevel;
    /// <summary>
    /// 当前属性Label
    /// </summary>
    private UILabel m_curAttr;
    /// <summary>
    /// 下一阶属性Label
    /// </summary>
    private UILabel m_nextAttr;

	/// <summary>
	/// 当前Button显示文本域
	/// </summary>
	private UILabel m_canPromoteLevel;

	/// <summary>
	/// 界面左下角
	/// </summary>
	/// //搓低经验显示文本域
    UILabel m_getExpLabel;

    /// <summary>
    /// Slot index used by SetFrameIcon for the first goods when the slots are not filled
    /// automatically.
    /// </summary>
    public uint m_curButtonID;
    /// <summary>
    /// Stored values shown by SetGetExpInfo; a zero argument leaves the stored value unchanged.
    /// </summary>
    public ulong m_curExp;
    public ulong m_maxExp;
    UILabel[] m_attr = new UILabel[2];

    /// <summary>
    /// 等级是否满级提示
    /// </summary>
    public GameObject m_LvlMaxTip;
    /// <summary>
    /// 还没有获得此书
    /// </summary>
    public GameObject m_bookHaveNoTip;
    /// <summary>
    /// 升阶界面的父物体
    /// </summary>
    GameObject frameParent;
    /// <summary>
    /// Effect object created in Init; ClearAddItemIcon passes it to each cleared slot's SetEffect.
    /// It stays null until the effect callback runs.
    /// </summary>
    GameObject effectBall;

    public GameObject m_btns;
    UILabel m_costGold;
    /// <summary>
    /// Set by UpdateExpInfo to the full experience of the placed goods, including subtype-2 goods.
    /// PreviewExp instead recomputes through GetPreviewExp, which skips subtype-2 goods.
    /// </summary>
    public uint m_previewExp ;
    public ulong PreviewExp
    {
        get
        {
            return GetPreviewExp();
        }
    }
    #endregion

    #region Public function
    public List<StarAddItem> m_addItems = new List<StarAddItem>();
    #endregion

    protected override void Init()
    {
        base.Init();
        m_expSlider = FindInChild<UISlider>("exp_slider/hp_bg");
        m_exp = FindInChild<UILabel>("exp_slider/cur_exp");
		m_nextLevel = FindInChild<UILabel>("exp_slider/next_lvl");
        m_curAttr = FindInChild<UILabel>("Attr/cur_attr/1");
        m_attr[0] = m_curAttr;
        m_nextAttr = FindInChild<UILabel>("Attr/next_attr/1");
        m_attr[1] = m_nextAttr;
        frameParent = FindChild("star_up/items");

      
        Button m_btn = FindInChild<Button>("star_up/btns/star_up_btn");
		m_btn.onClick = this.OnUpgredeBtnClick;

        Button m_btn1 = FindInChild<Button>("star_up/btns/select_btn");
        m_btn1.onClick = this.OnAutoSelectBtnClick;

        m_LvlMaxTip = FindChild("star_up/Sprite");
        m_bookHaveNoTip = FindChild("star_up/Sprite1");
        m_canPromoteLevel = FindInChild<UILabel>("exp_slider/next_lvl");
        m_getExpLabel = FindInChild<UILabel>("star_up/exp");
        m_btns = FindChild("star_up/btns");
        m_costGold = FindInChild<UILabel>("star_up/btns/needGoldNum");
        m_addItems.Clear();
        // One StarAddItem per child of star_up/items, created with its child index so slot i wraps
        // child i.
        for (uint i = 0; i < frameParent.transform.childCount; i++)
        {
            uint index = i;
            StarAddItem ite = new StarAddItem(frameParent.transform.GetChild((int)i).gameObject, index);
            m_addItems.Add(ite);

        }
      
        // The effect is created by callback; only when it arrives does effectBall get set.
        EffectMgr.Instance.CreateUIEffect("70043", Vector3.zero, null, true, (GameObject obj) =>
        {
            effectBall = obj;
            var arr = obj.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < arr.Length; ++i)
            {
                for(int j=0; j< arr[i].materials.Length; ++j)
                {
                    // Raises every material's render queue to 5000, above Unity's built-in queues,
                    // so the effect draws after the rest of the UI geometry.
                    arr[i].materials[j].renderQueue = 5000;
                }
            }

        });
    }

    /// <summary>
    /// Passing 0 keeps the stored value, so SetGetExpInfo(0, 0) only redraws the label as
    /// "cur/max".
    /// </summary>
    public void SetGetExpInfo(ulong curExp = 0, ulong maxExp = 0)
    {
        if(curExp != 0)
        {
            m_curExp = curExp;
        }
        if (maxExp != 0)
        {
            m_maxExp = maxExp;
        }
        m_getExpLabel.text = m_curExp + "/" + m_maxExp;
    }
    private void OnAutoSelectBtnClick(GameObject go)
    {
        MonsterBookBagView.Instance.AutoSelectItem();
    }
    public void ClearAddItemIcon()
    {
       

        // Only occupied slots are cleared, and each one plays its effect from the slot toward
        // effectBall under frameParent.
        for(int i = 0; i < m_addItems.Count;i ++)
        {
            if(m_addItems[i].m_isUse)
            {
                m_addItems[i].ClearIconData(null,false);
               
                GameObject newobj = m_addItems[i].go;
                m_addItems[i].SetEffect(frameParent,newobj, effectBall);
                
            }   
        }

        // Redraws the bar from the book's stored exp; with the slots now empty this is the plain
        // experience.
        UpdateBookExp(IllustratedBooksView.Instance.m_curItem.bookInfo.exp);
        
        // Timed sequence: after 1.3 s an effect appears at (120, -100) under frameParent. It
        // starts sliding 0.4 s later for 0.5 s to x = 280 × slider value, so a value of 0.5 ends
        // at x 140. The effect is destroyed 2 s after it appears.
        vp_Timer.In(1.3f, () => {
            EffectMgr.Instance.CreateUIEffect("70042", Vector3.zero, null, true, (GameObject endObj) =>
            {
                EffectMgr.Instance.SetEffect(endObj, "TopUI", new Vector3(120, -100), frameParent);
                vp_Timer.In(0.4f, () =>
                {
                    TweenPosition.Begin(endObj, 0.5f, new Vector3(280*m_expSlider.value, -7));
                
                });
                vp_Timer.In(2f, () =>
                {
                    UnityEngine.Object.Destroy(endObj);
                    
                });

                
            });
        });

    }

    /// <summary>
    /// 得到预览经验
    /// </summary>
    public ulong GetPreviewExp()
    {
        // Sums the SysMonsterBookBase exp of every occupied slot whose item subtype is not 2;
        // subtype-2 goods add nothing here.
        ulong exp = 0;
        List<StarAddItem> addItems = m_addItems.FindAll(delegate (StarAddItem g)
        {
            return g.m_isUse && BaseDataMgr.instance.GetDataById<SysItemVo>(g.m_goods.goodsId).subtype != 2;
        });
        for(int i = 0; i < addItems.Count; i++)
        {
           
                //经验书
                exp += BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(addItems[i].m_goods.goodsId).exp;
           
        }
        return exp;
    }

    private void OnUpgredeBtnClick(GameObject obj)
    {
        List<uint> goods = new List<uint>();
        for(int i =0 ;i < m_addItems.Count; i++)
        {
            if(m_addItems[i].m_isUse)
            {
                // Sends m_goods.id, the id of the placed goods entry, not its goodsId.
                goods.Add(m_addItems[i].m_goods.id);
            }
        }
        // With no slot in use, a quick message is shown and no request is sent.
        if (goods.Count <= 0)
        {
            MessageManager.Show("请放置用于升级的道具", MessageManager.ShowType.FAST);
            return;
        }
        // Request 129_2 carries the placed goods ids and the current book grid narrowed to ushort.
        var write = Proto.Module_129.write_129_2(goods, (ushort)IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid);
        gameNet.send(write);
    }

    public void SetFrameIcon(List<PGoods> goods,bool isAuto)
    {
        if(!isAuto)
        {
            // Manual filling: the first goods goes to the slot that was clicked (m_curButtonID),
            // if that index is in range. Each later goods takes the first free slot whose goods is
            // not the same one.
            for (int i = 0; i < goods.Count; i++)
            {
                if (i == 0)
                {
                    if(m_addItems.Count > m_curButtonID && m_addItems[(int)m_curButtonID] != null)
                    {
                        m_addItems[(int)m_curButtonID].SetIconData(goods[i]);
                    }                   
                }
                else
                {
                    for (int j = 0; j < m_addItems.Count; j++)
                    {
                        if (!m_addItems[j].m_isUse && m_addItems[j].m_goods != goods[i])
                        {
                            m_addItems[j].SetIconData(goods[i]);
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Automatic filling puts every goods in the first free slot. Goods left over once all
            // slots are used are dropped without notice.
            for (int i = 0; i < goods.Count; i++)
            {
                for (int j = 0; j < m_addItems.Count; j++)
                {
                    if (!m_addItems[j].m_isUse && m_addItems[j].m_goods != goods[i])
                    {
                        m_addItems[j].SetIconData(goods[i]);
                        break;
                    }
                }
            }
        }

        // Recomputes preview experience, gold and the bar for the new slot contents.
        UpdateExpInfo(); 
    }

    private SysMonsterBookLevelUp GetBookInfoByLevel(ulong level)
    {
        // Falls back to a new empty row when no row matches, so callers never get null and read
        // default field values instead.
        SysMonsterBookLevelUp mb = new SysMonsterBookLevelUp();
        List<SysMonsterBookLevelUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
        for (int i = 0; i < list.Count; i++)
        {

            if (list[i].level == level && list[i].bookgrid == IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid)
            {
                mb = list[i];
                break;
            }
        }
        return mb;
    }



    public void UpdateExpInfo()
    {
        // Next level is capped at 50; at level 50 the next and current rows are the same and need
        // is 0, but the display below is skipped.
        uint nextLevel = IllustratedBooksView.Instance.m_curItem.bookInfo.level + 1 > 50 ? 50 : IllustratedBooksView.Instance.m_curItem.bookInfo.level + 1;
        uint curLevel = IllustratedBooksView.Instance.m_curItem.bookInfo.level;


        uint needExp = 0;
        // At level 0 there is no current row, so the need is level 1's level_exp and the current
        // experience is the book's raw exp.
        if(curLevel == 0)
        {
            SysMonsterBookLevelUp nextData = GetBookInfoByLevel(1);
            needExp = nextData.level_exp;
        }
        else
        {
            // Example: level 3 at level_exp 300, level 4 at 500 and book exp 350 give a need of
            // 200 and a current experience of 50.
            needExp = GetBookInfoByLevel(nextLevel).level_exp - GetBookInfoByLevel(curLevel).level_exp;

        }
       
        uint curExp = 0;
        if (curLevel == 0)
        {
            curExp = IllustratedBooksView.Instance.m_curItem.bookInfo.exp;
                
        }
        else
        {
            curExp = IllustratedBooksView.Instance.m_curItem.bookInfo.exp - GetBookInfoByLevel(curLevel).level_exp;
        }
        
        uint itemExp = 0;

        for (int i = 0; i < m_addItems.Count; i++)
        {
            if (m_addItems[i].m_isUse)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(m_addItems[i].m_goods.goodsId);
                // Goods that are not subtype 2 give the exp of their SysMonsterBookBase row.
                // Subtype-2 goods give their item value, which must parse as a uint.
                if (itemVo.subtype != 2)
                {
                    SysMonsterBookBase vo = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(m_addItems[i].m_goods.goodsId);
                    itemExp += vo.exp;
                }
                else
                {
                    itemExp += uint.Parse(itemVo.value);
                }

            }
        }

        // Gold cost is 10 per experience point: 160 experience from goods costs 1600.
        m_costGold.text = (itemExp * 10).ToString();
        m_previewExp = itemExp;
        uint m_allCurExp = 0;
        m_allCurExp = itemExp + curExp;

        // Continuing the example, 50 + 160 = 210 over 200 shows "210/200" and a bar value of 1.05,
        // and the label offers the step to level 4. Only one level is ever offered, even if the
        // experience would cover more.
        if (curLevel < 50)
        {
            m_exp.text = m_allCurExp + "/" + needExp;
            m_expSlider.value = (float)m_allCurExp / needExp;
            if(m_allCurExp >= needExp)
            {
                m_canPromoteLevel.gameObject.SetActive(true);
                m_canPromoteLevel.text = "可升到" + (curLevel + 1) + "级";
            }
            else
            {
                m_canPromoteLevel.gameObject.SetActive(false);
            }
        }      
    }


    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Refreshes the bar, the attribute texts and the exp label each time the view has opened.
        UpdateBookExp(IllustratedBooksView.Instance.m_curItem.bookInfo.exp);
        SetAttrInfo();
        SetGetExpInfo(0, 0);
   
    }

    #region 外部调用 ****************************
    /// <summary>
    /// 外部强制调用
    /// </summary>
    public void InitViewInfo()
    {
        
        OpenView();
        // The refresh runs only when OpenView left the view opened.
        if (IsOpened)
        {
            UpdateBookExp(IllustratedBooksView.Instance.m_curItem.bookInfo.exp);
            SetAttrInfo();
            SetGetExpInfo(0, 0);
        }
        
    }
    #endregion

    private void SetAttrInfo()
    {
        // Resets both tips and the buttons first, so only the branch below decides which one
        // shows.
        ResetState();
        // A book that is not owned, or that is at level 0, has no current bonus, so the next label
        // shows the level 1 row's attributes.
        if(!IllustratedBooksView.Instance.m_curItem.m_isOwner || IllustratedBooksView.Instance.m_curItem.bookInfo.level == 0)
        {
            m_curAttr.text = "当前无等级加成";
            SysMonsterBookLevelUp data = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>().Find(delegate (SysMonsterBookLevelUp g)
            {
                return g.bookgrid == IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid && g.level == 1;
            });
            SetAttrTip(data.attribute,m_nextAttr);

            if (!IllustratedBooksView.Instance.m_curItem.m_isOwner)
            {
                // Only an unowned book hides the buttons and shows the not-owned tip; an owned
                // book at level 0 keeps its buttons.
                IsBookActive(true);
            }
            return;
        }

        // Scans every row of this grid: the row at the current level fills the current label and
        // the row one above fills the next label.
        List<SysMonsterBookLevelUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].bookgrid == IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid)
            {
                if (list[i].level == IllustratedBooksView.Instance.m_curItem.bookInfo.level)
                {
                    SetAttrTip(list[i].attribute,m_curAttr);
                }
                else if (IllustratedBooksView.Instance.m_curItem.bookInfo.level == IllustratedBooksView.Instance.m_maxlevel[IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid])
                {
                    m_nextAttr.text = "已达最高等级";
                    IsMaxLevel(true);
                }
                else if (list[i].level == IllustratedBooksView.Instance.m_curItem.bookInfo.level + 1)
                {
                    SetAttrTip(list[i].attribute,m_nextAttr);
                }       
            }
        }
        
    }
    /// <summary>
    /// 判断书是否满级，满级状态下的的显示
    /// </summary>
    private void IsMaxLevel(bool isMaxLevel)
    {
        // Max state hides the buttons, shows the max tip and hides the not-owned tip.
        m_btns.SetActive(!isMaxLevel);
        m_LvlMaxTip.SetActive(isMaxLevel);
        m_bookHaveNoTip.SetActive(false);

    }

    /// <summary>
    /// 当前未获得该书状态下的显示
    /// </summary>
    private void IsBookActive(bool isMaxLevel)
    {
        // The parameter only decides whether the not-owned tip shows; the max tip is always hidden
        // here.
        m_btns.SetActive(!isMaxLevel);
        m_bookHaveNoTip.SetActive(isMaxLevel);
        m_LvlMaxTip.SetActive(false);
    }
    /// <summary>
    /// UI复原
    /// </summary>
    public void ResetState()
    {
        // Each check uses Unity's object truth test, so missing or destroyed objects are skipped.
        if(m_LvlMaxTip)
            m_LvlMaxTip.SetActive(false);
        if(m_bookHaveNoTip)
            m_bookHaveNoTip.SetActive(false);
        if(m_btns)
            m_btns.SetActive(true);
    }

    /// <summary>
    /// 更新SILDER 的经验数值显示
    /// </summary>
    internal void UpdateBookExp(uint exp)
    {
        // An owned book at level 50 gets a full bar, MAX text and the max state, and UpdateExpInfo
        // is not called. Every other case recomputes from bookInfo through UpdateExpInfo.
        if (IllustratedBooksView.Instance.m_curItem.m_isOwner)
        {
            if (IllustratedBooksView.Instance.m_curItem.bookInfo.level == 50)
            {
                m_expSlider.value = 1;
                m_canPromoteLevel.text = "已达最高等级";
                m_exp.text = "MAX";
                IsMaxLevel(true);
                return;
            }
        }

       
        UpdateExpInfo();
    }




    /// <summary>
    /// Turns config pairs into key/value objects, then into one line of text per property.
    /// </summary>
    private void SetAttrTip(uint[][] attribute, UILabel label)
    {
        List<PCustomDataType.PKeyValue> m_PKList = GetPKeyValueBySysVo(attribute);

        string attr = GetAttrByPKeyValue(m_PKList);

        label.text = attr;
    }

    /// <summary>
    /// 将数组值装成PKeyValue对象列表
    /// </summary>
    public List<PCustomDataType.PKeyValue> GetPKeyValueBySysVo(uint[][] attribute)
    {

        // An empty attribute array gives null instead of an empty list.
        if (attribute.Length < 1)
        {
            return null;
        }
        List<PCustomDataType.PKeyValue> ret = new List<PKeyValue>();
        for (int i = 0; i < attribute.Length; i++)
        {
            PCustomDataType.PKeyValue pv = new PKeyValue();
            // Element 0 of each inner array is the property id and element 1 is its value.
            pv.key = attribute[i][0];
            pv.val = attribute[i][1];
            ret.Add(pv);
        }
        return ret;
    }


    string GetAttrByPKeyValue(List<PCustomDataType.PKeyValue> attr)
    {
        string str = string.Empty;
        for (int i = 0; i < attr.Count; i++)
        {
            // Special properties are named with the true form, and their value text is built from
            // the whole list, not only the pair itself.
            if (PlayerConst.IsSpecialPro(attr[i].key))
            {
                str += PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, true) + "：";
                str += PlayerConst.GetSpecialPropertyByList(attr[i], attr);
                str += "\n";
                continue;
            }

            str += PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, false) + "：";

            // Percent properties are formatted through VoUtils.GetAttr; other values are written
            // as plain numbers.
            if (VoUtils.IsPercent((PropertyConst)attr[i].key))
            {
                str += VoUtils.GetAttr(attr[i].val, 0);
            }

            else
            {
                str += attr[i].val;
            }
            str += "\n";
        }
        return str;
    }

    
}
