/*
 * Shows two resonance bonuses for a monster-book group: quality resonance and level resonance.
 * Each check needs every item in IllustratedBooksView.m_illustratedItems to be owned. It takes the
 * lowest quality or level among those items. It then finds the highest threshold in the group's
 * tier list (m_resQuan or m_resLevel, keyed by bookgrid / 100) that this lowest value reaches. The
 * matching config row supplies the current bonus text and an effect placed under the "model" node.
 * The next tier's row supplies the text for the next bonus. InitViewInfo opens the view and runs
 * the level check before the quality check.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class IllustratedResonanceView : BaseView<IllustratedResonanceView>
{
    public UILabel m_quanlityRes;
    public UILabel m_nextQualityRes;
    public UILabel m_lvlRes;
    public UILabel m_nextLvlRes;
    private UISprite m_sprite;
    private GameObject m_monsterParent;
    private UILabel m_curLvl;
    private UILabel m_curQua;
    private UILabel m_nexlvl;
    private UILabel m_nextQua;
    /// <summary>
    /// m_effect and m_lvlResObj hold the effect instances now shown, so the next Create call can
    /// destroy them before loading a replacement.
    /// </summary>
    private GameObject m_effect;
    private GameObject m_lvlResObj;
    protected override void Init()
    {
        base.Init();
        m_quanlityRes = this.FindInChild<UILabel>("quanlity_resonance/cur_bg/effect/Label");
        m_nextQualityRes = this.FindInChild<UILabel>("quanlity_resonance/next_bg/Label");
        m_lvlRes = this.FindInChild<UILabel>("lvl_resonance/cur_bg/effect/Label");
        m_nextLvlRes = this.FindInChild<UILabel>("lvl_resonance/next_bg/Label");
        m_sprite = this.FindInChild<UISprite>("Sprite");
        m_monsterParent = this.FindChild("model");
        m_curQua = this.FindInChild<UILabel>("quanlity_resonance/cur_bg/title/quanlity_lvl");
        m_curLvl = this.FindInChild<UILabel>("lvl_resonance/cur_bg/title/quanlity_lvl");
        m_nexlvl = this.FindInChild<UILabel>("lvl_resonance/next_bg/title/quanlity_lvl");
        m_nextQua = this.FindInChild<UILabel>("quanlity_resonance/next_bg/title/quanlity_lvl"); 
    }

    /// <summary>
    /// Returns true only when every item is owned. An empty list returns false, because state
    /// starts false and the loop never runs.
    /// </summary>
    private bool CheckIsOwnerAllBook()
    {
        bool state = false;
        for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_illustratedItems.Count; i++)
        {
            if (!Singleton<IllustratedBooksView>.Instance.m_illustratedItems[i].m_isOwner)
            {
                state = false;
                break;
            }
            else
            {
                state = true;
            }
        }
        return state;
    }
   
    /// <summary>
    /// Destroys the current quality effect first. An effectId of 0 therefore just clears the
    /// effect. The asset load is asynchronous, so m_effect is set only inside the callback.
    /// </summary>
    private void CreateEffect(ulong effectId)
    {
        if (m_effect != null)
        {
            UnityEngine.Object.Destroy(m_effect);
            m_effect = null;
        }
        if (effectId == 0)
        {
            return;
        }
        //加载自身图鉴特效
        string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
        AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
        {
            if (prefab != null)
            {
                GameObject effect = UnityEngine.Object.Instantiate(prefab);
                CommonEffectControler.DoGameObject(effect, url);
                // A view on the "NGUI" layer puts the effect on "Viewport"; any other layer puts
                // it on "TopUI".
                switch (LayerMask.LayerToName(base.gameObject.layer))
                {
                    case "NGUI":
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                        break;
                    default:
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                        break;
                }
                // The effect stays inactive while it is reparented, reset to the origin and scaled
                // to a fixed 250. It is then switched on.
                effect.SetActive(false);
                m_effect = effect;
                Vector3 localScale = effect.transform.localScale;
                effect.transform.parent = m_monsterParent.transform;

                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = new Vector3(250f, 250f, 250f);
                effect.transform.localEulerAngles = Vector3.zero;
                effect.SetActive(true);
            }
        }, null, true, true, Priority.defalt);
    }
    /// <summary>
    /// Works like CreateEffect for the level-resonance effect, except the new effect is switched on
    /// only after a 0.8 second timer.
    /// </summary>
    private void CreateLvlResEffect(ulong effectId)
    {
        if (m_lvlResObj != null)
        {
            UnityEngine.Object.Destroy(m_lvlResObj);
            m_lvlResObj = null;
        }
        if (effectId == 0)
        {
            return;
        }
        //加载自身图鉴特效
        string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
        AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
        {
            if (prefab != null)
            {
                GameObject effect = UnityEngine.Object.Instantiate(prefab);
                CommonEffectControler.DoGameObject(effect, url);
                switch (LayerMask.LayerToName(base.gameObject.layer))
                {
                    case "NGUI":
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                        break;
                    default:
                        NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                        break;
                }
                effect.SetActive(false);
                m_lvlResObj = effect;
                Vector3 localScale = effect.transform.localScale;
                effect.transform.parent = m_monsterParent.transform;

                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = new Vector3(250f, 250f, 250f);
                effect.transform.localEulerAngles = Vector3.zero;
                vp_Timer.In(0.8f, delegate()
                {
                    // The timer reads the field when it fires. Unity's null check skips the
                    // activation if the effect was destroyed in the meantime.
                    if (m_lvlResObj)
                    {
                        m_lvlResObj.SetActive(true);
                    }
                });

                
            }
        }, null, true, true, Priority.defalt);
    }
    /// <summary>
    /// 改变首个图标状态
    /// </summary>
    /// <param name="lvlbook1"></param>
    /// <param name="gray"></param>
    private void ChangeResIcon(SysMonsterBookQualityres lvlbook1 , bool gray = true)
    {
        string icon = string.Empty;
        // Shows the row's icon. gray defaults to true, so callers that want it lit pass false.
        m_sprite.spriteName = lvlbook1.icon;
        m_sprite.IsGray = gray;
    }
    /// <summary>
    /// 检测品质共鸣满足状态
    /// </summary>
    public void CheckQuanResState()
    {
        // When the group is not fully owned, the view shows no quality resonance, clears the
        // effect, and greys the icon. It previews the first tier instead: the row of this group's
        // type with quality_res 1. The labels show 0 now and 1 next.
        if (!CheckIsOwnerAllBook())
        {
            CreateEffect(0);
            m_quanlityRes.text = "当前无品质共鸣";
            m_sprite.IsGray = true;
            List<SysMonsterBookQualityres> resData = BaseDataMgr.instance.GetDataListByType<SysMonsterBookQualityres>();
            SysMonsterBookQualityres obj = new SysMonsterBookQualityres();
            for (int i = 0; i < resData.Count; i++)
            {
                // The row type is the book's bookgrid divided by 100 in integer division. For
                // example, bookgrid 305 matches type 3.
                if (resData[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100 && resData[i].quality_res == 1)
                {
                    obj = resData[i];
                    break;
                }
            }
            ChangeResIcon(obj);
            SetResTip(obj.attribute,m_nextQualityRes);
            m_nextQua.text = 1.ToString();
            m_curQua.text = 0.ToString();
            return;
        }
        // Gathers each item's base quality. SeachMinLevel reorders this array in place, but the
        // array is not used afterwards.
        uint[] qua = new uint[Singleton<IllustratedBooksView>.Instance.m_illustratedItems.Count];
        for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_illustratedItems.Count; i++)
        {
            qua[i] = Singleton<IllustratedBooksView>.Instance.m_illustratedItems[i].m_baseInfo.quality;
        }
        uint lvl = SeachMinLevel(qua);
        // A lowest quality of 0 gives the same no-resonance display as an incomplete group.
        if (lvl < 1)
        {
            CreateEffect(0);
            m_quanlityRes.text = "当前无品质共鸣";
            m_sprite.IsGray = true;
            List<SysMonsterBookQualityres> resData = BaseDataMgr.instance.GetDataListByType<SysMonsterBookQualityres>();
            SysMonsterBookQualityres obj = new SysMonsterBookQualityres();
            for (int i = 0; i < resData.Count; i++)
            {
                if (resData[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100 && resData[i].quality_res == 1)
                {
                    obj = resData[i];
                    break;
                }
            }
            ChangeResIcon(obj);
            SetResTip(obj.attribute,m_nextQualityRes);
            m_nextQua.text = 1.ToString();
            m_curQua.text = 0.ToString();
            return;
        }
        uint proLevel = 0;
        // proLevel becomes the highest tier in the group's list that the lowest quality reaches.
        // Example: with tiers {2, 4, 6} and a lowest quality of 3, proLevel is 2. If the
        // lowest quality is below every tier, proLevel stays 0.
        for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count; i++)
        {
            int index = i;
            // The tier list is walked in order and the loop stops at the first tier above lvl. It
            // therefore relies on the list being in ascending order.
            if (i > Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count)
            {
                index = i % Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count;
            }
            if (lvl >= Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][index])
            {
                proLevel = Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][index];
                continue;
            }
            else
            {
                break;
            }
        }
        // Finds the config row whose quality_res equals the tier just found. If no row matches,
        // curRes stays a freshly constructed default row.
        List<SysMonsterBookQualityres> resData1 = BaseDataMgr.instance.GetDataListByType<SysMonsterBookQualityres>();
        SysMonsterBookQualityres curRes = new SysMonsterBookQualityres();
        SysMonsterBookQualityres obj_next = null;
        for (int i = 0; i < resData1.Count; i++)
        {
            if (resData1[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid /100 && proLevel == resData1[i].quality_res)
            {
                curRes = resData1[i];
                break;
            }
        }
        // The effect and bonus text always follow curRes. The icon is set and lit only when a tier
        // was reached.
        CreateEffect(curRes.effect);
        SetResTip(curRes.attribute,m_quanlityRes);
        if (proLevel != 0)
        {
            ChangeResIcon(curRes,false);
        }
        m_curQua.text = proLevel.ToString();
        // When proLevel equals the last entry in the tier list, the top tier is reached. The next
        // label then shows fixed text and the number 6.
        if (proLevel == Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count-1])
        {
            m_nextQualityRes.text = "已达最高品质共鸣";
            m_nextQua.text = 6.ToString();
        }
        else
        {
            // The next-tier label shows proLevel + 1, while the row lookup below uses the list
            // entry after proLevel.
            m_nextQua.text = (proLevel + 1).ToString();
            for (int i = 0; i < resData1.Count; i++)
            {
                // The next row is found by the tier value after proLevel in the list.
                if (resData1[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid/100 && Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][Singleton<IllustratedBooksView>.Instance.m_resQuan[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].IndexOf(proLevel) + 1] == resData1[i].quality_res)
                {
                    // If proLevel is 0 and not in the list, IndexOf returns -1. The lookup then
                    // uses index 0, the first tier.
                    obj_next = resData1[i];
                    break;
                }
            }
            // If the next row has no attribute data, the method returns early and the next-bonus
            // label keeps its earlier text.
            if (obj_next.attribute == null)
            {
                return;
            }
            SetResTip(obj_next.attribute, m_nextQualityRes);
        }
    }
    /// <summary>
    /// 检测等级共鸣
    /// </summary>
    public void CheckResState()
    {
        // When the group is not fully owned, the view shows no level resonance and clears the
        // effect. It previews the row of this group's type with level_res 5. The labels show 0 now
        // and 5 next.
        if (!CheckIsOwnerAllBook())
        {
            m_lvlRes.text = "当前无等级共鸣";
            //下个图鉴共鸣 
            List<SysMonsterBookLevelres> resData = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelres>();
            SysMonsterBookLevelres obj = new SysMonsterBookLevelres();
            for (int i = 0; i < resData.Count; i++)
            {
                if (resData[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid/ 100 && resData[i].level_res == 5)
                {
                    obj = resData[i];
                    break;
                }
            }
            SetResTip(obj.attribute,m_nextLvlRes);
            CreateLvlResEffect(0);
            m_curLvl.text = 0.ToString();
            m_nexlvl.text = 5.ToString();
            return;
        }
        // Gathers each item's current level. As with quality, SeachMinLevel reorders this array in
        // place.
        uint[] lvl = new uint[Singleton<IllustratedBooksView>.Instance.m_illustratedItems.Count];
        for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_illustratedItems.Count; i++)
        {
            lvl[i] = Singleton<IllustratedBooksView>.Instance.m_illustratedItems[i].bookInfo.level;
        }
        // A lowest level of 0, or below the first tier, means there is no level resonance.
        uint minLevel = SeachMinLevel(lvl);
        // Comparing with element 0 of m_resLevel assumes the list is non-empty and ascending, so
        // its first entry is the lowest tier.
        if (minLevel == 0 || minLevel < Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][0])
        {
            m_lvlRes.text = "当前无等级共鸣";
            List<SysMonsterBookLevelres> resData = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelres>();
            SysMonsterBookLevelres firstTierRes = new SysMonsterBookLevelres();
            for (int i = 0; i < resData.Count; i++)
            {
                if (resData[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100 && resData[i].level_res == 5)
                {
                    firstTierRes = resData[i];
                    break;
                }
            }
            SetResTip(firstTierRes.attribute,m_nextLvlRes);
            CreateLvlResEffect(0);
            m_curLvl.text = 0.ToString();
            m_nexlvl.text = 5.ToString();
            return;
        }
        uint proLevel = 0;
        int count = 0;
        // Same search as the quality tiers, using m_resLevel. The highest tier the lowest level
        // reaches wins.
        for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count; i++)
        {
            int index = i;
            if (i > Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count)
            {
                index = i % Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count;
            }
            if (minLevel >= Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][index])
            {
                proLevel = Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][index];
                continue;
            }
            else
            {
                break;
            }

        }

        m_curLvl.text = proLevel.ToString();
        List<SysMonsterBookLevelres> resData1 = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelres>();
        SysMonsterBookLevelres curRes = new SysMonsterBookLevelres();
        SysMonsterBookLevelres nextRes = null;
        for (int i = 0; i < resData1.Count; i++)
        {
            // Finds the config row for the reached tier. This row drives both the current bonus
            // text and the level effect.
            if (resData1[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100 && proLevel == resData1[i].level_res)
            {
                curRes = resData1[i];
                break;
            }
        }
        SetResTip(curRes.attribute,m_lvlRes);
        CreateLvlResEffect(curRes.effect);
        //添加下级表
        if (proLevel == Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].Count-1])
        {
            m_nextLvlRes.text = "已达最高等级共鸣";
            m_nexlvl.text = 50.ToString();
        }
        else
        {
            // The next label shows proLevel + 5. The row lookup uses the list entry after
            // proLevel, found through IndexOf.
            m_nexlvl.text = (proLevel + 5).ToString();
            for (int i = 0; i < resData1.Count; i++)
            {
                if (resData1[i].type == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid/ 100 && Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100][Singleton<IllustratedBooksView>.Instance.m_resLevel[Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid / 100].IndexOf(proLevel) + 1] == resData1[i].level_res)
                {
                    nextRes = resData1[i];
                    break;
                }
            }
            // If the next row has no attribute data, the next-bonus label keeps its earlier text.
            if (nextRes.attribute == null)
            {
                return;
            }
            SetResTip(nextRes.attribute,m_nextLvlRes);
        }
    }
    /// <summary>
    /// 搜索圖鑑最小等級
    /// </summary>
    /// <param name="lvl"></param>
    /// <returns></returns>
    private uint SeachMinLevel(uint[] lvl)
    {
        uint min = 0;
        for (int i = 0; i < lvl.Length - 1; i++)
        {
            for (int j = 1; j < lvl.Length; j++)
            {
                uint index = 0;
                if (lvl[i] > lvl[j])
                {
                    index = lvl[i];
                    lvl[i] = lvl[j];
                    lvl[j] = index;
                }

            }
        }
        return  min = lvl[0];
    }
    /// <summary>
    /// 下一个等级共鸣属性提示
    /// </summary>
    private void SetResTip(uint[][] attribute, UILabel label)
    {
        // Turns the config attribute pairs into display text and writes it to the given label in
        // one step.
        List<PKeyValue> attr = GetPKeyValueBySysVo(attribute);
        string proValue = GetAttrByPKeyValue(attr);

        label.text = proValue;
    }
    /// <summary>
    /// Each inner array is read as [key, value]; any further elements are ignored. An empty outer
    /// array returns null, which GetAttrByPKeyValue turns into empty text.
    /// </summary>
    public List<PKeyValue> GetPKeyValueBySysVo(uint[][] attribute)
    {
        if (attribute.Length < 1)
        {
            return null;
        }
        List<PKeyValue> pKeyValueList = new List<PKeyValue>();
        for (int i = 0; i < attribute.Length; i++)
        {
            var pKey = new PKeyValue();
            pKey.key = attribute[i][0];
            pKey.val = attribute[i][1];
            pKeyValueList.Add(pKey);
        }
        return pKeyValueList;
    }
    private string GetAttrByPKeyValue(List<PKeyValue> attr)
    {
        // Builds one line per attribute and skips key 0. Special properties are formatted with the
        // whole list. Percentage properties go through VoUtils.GetAttr, and all others show the
        // raw value. Every line, including the last, ends with a newline.
        string pro = string.Empty;
        if (attr == null)
        {
            return pro;
        }
        for (int i = 0; i < attr.Count; i++)
        {
            if (attr[i].key == 0)
            {
                continue;
            }
            if (PlayerConst.IsSpecialPro(attr[i].key))
            {
                pro += PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, true) + "：";
                pro += PlayerConst.GetSpecialPropertyByList(attr[i], attr);
                pro += "\n";
            }
            else
            {
                pro += PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, false) + "：";
                if (VoUtils.IsPercent((PropertyConst)attr[i].key))
                {
                    pro += VoUtils.GetAttr(attr[i].val, 0);
                }
                else
                {
                    pro += attr[i].val.ToString();
                }
                pro += "\n";
            }
        }
        return pro;
    }
    /// <summary>
    /// 初始化信息
    /// </summary>
    public void InitViewInfo()
    {
        // The view is opened before the checks run, so the labels and effect parent found in Init
        // already exist when the checks write to them.
        OpenView();
        CheckResState();
        CheckQuanResState();
    }
}
