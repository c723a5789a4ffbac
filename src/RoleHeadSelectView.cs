/*
 * Shows the head icon selection window: a grid of icons built from RoleHeadIconModel's list, a
 * detail panel for the selected entry, and buttons to activate or use it. Opening resets the
 * selection, rebuilds the grid, selects an item and creates two looping effects. Updates from
 * RoleHeadIconModel, RoleMode or GoodsMode rebuild the grid but keep the scroll position. Each
 * grid item is named by its icon id, and that name is how clicks and AutoSelectItem find the
 * matching model entry. Activating plays an effect over the item and sends the request 0.7 seconds
 * later; using sends the entry's print value.
 */
using Com.Game.Module.Role;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using System;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using com.game.data;
using com.game.vo;

/// <summary>
/// 更改形象界面
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class RoleHeadSelectView : BaseView<RoleHeadSelectView>
{
    /// <summary>
    /// Parent of the list and the detail panel; both effects are parented here when they are
    /// created.
    /// </summary>
    private GameObject go_root;
    /// <summary>
    /// 标题
    /// </summary>
    private UILabel lab_title;
    /// <summary>
    /// 头像标记存放器
    /// </summary>
    private GameObject go_markRoot;
    /// <summary>
    /// 头像标记
    /// </summary>
    private GameObject go_itemMark;
    private UIScrollView sv_list;
    private UIGrid grid_list;
    /// <summary>
    /// Template that is cloned when the grid has fewer children than there are visible entries.
    /// </summary>
    private GameObject temp_item;
    /// <summary>
    /// Parent of the three state panels; it is hidden when no entry can be shown.
    /// </summary>
    private GameObject go_state;
    /// <summary>
    /// 未激活
    /// </summary>
    private GameObject go_state_0;
    /// <summary>
    /// 激活
    /// </summary>
    private GameObject go_state_1;
    /// <summary>
    /// 已使用
    /// </summary>
    private GameObject go_state_2;
    /// <summary>
    /// 激活
    /// </summary>
    private Button btn_fire;
    /// <summary>
    /// 使用
    /// </summary>
    private Button btn_use;
    /// <summary>
    /// 当前选中的形象ID
    /// </summary>
    private int curSelectId = 0;
    /// <summary>
    /// 当前选中的对象
    /// </summary>
    private GameObject curcurSelect;
    /// <summary>
    /// Large icon in the detail panel, shown at half alpha while the entry is not activated.
    /// </summary>
    private UISprite curSelectSp;
    /// <summary>
    /// 激活条件描述
    /// </summary>
    private UILabel lab_need;
    /// <summary>
    /// 激活条件图标
    /// </summary>
    private UISprite sp_need;
    /// <summary>
    /// 描述
    /// </summary>
    private UILabel lab_desc;
    /// <summary>
    /// 背景图
    /// </summary>
    private UITexture bg;
    /// <summary>
    /// 当前特效目标节点
    /// </summary>
    private Transform targetT;
    /// <summary>
    /// 光效
    /// </summary>
    private GameObject effect1;
    /// <summary>
    /// 激活特效
    /// </summary>
    private GameObject effect2;
    /// <summary>
    /// 特效是否创建
    /// </summary>
    private bool IsCreate = false;
    /// <summary>
    /// 延迟状态切换
    /// </summary>
    private int vp_TimeId = 0;

    public override string url { get { return "UI/Role/RoleHeadSelectView.assetbundle"; } }
    public override int panelID { get { return 455; } }
    public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }
    public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }

    /// <summary>
    /// Looks up every widget by path once. btn_fire sits under go_state_0 and btn_use under
    /// go_state_1, so each button is shown only while its panel is active.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        this.fdi = this.FindInChild<Button>("btn_close");
        this.fdi.onClick = OnClickClose;
        go_root = FindChild("go_root");

        lab_title = NGUITools.FindInChild<UILabel>(go_root, "go_title/lab_title");
        go_markRoot = FindChild("go_markRoot");
        go_itemMark = NGUITools.FindChild(go_markRoot, "go_itemMark");
        sv_list = NGUITools.FindInChild<UIScrollView>(go_root, "go_list/sv_list");
        grid_list = NGUITools.FindInChild<UIGrid>(sv_list.gameObject, "grid_list");
        temp_item = NGUITools.FindChild(go_root, "go_list/temp_item");
        go_state = NGUITools.FindChild(go_root, "go_state");
        go_state_0 = NGUITools.FindChild(go_state, "go_state_0");
        go_state_1 = NGUITools.FindChild(go_state, "go_state_1");
        go_state_2 = NGUITools.FindChild(go_state, "go_state_2");
        btn_fire = NGUITools.FindInChild<Button>(go_state_0, "btn_fire");
        btn_fire.onClick = OnFireBtnClick;
        btn_use = NGUITools.FindInChild<Button>(go_state_1, "btn_use");
        btn_use.onClick = OnUseBtnClick;
        curcurSelect = NGUITools.FindChild(go_root, "go_curSelect");
        curSelectSp = NGUITools.FindInChild<UISprite>(go_root, "go_curSelect/sp_icon");
        lab_need = NGUITools.FindInChild<UILabel>(go_root, "go_curSelect/lab_need");
        sp_need = NGUITools.FindInChild<UISprite>(go_root, "go_curSelect/sp_need");
        lab_desc = NGUITools.FindInChild<UILabel>(go_root, "go_curSelect/lab_desc");
        bg = NGUITools.FindInChild<UITexture>(go_root, "go_curSelect/bg");
    }

    public override void OpenView()
    {
        base.OpenView();
        // MoneyView is closed while this window is open, and HandleBeforeCloseView opens it again.
        Singleton<MoneyView>.Instance.CloseView();
    }

    /// <summary>
    /// 创建神化特效
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="parent"></param>
    /// <param name="v"></param>
    /// <param name="ui"></param>
    /// <param name="state">是否激活状态</param>
    private void CreateEffect(string effect, Transform parent, Vector3 v, UIWidget ui, bool state = true)
    {
        // The callback names the effect object after the effect string, so an existing child with
        // that name means the effect is already there.
        if (parent.Find(effect) != null)
            return;
        // The created object is stored in effect1 or effect2 only inside this callback, so those
        // fields stay unset until it runs.
        EffectMgr.Instance.CreateUIEffect(effect, Vector2.zero, null, false, delegate (GameObject obj)
        {
            if (obj == null)
                return;
            obj.transform.parent = parent;
            obj.name = effect;
            // The offset and the size are both scaled by 1.5, so (220, -108, 0) places the effect
            // at (330, -162, 0).
            obj.transform.localPosition = v * 1.5f;
            obj.transform.localScale = Vector3.one * 1.5f;
            obj.GetComponent<EffectControler>().SetLoop(true);
            if (ui != null)
            {
                // When a widget is passed, the detail panel is also moved to the TopUI layer, so
                // it renders on the same layer as the effect.
                NGUITools.SetLayer(curcurSelect, LayerMask.NameToLayer("TopUI"));
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            }
            else
            {
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            }
            obj.SetActive(state);
            switch (effect)
            {
                case "40015":
                    effect2 = obj;
                    break;
                case "40016":
                    effect1 = obj;
                    break;
            }
        });
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Resetting to 0 lets ShowList pick the entry that matches MeVo.custom_icon, or otherwise
        // the first entry.
        curSelectId = 0;
        ShowList();
        AutoSelectItem();
        // IsCreate stops a second creation while the window stays open, and HandleBeforeCloseView
        // clears it.
        if (!IsCreate)
        {
            CreateEffect("40016", go_root.transform, new Vector3(220, -108, 0), bg);
            // The activation effect starts hidden and is only shown by OnFireBtnClick.
            CreateEffect("40015", go_root.transform, Vector3.zero, null, false);
            IsCreate = true;
        }
    }

    protected override void HandleBeforeCloseView()
    {
        // Cancels a pending activation timer, so the delayed request is not sent after the window
        // closes.
        if (vp_TimeId > 0)
        {
            vp_Timer.CancelById(vp_TimeId);
        }
        IsCreate = false;
        curSelectId = 0;
        // Moves the single selection mark back under go_markRoot, so it is not left inside a grid
        // item.
        UtilsHelper.AddChild(go_markRoot.transform, go_itemMark.transform, false);
        Singleton<MoneyView>.Instance.OpenView();
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        RoleHeadIconModel.Instance.dataUpdated += this.DataUpdated;
        RoleMode.Instance.dataUpdated += this.DataUpdated;
        GoodsMode.Instance.dataUpdated += this.DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        RoleHeadIconModel.Instance.dataUpdated -= this.DataUpdated;
        RoleMode.Instance.dataUpdated -= this.DataUpdated;
        GoodsMode.Instance.dataUpdated -= this.DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // && binds tighter than ||, so each sender is checked only against its own update code.
        if (sender == RoleHeadIconModel.Instance && code == RoleHeadIconModel.UPDATE_HEADICON_INFOLIST
            || sender == RoleMode.Instance && code == RoleMode.Instance.Update_AVATAR_UPLOAD
            || sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_GOODS)
        {
            // Passing false keeps the scroll position. curSelectId is not reset, so the current
            // selection is kept if its item is still shown.
            ShowList(false);
            AutoSelectItem();
        }
    }
   
    private void OnFireBtnClick(GameObject go)
    {
        if (curSelectId != 0)
        {
            // Moves the activation effect onto the selected item, which OnItemBtnClick stored in
            // targetT, and hides that item's lock right away.
            effect2.transform.parent = targetT;
            effect2.transform.localPosition = Vector3.zero;
            effect2.SetActive(true);
            targetT.Find("go_suo").gameObject.SetActive(false);
            int fireId = curSelectId;
            // The 0.7 second delay lets the effect play before the request is sent; the timer id
            // is kept so closing the window can cancel it.
            vp_TimeId = vp_Timer.In(0.7f, () =>
            {
                effect2.SetActive(false);
                // The id is taken when the button was pressed, not when the timer fires.
                RoleHeadIconControl.Instance.RequestFireCustomHeadIcon((ushort)fireId);
            }, null);
        }
    }
    private void OnUseBtnClick(GameObject go)
    {
        if (curSelectId != 0)
        {
            // The request sends the entry's print value, not the list id held in curSelectId.
            PHeadActivation info =  RoleHeadIconModel.Instance.GetHeadIconInfo((uint)this.curSelectId);
            if (info != null)
            {
                RoleHeadIconControl.Instance.RequestUseCustomHeadIcon(info.print);
            }
        }
    }
    private void OnItemBtnClick(GameObject go)
    {
        int id = 0;
        // Item names are icon ids, so a click on an object whose name does not parse as an integer
        // is ignored.
        if (int.TryParse(go.name, out id))
        {
            curSelectId = id;
            UIWidget pk = go.GetComponent<UIWidget>();
            // The one selection mark is moved under the clicked item.
            UtilsHelper.AddChild(go.transform, go_itemMark.transform, true, Vector3.one, Vector3.zero, default(Vector3));
            targetT = go.transform;
            ShowState(id);
            ShowCurSelect(id);
        }
    }

    private void ShowList(bool restSV = true)
    {
        if (restSV)
        {
            // The scroll view is reset only when restSV is true, as it is on opening.
            ExtendUtils._Reset_(sv_list);
        }
        List<PHeadActivation> list = RoleHeadIconModel.Instance.GetHeadIconInfo();
        var listVo = BaseDataMgr.instance.GetDataListByType<SysHeadVo>();
        int count = 0;
        if (list != null)
        {
            // Sorts the model's list in place by isActivation from high to low, so 2, 0, 1 becomes
            // 2, 1, 0. Ties are ordered by the order field of each entry's SysHeadVo row.
            list.Sort((x, y) =>
            {
                if (x.isActivation > y.isActivation)
                {
                    return -1;
                }
                else if (x.isActivation < y.isActivation)
                {
                    return 1;
                }
                else
                {
                    // The lower order comes first. Equal order values return 1, so tied rows keep
                    // no fixed relative order.
                    return listVo.Find(o => o.id == x.id).order < listVo.Find(o => o.id == y.id).order ? -1 : 1;
                }
            });
            for (int i = 0; i < list.Count; i++)
            {
                // Closed entries get no grid item and are not counted.
                if (list[i].isClose == 1)
                    continue;
                Transform item;
                // Existing children are reused by position. New clones get the click handler once,
                // when they are created.
                if (count < grid_list.transform.childCount)
                {
                    item = grid_list.transform.GetChild(count);
                    ExtendUtils.SetActive_EX(item.gameObject, true);
                }
                else
                {
                    GameObject o = GameObject.Instantiate(temp_item);
                    item = o.transform;
                    UtilsHelper.AddChild(grid_list.transform, item, true);
                    o.GetComponent<Button>().onClick = OnItemBtnClick;
                }
                count++;
                item.name = list[i].id.ToString();
                UISprite sp = item.Find("sp_icon").GetComponent<UISprite>();
                ItemSpriteExt.SetHeadIcon(sp, list[i].print.ToString());
                sp.alpha = list[i].isActivation == 0 ? 0.5f : 1;
                // The first visible entry whose print matches the current custom icon becomes the
                // selection when none is set.
                if (curSelectId == 0 && list[i].print.ToString() == MeVo.instance.custom_icon)
                {
                    curSelectId = (int)list[i].id;
                }
                // 已选中标记
                ExtendUtils.SetActive_EX(item.Find("go_flag").gameObject, list[i].print.ToString() == MeVo.instance.custom_icon);
                // 可激活标记
                ExtendUtils.SetActive_EX(item.Find("go_hhhd").gameObject, list[i].isActivation == 2);
                // 锁状态
                ExtendUtils.SetActive_EX(item.Find("go_suo").gameObject, list[i].isActivation != 1);
            }
            // list[0] can be a closed entry with no grid item; in that case AutoSelectItem falls
            // back to SetDefaultClick.
            if (curSelectId == 0 && list.Count > 0)
            {
                curSelectId = (int)list[0].id;
            }
        }
        // Hides the leftover children from the last one down, so count 3 out of 5 children hides
        // indexes 4 and 3.
        int j = grid_list.transform.childCount;
        while (count < j)
        {
            ExtendUtils.SetActive_EX(grid_list.transform.GetChild(--j).gameObject, false);
        }
        grid_list.Reposition();
    }
    /// <summary>
    /// When curSelectId is 0, which happens when there is no list, no item is selected and the
    /// detail panel is left as it was.
    /// </summary>
    private void AutoSelectItem()
    {
        if (curSelectId != 0)
        {
            Transform item = grid_list.transform.Find(curSelectId.ToString());
            if (item != null)
            {
                OnItemBtnClick(item.gameObject);
            }
            else
            {
                SetDefaultClick();
            }
        }
    }
    /// <summary>
    /// 设置默认选择
    /// </summary>
    private void SetDefaultClick()
    {
        // childCount also counts children that ShowList has hidden.
        if (grid_list.transform.childCount > 0)
        {
            OnItemBtnClick(grid_list.transform.GetChild(0).gameObject);
        }
        else
        {
            ExtendUtils.SetActive_EX(go_state, false);
        }
    }
    
    private void ShowCurSelect(int id)
    {
        PHeadActivation info = RoleHeadIconModel.Instance.GetHeadIconInfo((uint)id);
        ItemSpriteExt.SetHeadIcon(curSelectSp, info.print.ToString());
        curSelectSp.alpha = info.isActivation == 0 ? 0.5f : 1;
    }
    private void ShowState(int id)
    {
        PHeadActivation info = RoleHeadIconModel.Instance.GetHeadIconInfo((uint)id);
        if (info != null)
        {
            ExtendUtils.SetActive_EX(go_state, true);
            // Without a SysHeadVo row, the texts are cleared and go_state_0 is hidden, while
            // go_state_1 and go_state_2 keep their last visibility.
            var headInfo = BaseDataMgr.instance.GetDataById<SysHeadVo>((uint)id);
            if (headInfo == null)
            {
                lab_need.text = string.Empty;
                sp_need.spriteName = string.Empty;
                lab_desc.text = string.Empty;
                ExtendUtils.SetActive_EX(go_state_0, false);
                return;
            }
            lab_desc.text = headInfo.desc;
            // isActivation 1 shows the use panel, or go_state_2 instead when this entry is already
            // the current custom icon. Any other value shows the activation panel.
            switch (info.isActivation)
            {
                case 1:
                    ExtendUtils.SetActive_EX(go_state_0, false);
                    ExtendUtils.SetActive_EX(go_state_1, info.print.ToString() != MeVo.instance.custom_icon);
                    ExtendUtils.SetActive_EX(go_state_2, info.print.ToString() == MeVo.instance.custom_icon);
                    lab_need.text = string.Empty;
                    sp_need.spriteName = string.Empty;
                    break;
                default:
                    ExtendUtils.SetActive_EX(go_state_1, false);
                    ExtendUtils.SetActive_EX(go_state_2, false);
                    ExtendUtils.SetActive_EX(go_state_0, true);
                    // The fire button is enabled for any non-zero isActivation; the type 4 case
                    // below sets it again.
                    btn_fire.isEnabled = info.isActivation == 0 ? false : true;
                    switch (headInfo.type)
                    {
                        case 0://正常
                            break;
                        case 1://职业转数
                            // need[0] fills the condition text.
                            lab_need.text = string.Format(LanguageManager.GetWord("RoleHeadIconView_Condition_SubJob_Desc"), headInfo.need[0]);
                            lab_need.pivot = UIWidget.Pivot.Center;
                            lab_need.transform.localPosition = Vector3.up * -155;
                            sp_need.spriteName = string.Empty;
                            break;
                        case 2://道具
                            var goodsInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(headInfo.need[0]);
                            var goods = GoodsMode.Instance.GetGoodsNum(headInfo.need[0]);
                            // Shows the item name, the owned count from GoodsMode and the required
                            // count in need[1]; a GoodsMode update rebuilds the grid and reselects
                            // the entry, which refreshes this count.
                            lab_need.text = string.Format(LanguageManager.GetWord("RoleHeadIconView_Condition_Goods_Desc"), goodsInfo != null ? goodsInfo.name : string.Empty, goods, headInfo.need[1]);
                            lab_need.pivot = UIWidget.Pivot.Center;
                            lab_need.transform.localPosition = Vector3.up * -230;
                            sp_need.spriteName = string.Empty;
                            break;
                        case 3://成就
                            var command = BaseDataMgr.instance.GetDataById<SysAchievementVo>(headInfo.need[0]);
                            lab_need.text = command != null ? command.dec : string.Empty;
                            lab_need.pivot = UIWidget.Pivot.Center;
                            lab_need.transform.localPosition = Vector3.up * -230;
                            sp_need.spriteName = string.Empty;
                            break;
                        case 4://战力称号
                            var data = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(headInfo.need[0], headInfo.need[1]);
                            // The player's title value is split into tens and units, so a
                            // fightTitle of 23 looks up (2, 3).
                            var playerData = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(MeVo.instance.fightTitle/10, MeVo.instance.fightTitle%10);
                            lab_need.text = data != null ? "头衔达成" : string.Empty;
                            lab_need.pivot = UIWidget.Pivot.Right;
                            ItemSpriteExt.SetTitleIcon(sp_need, data != null ? data.title : 0);
                            sp_need.MakePixelPerfect();
                            lab_need.transform.localPosition = Vector3.up * -230;
                            // Activation is enabled only when the player's title row exists and
                            // its title is at least the required one.
                            btn_fire.isEnabled = playerData != null && playerData.title >= data.title ? true : false;
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }
        else
        {
            // With no model entry for the id, the whole state panel is hidden.
            lab_need.text = string.Empty;
            sp_need.spriteName = string.Empty;
            ExtendUtils.SetActive_EX(go_state, false);
        }
    }
}
