/*
 * Shows a detail tip for one item: icon, name, unlock condition, owning ball name, fight value and
 * attribute rows. Callers pick a mode through one of the InitOpenView overloads, which store the
 * goods id plus either a bag id or an inlay position and then call OpenView. HandleAfterOpenView
 * later fills the view from those fields. Use/resolve mode shows the use and resolve buttons when
 * allowed, remove mode shows only remove, and each button forwards to YuLingControl and closes the
 * tip.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// 御灵背包tip
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class YuLingItemTip : BaseView<YuLingItemTip>
{
    private ItemContainer m_icon;
    private UILabel m_name;
    private UILabel m_zl;
    private UILabel m_hunlingName;
    private UILabel m_level;
    private UIGrid m_grid;
    private GameObject m_prefab;

    private Button m_resolveBtn;
    private Button m_removeBtn;
    private Button m_useBtn;

    private uint m_goodsId;

    private uint m_id;
    private uint m_pos;

    private bool m_canUse;

    /// <summary>
    /// Mode flag read by InitItemInfo; each InitOpenView overload overwrites it before opening.
    /// </summary>
    public int TIP_TYPE = TIP_TYPE_USE_RESOLVE;
    public const int TIP_TYPE_USE_RESOLVE = 1;
    public const int TIP_TYPE_REMOVE = 2;
    

    public override string url
    {
        get { return "UI/YuLingView/YuLingItemTip.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }
    public override bool isDestroy
    {
        get { return true; }
    }

    public override bool IsShowMoney
    {
        get { return false; }
    }
    protected override void Init()
    {
        base.Init();
        FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
        m_icon = FindChild("Sprite/icon").AddMissingComponent<ItemContainer>().initContainer();

        m_name = FindInChild<UILabel>("Sprite/name");
        m_zl = FindInChild<UILabel>("Sprite/zl");
        m_hunlingName = FindInChild<UILabel>("Sprite/hunling");
        m_grid = FindInChild<UIGrid>("attr/grid");
        // The grid's first child serves as the row template and stays hidden; InitItemInfo
        // produces the visible rows from it.
        m_prefab = m_grid.transform.GetChild(0).gameObject;
        m_prefab.SetActive(false);
        m_level = FindInChild<UILabel>("Sprite/level");
        m_useBtn = FindInChild<Button>("btn_use");
        m_useBtn.onClick = OnUseBtnClick;
        m_resolveBtn = FindInChild<Button>("btn_compose");
        m_resolveBtn.onClick = OnComposeBtnClick;
        m_removeBtn = FindInChild<Button>("btn_remove");
        m_removeBtn.onClick = OnRemoveClick;
    }

    /// <summary>
    /// 从模块中摘下御灵
    /// </summary>
    private void OnRemoveClick(GameObject go)
    {
        CloseView();
        // m_pos is the position given to the remove-mode overload, narrowed back to byte; the tab
        // comes from the model's current m_TogType.
        Singleton<YuLingControl>.Instance.PickUpInfo(Singleton<YuLingModel>.Instance.m_TogType, (byte)m_pos);
    }

    private void OnComposeBtnClick(GameObject go)
    {
        // Resolves exactly one unit: a single pair whose key is m_id, the id from the use/resolve
        // overload, and whose val is 1.
        List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
        PCustomDataType.PKeyValue pv = new PCustomDataType.PKeyValue();
        pv.key = m_id;
        pv.val = 1;
        list.Add(pv);
        Singleton<YuLingControl>.Instance.ResolveItem(list);
        CloseView();
    }

    private void OnUseBtnClick(GameObject go)
    {
        // The ball type comes from the item's SysEleSoul row, and the target position comes from
        // the model's GetUsePos for this goods id.
        Singleton<YuLingControl>.Instance.UseCard(BaseDataMgr.instance.GetDataById<SysEleSoul>(m_goodsId).type,m_id,Singleton<YuLingModel>.Instance.GetUsePos(m_goodsId), false);
        CloseView();
    }

    public void InitOpenView(uint goodsid, uint id, bool canUse = true)
    {
        m_canUse = canUse;
        m_goodsId = goodsid;
        m_id = id;
        TIP_TYPE = TIP_TYPE_USE_RESOLVE;
        OpenView();
    }

    /// <summary>
    /// Leaves m_canUse and m_id as they were; remove mode hides the buttons that depend on them.
    /// </summary>
    public void InitOpenView(uint goodsid, byte pos)
    {
        m_goodsId = goodsid;
        m_pos = pos;
        TIP_TYPE = TIP_TYPE_REMOVE;
        OpenView();
    }


    /// <summary>
    /// 初始化该道具信息
    /// </summary>
    void InitItemInfo()
    {
        m_removeBtn.SetActive(TIP_TYPE == TIP_TYPE_REMOVE);
        m_resolveBtn.SetActive(TIP_TYPE == TIP_TYPE_USE_RESOLVE && m_canUse);
        m_useBtn.SetActive(TIP_TYPE == TIP_TYPE_USE_RESOLVE && m_canUse);
        // Both overloads set m_goodsId, and the looked-up row is dereferenced directly below.
        SysEleSoul vo = BaseDataMgr.instance.GetDataById<SysEleSoul>(m_goodsId);
        m_icon.setGoods(vo.id, 0, true);
        m_icon.updateGoodsSprite();
        m_icon.SetTipsClose();
        m_name.text = vo.name;
        m_level.text = "通关混沌圣殿" + Singleton<YuLingModel>.Instance.GetMapNameByCondition(vo.level);
        // The condition text turns red when the model says the item cannot be equipped; otherwise
        // it takes the fixed light tone (225, 201, 176).
        if (!Singleton<YuLingModel>.Instance.CheckEquipCanEquip(vo))
        {
            m_level.color = com.game.consts.ColorConst.RED_COLOR;
        }
        else
        {
            m_level.color = new Color32(225, 201, 176, 255);
        }
        // vo.type doubles as the SysEleSoulBall id, the same value OnUseBtnClick passes as the
        // ball type.
        m_hunlingName.text = BaseDataMgr.instance.GetDataById<SysEleSoulBall>(vo.type).name;
        List<PCustomDataType.PKeyValue> pvs = Assets.Scripts.com.game.consts.PlayerConst.GetPKeyValueBySysVo(vo.attribute);
        uint fight = Assets.Scripts.com.game.consts.PlayerConst.GetFightPointByKeyValue(pvs);
        m_zl.text =fight.ToString();
        Dictionary<string, string> resultList = Assets.Scripts.com.game.consts.PlayerConst.GetAttrByPKeyValue(pvs, true);
        // Gets one row per attribute entry under the grid, then fills the key and value labels in
        // dictionary enumeration order.
        List<GameObject> gList = VoUtils.GetGameObjList(m_grid, m_prefab, resultList.Count, true);
        int i = 0;
        foreach (KeyValuePair<string,string> pair in resultList)
        {
            NGUITools.FindInChild<UILabel>(gList[i], "key").text = pair.Key;
            NGUITools.FindInChild<UILabel>(gList[i], "value").text = pair.Value;
            i++;
        }
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        InitItemInfo();
    }
}
