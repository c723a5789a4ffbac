/*
 * Drives the YuLing panel: a left list of type toggles backed by LingZhuItem objects, a center
 * area and a right bag grid of LZBagItem slots. Show builds the toggles from SysEleSoulBall data,
 * asks YuLingControl for group info and creates the bag slots once; other code then calls public
 * methods such as SetTogInfo, UpdateBagInfo and UpdateLeftBalls. Choosing a toggle stores its type
 * in YuLingModel.Instance.m_TogType and m_curType: type 0 shows summed attributes and fight point,
 * other types show four inlay slots plus that ball's icon and effect. Decompose mode swaps bag
 * clicks to marking slots and hands marked goods to YuLingComposeView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Proto;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using com.game.module.effect;
using PCustomDataType;
using XLua;

/// <summary>
/// 灵玉界面
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class YuLingDZView : SimpleView
{
    #region UI属性
    /// <summary>
    /// 灵玉类型模板
    /// </summary>
    private GameObject m_togPrefab;
    /// <summary>
    /// 灵玉格子模板
    /// </summary>
    private GameObject m_bagPrefab;
    /// <summary>
    /// 类型格子
    /// </summary>
    private UIGrid m_togGrid;
    /// <summary>
    /// 格子
    /// </summary>
    private UIGrid m_bagGrid;
    /// <summary>
    /// 属性面板
    /// </summary>
    private GameObject m_fourBalls;
    /// <summary>
    /// 4中心灵玉
    /// </summary>
    private GameObject m_equipBalls;
    /// <summary>
    /// 解锁提示
    /// </summary>
    private GameObject m_nextLevelObj;
    /// <summary>
    /// 解锁提示文本
    /// </summary>
    private UILabel m_nextLevelTxt;
    /// <summary>
    /// 战斗力
    /// </summary>
    private UILabel m_fightPoint;

    private UIScrollView m_bagScrollview;
    /// <summary>
    /// 合成父节点
    /// </summary>
    private GameObject m_compose2;
    /// <summary>
    /// 中间的sprite
    /// </summary>
    private UISprite m_curItem;
    /// <summary>
    /// 合成按键
    /// </summary>
    private Button m_composeBtn;
    /// <summary>
    /// 返回按键
    /// </summary>
    private Button m_backBtn;

    private Button btn_autoSelect;
    private Button btn_autoEquip;

    /// <summary>
    /// 等级
    /// </summary>
    private UILabel m_lvlLabel;
    /// <summary>
    /// 属性grid
    /// </summary>
    private UIGrid m_attrGrid;
    /// <summary>
    /// 属性prefab
    /// </summary>
    private GameObject m_attrPrefab;
    /// <summary>
    /// 战斗力节点
    /// </summary>
    private GameObject m_fightPointParent;
    #endregion

    /// <summary>
    /// Index i holds the toggle item for type i + 1; several methods index it with type - 1.
    /// </summary>
    public List<LingZhuItem> m_lingZhuItems = new List<LingZhuItem>();

    public List<LZBagItem> m_ylBagItems = new List<LZBagItem>();

    /// <summary>
    /// Up to four containers for inlay positions 1 to 4, filled in Init from the children of
    /// center/balls1 after the first.
    /// </summary>
    private List<ItemContainer> m_curMaterials = new List<ItemContainer>();

    /// <summary>
    /// Last selected toggle type; 0 is the summary view, the only one in which attributes and fight
    /// point are refreshed.
    /// </summary>
    private uint m_curType = 0;

    /// <summary>
    /// 特效列表
    /// </summary>
    private List<GameObject> m_effects = new List<GameObject>();

    private Dictionary<uint, GameObject> m_ballsEffect = new Dictionary<uint, GameObject>();

    private GameObject m_effect;

    public YuLingDZView()
    {
    }

    protected override void Init()
    {
        base.Init();
        // 左边
        m_togGrid = FindInChild<UIGrid>("left/scrollview/grid");
        // Child 0 is a toggle kept apart from the cloned items; child 1 is the template for one
        // item per ball type.
        m_togPrefab = m_togGrid.transform.GetChild(1).gameObject;

        m_fourBalls = FindChild("center/attribute");
        m_equipBalls = FindChild("center/balls1");

        //解锁提示
        m_nextLevelObj = FindChild("center/levelTip");
        m_nextLevelTxt = FindInChild<UILabel>("center/levelTip/Label");
        m_fightPoint = FindInChild<UILabel>("center/levelTip/Sprite/fightpoint");
        m_fightPointParent = FindChild("center/levelTip/Sprite");

        m_togGrid.transform.GetChild(0).gameObject.GetComponent<UIToggle>().onStateChange = OnToggleStateChange;

        //右边
        m_bagScrollview = FindInChild<UIScrollView>("right/scrollview");
        m_bagGrid = FindInChild<UIGrid>("right/scrollview/grid");
        m_bagPrefab = m_bagGrid.transform.GetChild(0).gameObject;

        m_curItem = FindInChild<UISprite>("center/balls1/Sprite");

        GameObject se = FindChild("center/balls1");
        m_lvlLabel = FindInChild<UILabel>("center/title/level");
        m_attrGrid = FindInChild<UIGrid>("center/attribute/grid");
        m_attrPrefab = m_attrGrid.transform.GetChild(0).gameObject;
        m_attrPrefab.SetActive(false);
        // Starts at child 1 and stops before child 5, so at most four containers are added even if
        // balls1 has more children.
        for(int i = 1; i <se.transform.childCount &&i < 5; i++)
        {
            m_curMaterials.Add(se.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer());
        }

        btn_autoSelect = FindInChild<Button>("right/btn_autoSelect");
        btn_autoSelect.onClick = OnAutoSelectClick;

        btn_autoEquip = FindInChild<Button>("right/btn_autoEquip");
        btn_autoEquip.onClick = OnAutoEquipClick;

        m_compose2 = FindChild("right/compose_2");
        m_compose2.SetActive(false);
        m_composeBtn = NGUITools.FindInChild<Button>(m_compose2, "btn_compose");
        m_composeBtn.onClick = OnComposeClick;
        m_backBtn = NGUITools.FindInChild<Button>(m_compose2, "btn_back");
        m_backBtn.onClick = OnBackClick;
    }

    private void OnAutoEquipClick(GameObject go)
    {
        YuLingControl.Instance.AutoEquip();
    }

    public override void Show()
    {
        base.Show();
        InitTog();
        // Only sends the request; group data reaches the model through YuLingControl's reply
        // handler, not through this call.
        YuLingControl.Instance.GetGroupInfo();
        InitBagItem();
        m_lvlLabel.text = YuLingModel.Instance.YuLingLevel.ToString();
    }

    private void OnBackClick(GameObject go)
    {
        SetComposeBtnState(false);
        ChangeClickType(true);
        CancelComposeState();
    }

    //一键选中
    private void OnAutoSelectClick(GameObject go)
    {
        // Enters decompose mode, then marks every bag slot that GetRubbishCard picks for the
        // current toggle type.
        SetComposeBtnState(true);
        ChangeClickType(false);
        List<LZBagItem> goodsList = YuLingModel.Instance.GetRubbishCard(m_ylBagItems, m_lingZhuItems, YuLingModel.Instance.m_TogType);
        for (int i = 0; i < goodsList.Count; i++)
        {
            goodsList[i].IsCompose = true;
        }
    }

    private void OnComposeClick(GameObject go)
    {
        List<uint> goodList = YuLingModel.Instance.GetSelComposeGoods(m_ylBagItems);
        // With nothing marked, the view stays in decompose mode and only shows a message.
        if (goodList.Count == 0)
        {
            ErrorCodeManager.ShowError("请选择需要分解的装备");
            return;
        }
        // Leaves decompose mode before opening the compose view with the chosen goods ids.
        SetComposeBtnState(false);
        ChangeClickType(true);
        YuLingComposeView.Instance.InitOpenView(goodList);
    }

    public void CancelComposeState()
    {
        for (int i = 0; i < m_ylBagItems.Count; i++)
        {
            // Placeholder slots with goodsId 1 are skipped; these loops read m_goodsid without a
            // null check, so every slot must have been through SetData.
            if(m_ylBagItems[i].m_goodsid.goodsId != 1)
                m_ylBagItems[i].IsCompose = false;
        }
    }

    public void ChangeClickType(bool state)
    {
        for (int i = 0; i < m_ylBagItems.Count; i++)
        {
            if (m_ylBagItems[i].m_goodsid.goodsId != 1)
                m_ylBagItems[i].ChangeClickType(state);
        }
    }

    /// <summary>
    /// 切换分解按键状态
    /// </summary>
    /// <param name="state"></param>
    public void SetComposeBtnState(bool state)
    {
        // The decompose buttons and the auto buttons are never shown together: one group is active
        // exactly when the other is hidden.
        m_compose2.SetActive(state);
        btn_autoSelect.SetActive(!state);
        btn_autoEquip.SetActive(!state);
    }

    private void InitTog()
    {
        m_lingZhuItems.Clear();        
        var list = BaseDataMgr.instance.GetDataListByType <SysEleSoulBall>();
        // One object more than the table rows is requested; index 0 is skipped, so row i - 1 goes
        // to object i.
        List<GameObject> toglist = VoUtils.GetGameObjList(m_togGrid, m_togPrefab, list.Count + 1, true);
        for (int i = 1; i < toglist.Count; i++)
        {
            LingZhuItem tip = new LingZhuItem(toglist[i]);
            m_lingZhuItems.Add(tip);
            tip.InitData(list[i - 1]);
        }
    }

    public void SetTogInfo()
    {
        if (!IsVisible)
            return;
        for (int i = 0; i < m_lingZhuItems.Count; i++)
        {
            // Looks up the inlay entry whose type equals i + 1; a missing entry passes null to
            // SetData.
            PPearlInlay data = YuLingModel.Instance.PearList.Find(g => g.type - 1 == i);
            m_lingZhuItems[i].SetData(data);
        }

        UpdateCenterInfo();
        UpdatePromoteState();
    }

    /// <summary>
    /// 更新左边的灵玉信息
    /// </summary>
    public void UpdateLeftBalls(ElemSoulInlayMsg_148_5 msg, bool state = true)
    {
        // groupId is 1-based: group 1 maps to m_lingZhuItems[0].
        LingZhuItem item = m_lingZhuItems[(int)msg.groupId - 1];
        item.UpdateCards(state, msg.pos, msg.goodsId);
    }

    public void UpdateLZInlay(uint group)
    {
        // Refreshes only the stored inlay data of that item, without calling SetData to redraw it.
        m_lingZhuItems[(int)group - 1].m_dataInfo = YuLingModel.Instance.m_pearList.Find(g => g.type == group);
    }

    public void UpdateCenterInfo()
    {
        // Type 0 has no inlay slots, so the center icons are left as they are.
        if (YuLingModel.Instance.m_TogType != 0)
        {
            if (GetPearByType(YuLingModel.Instance.m_TogType) != null)
            {
                UpdateCenterIcon(GetPearByType(YuLingModel.Instance.m_TogType).inlayList);
            }
            else
            {
                UpdateCenterIcon(null);
            }
        }
    }

    /// <summary>
    /// toggle type
    /// </summary>
    /// <param name="type"></param>
    public void SetTogInfo(uint type)
    {
        PPearlInlay pear = YuLingModel.Instance.PearList.Find(g => g.type == type);
        m_lingZhuItems[(int)type - 1].SetData(pear);
    }

    /// <summary>
    /// 提升状态检测
    /// </summary>
    public  void UpdatePromoteState()
    {
        for (int i = 0; i < m_ylBagItems.Count; i++)
        {
            // Skips null, placeholder (1) and zero goods ids, so only real cards query the model.
            if (m_ylBagItems[i].m_goodsid != null &&m_ylBagItems[i].m_goodsid.goodsId !=1 && m_ylBagItems[i].m_goodsid.goodsId != 0)
                m_ylBagItems[i].CheckPromoteState();
        }
    }

    /// <summary>
    /// 关闭提升状态
    /// </summary>
    public void ClosePromoteState()
    {
        for (int i = 0; i < m_ylBagItems.Count; i++)
        {
            if (m_ylBagItems[i].m_goodsid != null && m_ylBagItems[i].m_goodsid.goodsId != 1 && m_ylBagItems[i].m_goodsid.goodsId != 0)
                m_ylBagItems[i].ClosePromoteState();
        }
    }

    private PPearlInlay GetPearByType(uint type)
    {
        // Returns null both for an empty list and for a type with no entry.
        if (YuLingModel.Instance.PearList.Count == 0)
            return null;
        PPearlInlay pear = YuLingModel.Instance.PearList.Find(g => g.type == type);
        return pear; 
    }

    private void UpdateCenterIcon(List<PKeyValue> inlayList)
    {
        if(inlayList == null)
        {
            for (int i = 0; i < m_curMaterials.Count; i++)
            {
                // Empty positions show goods 1 or 3 depending on GetYuLingOpenState, with tips
                // hidden and no click.
                uint id = YuLingModel.Instance.GetYuLingOpenState() ? 1u : 3u;
                m_curMaterials[i].setTipsActive(false);
                m_curMaterials[i].SetItem(id, 1, true);
                m_curMaterials[i].onClick = null;
            }
            return;
        }
        for (int i=0;i< m_curMaterials.Count;i++)
        {
            // Inlay keys are 1-based positions: key 3 fills container index 2.
            var data = inlayList.Find(g => g.key - 1 == i);
            if (data == null)
            {
                uint id = YuLingModel.Instance.GetYuLingOpenState() ? 1u : 3u;
                m_curMaterials[i].setTipsActive(false);
                m_curMaterials[i].SetItem(id, 1, true);
                m_curMaterials[i].onClick = null;
            }
            else
            {
                uint id = data.val;
                // A container already showing this goods keeps its settings, which avoids redoing
                // SetItem and the click handler.
                if (m_curMaterials[i].GoodsId == id)
                    continue;
                // id and index are declared inside the loop, so each click handler keeps its own
                // goods id and 1-based position.
                byte index = (byte)(i + 1);
                m_curMaterials[i].setTipsActive(true);
                m_curMaterials[i].SetItem(id, 1, true);
                m_curMaterials[i].onClick = delegate (GameObject o)
                {
                    YuLingItemTip.Instance.InitOpenView(id, index);
                };
            }
        }
    }

    /// <summary>
    /// 更新属性值
    /// </summary>
    public void UpdateAttribute()
    {
        // Only the summary view (type 0) rebuilds the attribute list.
        if (m_curType != 0)
            return;
        Dictionary<uint, uint> dic = YuLingModel.Instance.GetEquipAttribute();
        List<GameObject> objList = VoUtils.GetGameObjList(m_attrGrid, m_attrPrefab, dic.Count, true);
        Dictionary<string, string> attrNameValue = PlayerConst.GetDicByAttr(dic, false);
        uint fightPoint = PlayerConst.GetFightPointByKeyValue(PlayerConst.GetPKeyValueByDic(dic));
        int index = 0;
        foreach (KeyValuePair<string, string> kv in attrNameValue)
        {
            // Row backgrounds alternate: hidden at index 0, shown at 1, hidden at 2, and so on.
            NGUITools.FindChild(objList[index], "bg (1)").SetActive(index % 2 == 0 ? false : true);
            NGUITools.FindInChild<UILabel>(objList[index], "key").text = kv.Key;
            NGUITools.FindInChild<UILabel>(objList[index], "value").text = kv.Value;
            index++;
        }
        UpdateAttributeScore();
    }

    //移除装备
    private void RemoveCard(uint groupId, byte pos)
    {
        YuLingControl.Instance.PickUpInfo(groupId, pos);
    }

    private void InitBagItem()
    {
        if (m_ylBagItems.Count != 0)
            return;
        // Creates 60 slots once; UpdateBagInfo shows no more goods than this.
        List<GameObject> list = VoUtils.GetGameObjList(m_bagGrid, m_bagPrefab, 60, true);
        for (int i = 0; i < list.Count; i++)
        {
            LZBagItem item = new LZBagItem(list[i]);
            list[i].transform.localScale = new Vector3(0.95f, 0.95f, 1f);
            m_ylBagItems.Add(item);
        }
        UpdateBagInfo(YuLingModel.Instance.m_TogType);
    }

    private void ClearEffect()
    {
        if(m_effect != null)
        {
            UnityEngine.Object.Destroy(m_effect);
            m_effect = null;
        }
    }

    public void UpdateCenterEffect(uint id)
    {
        ClearEffect();
        // m_effect is assigned only inside the creation callback, so a ClearEffect that runs
        // before that callback finds nothing to destroy.
        EffectMgr.Instance.CreateUIEffect(id.ToString(), Vector3.zero, null,true,delegate (GameObject obj) {
            EffectControler ctrl = obj.GetComponent<EffectControler>(); 
            ctrl.SetLoop(true);
            EffectMgr.Instance.SetEffect(obj, "Mode", Vector3.zero, m_curItem.gameObject);
            obj.transform.localScale = new Vector3(220, 220, 1);
            m_effect = obj;
        },false,false,true,Priority.UIObj);
    }

    /// <summary>
    /// 更新灵玉背包数据
    /// </summary>
    public void UpdateBagInfo(uint type)
    {
        if (!IsVisible)
            return;
        List<PGoods> lingyus =YuLingModel.Instance.GetShowItem(type);
        // Sorted with the model's comparer before filling slots in order, so slot i gets the i-th
        // goods.
        lingyus.Sort(YuLingModel.Instance.SortCompare);
        for (int i = 0; i < lingyus.Count; i++)
        {
            // 全部列表
            if (i < m_ylBagItems.Count)
            {
                if (m_ylBagItems[i].m_goodsid != null)
                {
                    // A slot is reloaded only when its id differs, which keeps the compose mark
                    // and promote state of unchanged slots.
                    if (m_ylBagItems[i].m_goodsid.id != lingyus[i].id)
                    {
                        m_ylBagItems[i].SetData(lingyus[i]);
                    }
                }
                else
                {
                    m_ylBagItems[i].SetData(lingyus[i]);
                }
            }
        }
        // Slots past the goods count are emptied; slots already holding the placeholder are left
        // as they are.
        for (int i = lingyus.Count; i < m_ylBagItems.Count; i++)
        {
            if (m_ylBagItems[i].m_goodsid == null || m_ylBagItems[i].m_goodsid.goodsId != 1)
                m_ylBagItems[i].SetData(null);
        }
    }

    /// <summary>
    /// 状态改变
    /// </summary>
    public void UpdateBallOpenState()
    {
        for (int i = 0; i < m_lingZhuItems.Count; i++)
        {
            m_lingZhuItems[i].UpdateOpenState();
        }
    }

    private void InitLevelTip()
    {
        uint yulingLevel = 0;
        m_fightPointParent.SetActive(YuLingModel.Instance.m_TogType == 0);
        NGUITools.SetActive(m_nextLevelTxt, YuLingModel.Instance.m_TogType != 0);
        SysEleSoulBall ball;
        if (YuLingModel.Instance.m_TogType != 0)
        {
            ball = YuLingModel.Instance.GetCurSoulBallByType();
            bool isOpen = YuLingModel.Instance.CheckBallIsOpen(ball);
            m_nextLevelObj.SetActive(!isOpen);
            if (!isOpen)
            {
                // ball.level is split into two keys for SysDemonTower: level 23 gives keys 2 and
                // 3, and that row's map name goes into the unlock text.
                uint mapId = (uint)BaseDataMgr.instance.GetDataById<SysDemonTower>(ball.level / 10, ball.level % 10).map;
                SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
                // The bracketed hex codes are NGUI colour tags, and [-] ends the latest colour.
                m_nextLevelTxt.text = string.Format("[96612d]通关混沌圣殿[62432b]{0}[-]解锁[62432b]{1}[-][-]",map.name, ball.name);
            }
        }
        else
        {
            yulingLevel = YuLingModel.Instance.YuLingLevel;
            // In the summary view the tip names the first ball that is not open; when all are
            // open, the score is not refreshed here.
            ball = BaseDataMgr.instance.GetDataListByType < SysEleSoulBall >().Find(g => !YuLingModel.Instance.CheckBallIsOpen(g));
            m_nextLevelObj.SetActive(true);
            if (ball == null)
                return;
            UpdateAttributeScore();
        }
    }

    private void UpdateAttributeScore()
    {
        if (m_curType != 0)
            return;
        Dictionary<uint, uint> attrDict = YuLingModel.Instance.GetEquipAttribute();
        uint score = PlayerConst.GetFightPointByKeyValue(PlayerConst.GetPKeyValueByDic(attrDict));
        m_fightPoint.text = PlayerConst.ConvertToColorStr(score.ToString(), "pf_");
    }

    public void OnToggleStateChange(bool state)
    {
        // Only the toggle being switched on reacts, so a switch runs once and not again for the
        // toggle switched off.
        if (state)
        {
            // Toggle object names must be plain numbers, since they are parsed as the type; a
            // non-numeric name makes uint.Parse throw.
            uint type = uint.Parse(UIToggle.current.name);
            YuLingModel.Instance.m_TogType = type;
            m_curType = type;
            this.UpdateClickInfo(type);
        }
    }

    private void UpdateClickInfo(uint type)
    {
        // Runs after m_TogType is set, because InitLevelTip reads the type from the model rather
        // than from the argument.
        InitLevelTip();
        
        m_fourBalls.SetActive(type == 0);
        m_equipBalls.SetActive(type != 0);
        UpdateBagInfo(type);
        // Leaves decompose mode whenever the type changes, resetting the click mode and the marks.
        OnBackClick(null);
        m_bagScrollview.ResetPosition();
        //属性加成更新
        if (type == 0)
        {
            UpdateAttribute();
            return;
        }
        else
        {
            if (GetPearByType(type) != null)
            {
                UpdateCenterIcon(GetPearByType(type).inlayList);
            }
            else
            {
                UpdateCenterIcon(null);
            }
        }

        SysEleSoulBall ball = BaseDataMgr.instance.GetDataById<SysEleSoulBall>(type);
        m_curItem.spriteName = ball.icon;
        // type - 1 must be a valid index into m_lingZhuItems; the effect loops only for an open
        // ball and is removed otherwise.
        if(m_lingZhuItems[(int)type-1].isOpen)
            UpdateCenterEffect(ball.effect);
        else
            ClearEffect();

        // The ball icon is greyed when GetYuLingOpenState returns false.
        m_curItem.IsGray = !YuLingModel.Instance.GetYuLingOpenState();
    }
}
