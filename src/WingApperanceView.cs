/*
 * Shows the wing appearance screen: a scrollable catalogue of wings grouped by grade, a rotating
 * 3D model of the selected wing, its attributes, its collection-set attributes and an equip or
 * exchange button. Opening the view picks a wing id, UpdateWing builds and lays out the catalogue,
 * and each item toggle sets curSeclectGoodsId, reloads the model and calls WingNow. WingNow
 * refreshes the name, quality frame, attribute panes, buttons and material count from the shared
 * WingMode and GoodsMode singletons. WingMode data updates rebuild the catalogue and refresh the
 * button or the whole selection.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using System.Collections.Generic;
using System;
using Assets.Scripts.com.game.module.Alchemy.Wing;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class WingApperanceView : BaseView<WingApperanceView>
{
    private UIGrid attrgrid;
    private UIGrid suitAttrGrid;
    private Button btn_equip;
    private Button btn_item;

    private SpinWithMouse modelSpin;
    private UnitDisplay RoleModel;
    private UILabel wingjieshu;
    private UILabel wingName;
    private UILabel zhanlivalue;
    private UILabel suitAttrName;
    private GameObject modelContainer;
    private GameObject attrMy;
    private GameObject attrAll;
    private GameObject attrMyNone;
    private GameObject attrAllNone;
    /// <summary>
    /// Snapshot of WingMode's wing info, refreshed in WingNow; GetSuitAttr reads its grade, so
    /// WingNow must run before it.
    /// </summary>
    private Proto.WingInfoMsg_51_1 winginfo = new Proto.WingInfoMsg_51_1();
    /// <summary>
    /// Config id of the wing on display; it drives the model, attribute panes, buttons and material
    /// lookups, and is set on open and by item toggles.
    /// </summary>
    public uint curSeclectGoodsId = 0;
    private UIScrollView attrScrollView;
    private List<UILabel> attrnames;
    private List<UILabel> attrgridattrs;
    private List<UILabel> suitAttrNames;
    private List<UILabel> suitAttrgridattrs;

    private List<SysWingVo> wingList;
    private List<SysWingSuitVo> wingSuitList;
    private GameObject wing;
    private GameObject wingItem;
    private UIWidgetContainer btn_jia;
    private UIPanel scrollPanel;
    private UIToggle ckb_pro;
    private UIToggle ckb_suit;
    private UILabel LabDesc;
    private UISprite OrderBg;
    private UIScrollView sc;
    /// <summary>
    /// Config row of the selected wing, set in WingNow; UpdateButton and GetSuitAttr read it, so
    /// WingNow must have run first.
    /// </summary>
    private SysWingVo wingVo;
    /// <summary>
    /// Vertical offset of the selected item's grade group plus 132, computed during layout and used
    /// to scroll it into view.
    /// </summary>
    private float sellectPos;

    public WingApperanceView() { }

    public override bool IsLazyUI
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    protected override void Init()
    {
        // Config lists are loaded only once and kept across later Init calls.
        if (wingList == null)
            wingList = BaseDataMgr.instance.GetDataListByType<SysWingVo>();
        if (wingSuitList == null)
            wingSuitList = BaseDataMgr.instance.GetDataListByType<SysWingSuitVo>();

        LabDesc = this.FindInChild<UILabel>("left/desc");
        btn_equip = this.FindInChild<Button>("left/btn_equip");
        ckb_pro = this.FindInChild<UIToggle>("toggle/ckb_pro");
        ckb_suit = this.FindInChild<UIToggle>("toggle/ckb_suit");
        // The property toggle switches between the wing's own attribute pane and the collection
        // pane.
        ckb_pro.onStateChange = ProStateChange;

        // Empty handler until UpdateButton assigns the real exchange or equip request.
        btn_equip.onClick = o => { };
        btn_item = this.FindInChild<Button>("left/btn_item");
        zhanlivalue = this.FindInChild<UILabel>("left/zhanlisprite/zhanli");
        zhanlivalue.text = string.Empty;
        wingjieshu = this.FindInChild<UILabel>("left/name/jieshu");
        wingName = this.FindInChild<UILabel>("left/name/name");
        OrderBg = this.FindInChild<UISprite>("left/name/GameObject");

        modelSpin = this.FindInChild<SpinWithMouse>("left/roleBg");
        modelContainer = FindChild("left/modelContainer");

        btn_jia = this.FindInChild<UIWidgetContainer>("left/btn_item/jia");
        // The plus button opens the acquisition guide for the first entry of the selected wing's
        // goods array, the material item id.
        btn_jia.onClick = delegate (GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(BaseDataMgr.instance.GetDataById<SysWingVo>(curSeclectGoodsId).goods[0]);
        };

        attrScrollView = this.FindInChild<UIScrollView>("panel");
        // After a horizontal drag the clip offset decides which pane's toggle is forced on.
        attrScrollView.onDragFinished = OnFinished;
        scrollPanel = attrScrollView.transform.GetComponent<UIPanel>();

        attrMy = FindChild("panel/attrMy");
        attrAll = FindChild("panel/attrAll");
        attrnames = new List<UILabel>();
        attrgridattrs = new List<UILabel>();
        suitAttrNames = new List<UILabel>();
        suitAttrgridattrs = new List<UILabel>();
        suitAttrName = this.FindInChild<UILabel>("panel/attrAll/attrtitle");
        attrgrid = this.FindInChild<UIGrid>("panel/attrMy/Grid");
        suitAttrGrid = this.FindInChild<UIGrid>("panel/attrAll/Grid");
        attrMyNone = FindChild("panel/attrMy/none");
        attrAllNone = FindChild("panel/attrAll/none");
        sc = this.FindInChild<UIScrollView>("scrollview/wing");

        // Rows are collected in child order, so index i pairs a name label with its value label;
        // value texts start empty.
        for (int i = 0; i < attrgrid.transform.childCount; i++)
        {
            Transform grid = attrgrid.transform.GetChild(i);
            attrnames.Add(NGUITools.FindInChild<UILabel>(grid.gameObject, "name"));
            UILabel value = NGUITools.FindInChild<UILabel>(grid.gameObject, "num");
            value.text = string.Empty;
            attrgridattrs.Add(value);
        }
        for (int i = 0; i < suitAttrGrid.transform.childCount; i++)
        {
            Transform grid = suitAttrGrid.transform.GetChild(i);
            suitAttrNames.Add(NGUITools.FindInChild<UILabel>(grid.gameObject, "name"));
            UILabel value = NGUITools.FindInChild<UILabel>(grid.gameObject, "num");
            value.text = string.Empty;
            suitAttrgridattrs.Add(value);
        }

        wing = FindChild("scrollview/wing");
        // Template group cloned for each grade in UpdateWing, then hidden once the layout is done.
        wingItem = FindChild("scrollview/wing/0");
    }

    void ProStateChange(bool b)
    {
        attrMy.SetActive(b);
        attrAll.SetActive(!b);
    }
    void OnFinished()
    {
        // An offset of -150 selects the property pane and 80 selects the collection pane, while
        // values from -119 to 60 change nothing.
        if (scrollPanel.clipOffset.x <= -120f)
            ckb_pro.value = true;
        if (scrollPanel.clipOffset.x > 60f)
            ckb_suit.value = true;
    }

    void UpdateButton()
    {
        // A wing is usable only when the player's wing grade is at least the wing's level; below
        // that, a hint with the required level is shown and the button is hidden.
        bool activity = Singleton<WingMode>.Instance.winginfo.grade >= wingVo.level;
        if (!activity)
        {
            LabDesc.text = "升至" + wingVo.level + "阶解锁，解锁后可兑换";
        }
        else
        {
            LabDesc.text = string.Empty;
            // The player owns the wing when its id appears in WingMode's owned list.
            bool hasWing = Singleton<WingMode>.Instance.wingList.FindAll(i => i == curSeclectGoodsId).Count != 0;
            // An owned wing shows the worn or wear label depending on whether it matches the
            // player's current WingId, and an unowned wing shows exchange. The click handler is
            // bound to request9 for owned wings and requset13 otherwise.
            btn_equip.label.text = hasWing ? (curSeclectGoodsId == MeVo.instance.WingId ? "已穿戴" : "穿戴") : "兑换";

            if (hasWing) btn_equip.onClick = (obj) => Singleton<WingControl>.Instance.request9(curSeclectGoodsId);
            else btn_equip.onClick = (obj) => Singleton<WingControl>.Instance.requset13(curSeclectGoodsId);
        }
        btn_equip.SetActive(activity);
    }

    private void WingNow()
    {
        winginfo = Singleton<WingMode>.Instance.winginfo;
        wingVo = BaseDataMgr.instance.GetDataById<SysWingVo>(curSeclectGoodsId);
        // Names are split on '·': with a separator the first part fills the grade label and the
        // second the name, and without one the grade label gets a fixed special text.
        string[] strs = wingVo.name.Split('·');
        if (strs.Length > 1)
        {
            wingjieshu.text = strs[0];
            wingName.text = strs[1];
        }
        else
        {
            wingjieshu.text = "特殊";
            wingName.text = strs[0];
        }
        string spr = "";
        // Qualities 1 and 2 map to the b frame, 3 to p, 4 to o, and 5, 6 or anything else to r.
        switch (wingVo.qlty)
        {
            case 1:
            case 2:
                spr = "pinzhi_b";
                break;
            case 3:
                spr = "pinzhi_p";
                break;
            case 4:
                spr = "pinzhi_o";
                break;
            case 5:
            case 6:
                spr = "pinzhi_r";
                break;
            default:
                spr = "pinzhi_r";
                break;
        }
        OrderBg.spriteName = spr;

        bool hasWing = Singleton<WingMode>.Instance.wingList.Find(i => i == curSeclectGoodsId) != 0;

        WingAttr();
        UpdateButton();

        // The material block needs goods to hold an item id and a required count and the wing to
        // be unowned. For example, with 3 in the bag and 5 required, the label reads 3/5 in red,
        // the plus button shows, the tips mark hides and the icon drops to half alpha.
        if (wingVo.goods.Length > 1 && !hasWing)
        {
            btn_item.SetActive(Singleton<WingMode>.Instance.winginfo.grade >= wingVo.level);
            btn_item.label.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(wingVo.goods[0]) + "/" + wingVo.goods[1];
            btn_item.label.color = Singleton<GoodsMode>.Instance.getGoodsCountInBag(wingVo.goods[0]) >= wingVo.goods[1] ? ColorConst.GREEN1_COLOR : ColorConst.RED1_COLOR;
            btn_jia.SetActive(Singleton<GoodsMode>.Instance.getGoodsCountInBag(wingVo.goods[0]) < wingVo.goods[1]);
            btn_equip.FindChild("tips").SetActive(!btn_jia.gameObject.activeSelf);
            btn_item.FindInChild<UISprite>("icon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(wingVo.goods[0]).icon);
            btn_item.FindInChild<UISprite>("icon").alpha = btn_jia.gameObject.activeSelf ? 0.5f : 1;
        }
        else
        {
            btn_equip.FindChild("tips").SetActive(false);
            btn_item.SetActive(false);
        }
        SuitAttr();
    }

    public void OpenView(int subtype)
    {
        this.subtype = subtype;
        OpenView();
    }

    int subtype;
    void WingAttr()
    {
        // A null list from WingMode shows the none marker and is then treated as empty. Rows are
        // filled by index, which requires at least as many grid rows as attributes.
        List<PCustomDataType.PKeyValue> list = Singleton<WingMode>.Instance.GetWingAttrs(curSeclectGoodsId);
        attrMyNone.SetActive(list == null);
        if (list == null)
            list = new List<PCustomDataType.PKeyValue>();
        for (int i = 0; i < list.Count; i++)
        {
            attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)(int)list[i].key) + "：";
            if (VoUtils.IsPercent((PropertyConst)(int)list[i].key))
            {
                attrgridattrs[i].text = VoUtils.GetAttr(list[i].val);
            }
            else
            {
                attrgridattrs[i].text = list[i].val.ToString();
            }
        }
        // Rows past the attribute count are blanked so values from a previously selected wing
        // don't linger.
        for (int i = 0; i < list.Count || i < attrnames.Count; i++)
        {
            if (i >= list.Count)
            {
                attrnames[i].text = string.Empty;
                attrgridattrs[i].text = string.Empty;
            }
        }
    }
    void SuitAttr()
    {
        List<PCustomDataType.PKeyValue> list = GetSuitAttr();
        if (list == null)
        {
            // With no collection tier, every row's name and value is blanked.
            for (int i = 0; i < suitAttrNames.Count; i++)
            {
                suitAttrgridattrs[i].text = suitAttrNames[i].text = string.Empty;
                suitAttrNames[i].text = string.Empty;
            }
            return;
        }
        for (int i = 0; i < list.Count || i < suitAttrNames.Count; i++)
        {
            if (i >= list.Count)
            {
                suitAttrNames[i].text = string.Empty;
                suitAttrgridattrs[i].text = string.Empty;
            }
            else
            {
                suitAttrNames[i].text = PlayerConst.getPropertyNameById((PropertyConst)(int)list[i].key) + "：";
                if (VoUtils.IsPercent((PropertyConst)(int)list[i].key))
                {
                    suitAttrgridattrs[i].text = VoUtils.GetAttr(list[i].val);
                }
                else
                {
                    suitAttrgridattrs[i].text = list[i].val.ToString();
                }
            }
        }
    }
    List<PCustomDataType.PKeyValue> GetSuitAttr()
    {
        // Candidate tiers are the set entries at the selected wing's level. cur counts owned wings
        // whose id divided by 1000 equals the player's grade, so id 3002 counts for grade 3. The
        // last candidate in config order whose count exceeds cur is chosen: with counts 2, 4 and 6
        // and cur 3, the entry with 6 wins.
        List<SysWingSuitVo> vos = wingSuitList.FindAll(i => i.level == wingVo.level);
        SysWingSuitVo fvo = new SysWingSuitVo();
        var cur = Singleton<WingMode>.Instance.wingList.FindAll(i => i / 1000 == winginfo.grade).Count;
        for (int i = 0; i < vos.Count; i++)
        {
            if (vos[i].count > cur)
            {
                fvo = vos[i];
            }
        }

        // An entry without attributes shows the none marker and a plain title, and returns null so
        // SuitAttr clears the rows.
        attrAllNone.SetActive(fvo.attribute == null);
        if (fvo.attribute == null)
        {
            suitAttrName.text = "收藏属性";
            return null;
        }
        List<PCustomDataType.PKeyValue> attrs = new List<PCustomDataType.PKeyValue>();
        for (int i = 0; i < fvo.attribute.Length; i++)
        {
            PCustomDataType.PKeyValue vo = new PCustomDataType.PKeyValue();
            vo.key = fvo.attribute[i][0];
            vo.val = fvo.attribute[i][1];
            attrs.Add(vo);
        }

        // The title shows the tier level as a Chinese numeral, the owned wings at that level and
        // the count of the last candidate, for example 2/6.
        suitAttrName.text = VoUtils.GetChineseNum((int)fvo.level) + "阶收藏属性(" + Singleton<WingMode>.Instance.wingList.FindAll(j => j / 1000 == fvo.level).Count + "/" + vos[vos.Count - 1].count + ")";
        return attrs;
    }

    #region model
    private void loadRoleMode()
    {
        // Disposes the previous model so only one wing model is attached to the container.
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
        RoleModel = DisplayCreater.CreatWing(curSeclectGoodsId);
        RoleModel.AddToUINode(modelContainer.transform, Vector3.zero, 150, 270, -1, modelSpin);
        // Rotates the wing to face the camera; modelSpin allows it to be dragged around.
        RoleModel.transform.localRotation = Quaternion.Euler(0, 180, 270);
        modelSpin.speed = 3;
    }
    #endregion

    protected override void HandleAfterOpenView()
    {
        // subtype is read as an item id. With no such item the worn wing is selected, otherwise
        // the item's other field is parsed as a wing id, and "0" leaves no selection.
        SysItemVo openItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)subtype);
        if (openItem == null)
            curSeclectGoodsId = MeVo.instance.WingId; 
        else if (openItem.other != "0")
        {
            curSeclectGoodsId = uint.Parse( openItem.other);
        }
        else
        {
            curSeclectGoodsId = 0;
        }

        UpdateWing();
        // The power figure comes from the attributes of all wings together, the player's job
        // attribute type and level, truncated to an int.
        float attr = GoodsConst.CalcFightPoint(WingMode.AllAttr(), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
        zhanlivalue.text = ((int)attr).ToString();
    }

    protected override void HandleBeforeCloseView()
    {
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
        // Clearing the remembered item makes the next open fall back to the first item unless a
        // toggle matches the selection.
        go_sellect = null;

        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        // Code 13 rebuilds the catalogue and the whole selection panel; code 9 rebuilds the
        // catalogue and only the equip button.
        if (code == Singleton<WingMode>.Instance.UPDATE_CODE_13)
        {
            UpdateWing();
            WingNow();
        }
        else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_9)
        {
            UpdateWing();
            UpdateButton();
        }
    }

    private void UpdateWing()
    {
        // Sorting by level puts the highest grade last, and the loops below read that last entry
        // to size the grade groups.
        wingList.Sort(SortList);
        //加载羽翼
        for (uint i = 1; i <= wingList[wingList.Count - 1].level; ++i)
        {
            // A group named after its grade is reused if it exists, otherwise the hidden template
            // is cloned, so repeated calls don't duplicate groups.
            GameObject go = FindChild("scrollview/wing/" + i);
            if (go == null)
            {
                go = NGUITools.AddChild(wing, wingItem);
                go.name = i.ToString();
            }
            go.SetActive(true);
            NGUITools.FindInChild<UILabel>(go, "title/label").text = i + "阶羽翼";

            // Wings hidden by display config are left out; GetGameObjList sizes the grid to the
            // filtered count.
            var list = wingList.FindAll(o => o.level == i && !GameConfig.IsDisplayClose(o.id, DisplayCloseType.Wing));
            var items = NGUITools.FindInChild<UIGrid>(go, "grid").GetGameObjList(list.Count);
            for (int k = 0; k < items.Count; ++k)
            {
                SetWingItem(items[k], list[k]);
            }
        }
        // Level-0 wings get one extra group named one past the highest grade, titled as special
        // wings.
        var tIndex = wingList[wingList.Count - 1].level + 1;
        GameObject tGo = FindChild("scrollview/wing/" + tIndex);
        if (tGo == null)
        {
            tGo = NGUITools.AddChild(wing, wingItem);
            tGo.name = tIndex.ToString();
        }
        tGo.SetActive(true);
        NGUITools.FindInChild<UILabel>(tGo, "title/label").text = "特殊羽翼";
        var tList = wingList.FindAll(o => o.level == 0 && !GameConfig.IsDisplayClose(o.id, DisplayCloseType.Wing));
        var tItems = NGUITools.FindInChild<UIGrid>(tGo, "grid").GetGameObjList(tList.Count);
        for (int k = 0; k < tList.Count; ++k)
        {
            SetWingItem(tItems[k], tList[k]);
        }
        // When no item matched the selection, the first item of grade 1 is chosen and its toggle
        // forced on.
        if (go_sellect == null)
        {
            go_sellect = FindChild("scrollview/wing/1/grid/0");
            NGUITools.FindInChild<UIToggle>(go_sellect).ForceSetValueTrue();
        }
        //重排格子
        float y = 0f;
        // Groups are stacked downward from y = 0, and each one is placed before y is reduced by
        // its height.
        for (uint i = 1; i <= wingList[wingList.Count - 1].level + 1; ++i)
        {
            GameObject go = FindChild("scrollview/wing/" + i + "/grid");
            if (go)
            {
                go.transform.parent.transform.localPosition = new Vector3(0, y, 0);
                if (go_sellect.transform.parent.parent.name == i.ToString())
                {
                    sellectPos = 132 + y;
                }
                // Three items fit per row: 4 items make 2 rows, so the next group starts 2 × 70 +
                // 100 = 240 lower.
                float fc = Mathf.Ceil(go.transform.childCount / 3.0f);
                y -= fc * 70 + 100;
            }
        }
        wingItem.SetActive(false);
        // Scrolls so the selected item sits near the top, never past the start. It runs from a
        // zero-delay timer instead of inline.
        Action action = delegate ()
        {
            sc._MoveTo(Vector3.up * (Mathf.Max(0f, -(go_sellect.transform.localPosition.y + sellectPos) - 179f)));
        };
        vp_Timer.In(0f, () => { action.Invoke();  });
    }

    private int SortList(SysWingVo a, SysWingVo b)
    {
        // Lower levels come first, and within a level higher ids come first, so 3002 sorts before
        // 3001.
        if (a.level == b.level)
            return (int)(b.id - a.id);
        return (int)(a.level - b.level);
    }

    void SetWingItem(GameObject go, SysWingVo vo)
    {
        go.SetActive(true);
        var uid = vo.id;
        NGUITools.FindInChild<UISprite>(go, "icon").SetItemIcon(vo.icon);
        NGUITools.FindInChild<UISprite>(go, "bg").spriteName = UIUtils.getItemFrameBorder((int)vo.qlty);
        NGUITools.FindInChild<UISprite>(go, "diban").spriteName = UIUtils.getItemFrameBg((int)vo.qlty);
        // Unowned wings get greyed sprites and a lock; the tips mark shows only on the wing the
        // player is wearing.
        bool hasWing = Singleton<WingMode>.Instance.wingList.FindAll(i => i == vo.id).Count != 0;
        NGUITools.FindInChild<UISprite>(go, "icon").IsGray = !hasWing;
        NGUITools.FindInChild<UISprite>(go, "diban").IsGray = !hasWing;
        NGUITools.FindInChild<UISprite>(go, "bg").IsGray = !hasWing;
        NGUITools.FindChild(go, "suo").SetActive(!hasWing);
        NGUITools.FindChild(go, "tips").SetActive(hasWing && vo.id == MeVo.instance.WingId);
        // The exchange hint shows for an unowned wing when the bag holds enough of the material
        // and the player's grade reaches the wing's level.
        NGUITools.FindChild(go, "hhhd").SetActive(!hasWing && vo.goods.Length > 1 && vo.goods[1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goods[0]) && !(vo.level >Singleton<WingMode>.Instance.winginfo.grade));
        // uid is captured per item, so each toggle selects its own wing, reloads the model and
        // refreshes the panel.
        NGUITools.FindInChild<UIToggle>(go).onStateChange = delegate (bool s)
        {
            if (s)
            {
                curSeclectGoodsId = uid;
                loadRoleMode();
                WingNow();
            }
        };
        // Re-selects the current wing after a rebuild and records it for scrolling and layout.
        if (vo.id == curSeclectGoodsId)
        {
            NGUITools.FindInChild<UIToggle>(go).ForceSetValueTrue();
            go_sellect = go;
        }

    }
    /// <summary>
    /// Item of the selected wing, read by the layout and scroll code in UpdateWing.
    /// </summary>
    GameObject go_sellect;
}
