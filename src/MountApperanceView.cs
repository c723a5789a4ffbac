/*
 * Runs the mount appearance panel. It lists every SysMount config entry as an icon toggle, sorted
 * by id and placed into three groups by each entry's diff value. It shows the selected mount's
 * model, name, grow attributes and collection-tier attributes, and lets the player equip it,
 * activate it or look for its item. HandleAfterOpenView picks the first selection from the id
 * passed to OpenView, else the mount in use, else the lowest id. It then loads the model, fills
 * the details with MountNow and builds the list with UpdateMount. Clicking a list toggle changes
 * curSeclectGoodsId and repeats the model load and MountNow. MountMode and GoodsMode events
 * refresh the list or the details through DataUpdated.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
/// <summary>
/// 坐骑幻化 界面
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountApperanceView : BaseView<MountApperanceView>
{
    private UIGrid mountGrid;
    private UIGrid attrgrid;
    private UIGrid suitAttrGrid;
	private Button btn_equip;
	private Button btn_destory;
    private Button btn_item;
    private SpinWithMouse modelSpin;
    private UnitDisplay RoleModel;
    private UILabel mountjieshu;
    private UILabel mountName;
    private UILabel zhanlivalue;
    private UISprite spr_nameBg;
    private GameObject modelContainer;
    /// <summary>
    /// SysMount id shown in the detail area and checked in the list; every detail lookup keys on
    /// it, and zero stops HandleAfterOpenView before anything is drawn.
    /// </summary>
    public uint curSeclectGoodsId = 0;
    private List<SysMount> mountlist = new List<SysMount>();

    private List<UILabel> attrnames;
    private List<UILabel> attrgridattrs;
    private GameObject mountItem;

    /// <summary>
    /// These three arrays share one index: the group root under right/mount, its "grid" child and
    /// that child's UIGrid. UpdateMount parses each root's name as a diff value.
    /// </summary>
    private GameObject[] grid_mountGo = new GameObject[3];
    private GameObject[] mount = new GameObject[3];
    private UIGrid[] grid_mount = new UIGrid[3];
    private List<SysItemVo> itemList = new List<SysItemVo>();
    private int type = 0;
    /// <summary>
    /// Points at MountMode's current info; re-read on open and in MountNow, then used for the
    /// in-use checks and the owned count that picks a collection tier.
    /// </summary>
    private MountInfoMsg_68_1 mountinfo = new MountInfoMsg_68_1();
    private UILabel suitAttrName;
    private UILabel activetip;
    private List<UILabel> suitAttrNames;
    private List<UILabel> suitAttrgridattrs;
    /// <summary>
    /// Collection tiers; the count of the last entry is shown as the total in the collection title,
    /// e.g. "(4/10)".
    /// </summary>
    private List<SysMountSuitVo> wingSuitList;
    private UIScrollView attrScrollView;
    private UIPanel scrollPanel;
    private UIToggle ckb_pro;
    private UIToggle ckb_suit;
    private UIWidgetContainer btn_jia;
    private SysMount mountVo;
    /// <summary>
    /// Item id given to OpenView; when it resolves to a SysItemVo, that item's other field is
    /// parsed as the mount id to preselect.
    /// </summary>
    private uint openId = 0;

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    protected override void Init()
    {
        btn_item = FindInChild<Button>("btn_item");
        activetip = FindInChild<UILabel>("activeTip");
        btn_jia = FindInChild<UIWidgetContainer>("btn_item/jia");
        // Looks up the selected mount when clicked, not when wired, so the guide always opens for
        // the current selection's goods.
        btn_jia.onClick = o => 
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(BaseDataMgr.instance.GetDataById<SysMount>(curSeclectGoodsId).goods);
        };
        wingSuitList = BaseDataMgr.instance.GetDataListByType<SysMountSuitVo>();
        mountGrid = FindInChild<UIGrid>("right/wing/grid");
		btn_equip = FindInChild<Button>("left/btn_equip");
        zhanlivalue = FindInChild<UILabel>("left/zhanlisprite/zhanli");
        zhanlivalue.text = string.Empty;

        ckb_pro = FindInChild<UIToggle>("toggle/ckb_pro");
        ckb_suit = FindInChild<UIToggle>("toggle/ckb_suit");
        // Only ckb_pro gets a handler; its false branch places the panel for the other page.
        ckb_pro.onStateChange = ProStateChange;

        mountjieshu = FindInChild<UILabel>("left/name/jieshu");
        spr_nameBg = FindInChild<UISprite>("left/name/GameObject");
        mountName = FindInChild<UILabel>("left/name/name");
        modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
        modelContainer = FindChild("left/modelContainer");
        attrScrollView = FindInChild<UIScrollView>("panel");
        scrollPanel = attrScrollView.transform.GetComponent<UIPanel>();
        attrScrollView.onDragFinished = OnFinished;

        // Both func toggles share one handler; their object names, "0" and "1", are parsed into
        // type.
        FindInChild<UIToggle>("func/0").onStateChange = FindInChild<UIToggle>("func/1").onStateChange = OnTypeChange;

        attrnames = new List<UILabel>();
        attrgridattrs = new List<UILabel>();
        attrgrid = FindInChild<UIGrid>("panel/attrMy/Grid");
        // Caches one name/value label pair per row, index-aligned with the attribute lists written
        // in MountAttr.
        for (int i = 0; i < attrgrid.transform.childCount; i++)
        {
            Transform trans = attrgrid.transform.GetChild(i);
            attrnames.Add(NGUITools.FindInChild<UILabel>(trans.gameObject, "name"));
            UILabel label = NGUITools.FindInChild<UILabel>(trans.gameObject, "num");
            label.text = string.Empty;
            attrgridattrs.Add(label);
        }

        for (int i = 0; i < mount.Length; i++)
        {
            // Child i of right/mount is group i; its "grid" child holds that group's mount
            // toggles.
            mount[i] = FindChild("right/mount").transform.GetChild(i).gameObject;
            grid_mountGo[i] = NGUITools.FindChild(mount[i],"grid");
            grid_mount[i] = NGUITools.FindInChild<UIGrid>(grid_mountGo[i], null);
        }

        suitAttrNames = new List<UILabel>();
        suitAttrgridattrs = new List<UILabel>();
        suitAttrName = FindInChild<UILabel>("panel/attrAll/attrtitle");
        suitAttrGrid = FindInChild<UIGrid>("panel/attrAll/Grid");
        for (int i = 0; i < suitAttrGrid.transform.childCount; i++)
        {
            Transform trans = suitAttrGrid.transform.GetChild(i);
            suitAttrNames.Add(NGUITools.FindInChild<UILabel>(trans.gameObject, "name"));
            UILabel label = NGUITools.FindInChild<UILabel>(trans.gameObject, "num");
            label.text = string.Empty;
            suitAttrgridattrs.Add(label);
        }

        // The first slot of group 0 is the template that UpdateMount clones for new list items.
        mountItem = FindChild("right/mount/0/grid/0");
    }

    private void OnTypeChange(bool b)
    {
        // UIToggle fires on both check and uncheck, so only the checked toggle acts.
        if (b)
        {
            type = int.Parse(UIToggle.current.name);
            UpdateMount();
        }
    }

    private void ProStateChange(bool b)
    {
        if (b)
        {
            // Two fixed clip positions scaled by 1.5: checked shows the grow page at clip x -513,
            // unchecked the collection page at -196.5.
            scrollPanel.clipOffset = new Vector2(-342f, 139f) * 1.5f;
            scrollPanel.transform.localPosition = new Vector3(388f, 0f, 0f) * 1.5f;
        }
        else
        {
            scrollPanel.clipOffset = new Vector2(-131f, 139f) * 1.5f;
            scrollPanel.transform.localPosition = new Vector3(178f, 0f, 0f) * 1.5f;
        }
    }

    private void OnFinished()
    {
        UIPanel panel = attrScrollView.transform.GetComponent<UIPanel>();
        // -340.5 lies between the two page positions (-513 and -196.5): a drag ending at -400
        // snaps to the grow page, one ending at -250 to the collection page.
        if (panel.clipOffset.x <= -340.5f)
        {
            ckb_pro.value = true;
        }
        else 
        {
            ckb_suit.value = true;
        }
    }

    #region 坐骑详情

    /// <summary>
    /// Redraws the detail side for curSeclectGoodsId: name, quality background, attributes, and the
    /// equip button with its item or level requirement.
    /// </summary>
    private void MountNow()
    {
        mountinfo = Singleton<MountMode>.Instance.m_CurMountInfo;
        mountVo = BaseDataMgr.instance.GetDataById<SysMount>(curSeclectGoodsId);
        // Expects the configured name to contain '·'; the part before it goes to mountjieshu and
        // the part after to mountName.
        string[] allname = mountVo.name.Split('·');
        mountjieshu.text = allname[0];
        mountName.text = allname[1];
        spr_nameBg.spriteName = PetLogic.GetColorAndType(mountVo.qlty)[0];

        MountAttr();
        // Owned means the server's mount list has an entry with this id.
        bool hav = Singleton<MountMode>.Instance.m_CurMountInfo.mountList.Find(o => o.mountId == curSeclectGoodsId)!=null;
        // The button reads 已穿戴 when this mount is in use, 穿戴 when it is owned, and 激活 otherwise.
        btn_equip.label.text = curSeclectGoodsId == mountinfo.inUse ? "已穿戴" : hav ? "穿戴" : "激活";
        // The closure captures hav and mountVo from this call. When owned, the click asks the
        // server to equip. Otherwise it uses the first bag stack of the mount's goods, or opens
        // the acquisition guide when there is none.
        btn_equip.onClick = o =>
        {
            if (hav)
            {
                Singleton<MountControl>.Instance.request5(curSeclectGoodsId);
            }
            else 
            {
                foreach (var item in Singleton<GoodsMode>.Instance.AllDic)
                {
                    if (item.Value.goodsId == mountVo.goods)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(item.Value.id, string.Empty);
                        return;
                    }
                }
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(mountVo.goods);
            }
        };
        // Hidden by default; shown again below only when the activation item is in the bag.
        btn_equip.FindChild("tips").SetActive(false);
        btn_equip.SetActive(true);
        if (!hav)
        {
            // The level lookup runs only for mounts with goods 0. If a SysMountGrow entry names
            // this mount, the level text replaces both buttons. Otherwise the item counter is
            // shown.
            SysMountGrow mapGro = mountVo.goods == 0 ? BaseDataMgr.instance.GetDataListByType<SysMountGrow>().Find(o => o.mount == curSeclectGoodsId) : null;
            if (mapGro != null)
            {
                activetip.SetActive(true);
                btn_item.SetActive(false);
                btn_equip.SetActive(false);
                activetip.text = string.Format("骑术达到{0}级激活", mapGro.level);
            }
            else
            {
                activetip.SetActive(false);
                btn_item.SetActive(true);
                uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(mountVo.goods, -1);
                // One item activates a mount, so the counter reads e.g. "0/1" in red or "2/1" in
                // green. With none, the plus button shows and the icon dims.
                btn_item.label.text = count + "/" + 1;
                btn_item.label.color = count >= 1 ? ColorConst.GREEN1_COLOR : ColorConst.RED1_COLOR;
                btn_jia.SetActive(count < 1);
                btn_equip.FindChild("tips").SetActive(count >= 1);
                btn_item.FindInChild<UISprite>("icon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(mountVo.goods).icon);
                // Reads the plus button state set two lines above, so the alpha is 0.5 exactly
                // when count is 0.
                btn_item.FindInChild<UISprite>("icon").alpha = btn_jia.gameObject.activeSelf ? 0.5f : 1f;
            }

        }
        else
        {
            activetip.SetActive(false);
            btn_item.SetActive(false);
        }
    }

    private void MountAttr()
    {
        // A null list clears every row and returns before SuitAttr, so the collection page is not
        // refreshed on that path.
        List<PKeyValue> attrs = Singleton<MountMode>.Instance.GetMountGrowAttrs(curSeclectGoodsId);
        if (attrs == null)
        {
            for (int i = 0; i < attrnames.Count; i++)
            {
                UILabel label = attrgridattrs[i];
                string empty = string.Empty;
                attrnames[i].text = empty;
                label.text = empty;
                attrnames[i].text = string.Empty;
            }
            return;
        }
        for (int i = 0; i < attrs.Count; i++)
        {
            // Special properties are formatted against the whole list; percent types go through
            // VoUtils.GetAttr; others show the raw value.
            if (PlayerConst.IsSpecialPro(attrs[i].key))
            {
                attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i].key, true) + "：";
                attrgridattrs[i].text = PlayerConst.GetSpecialPropertyByList(attrs[i], attrs);
            }
            else
            {
                attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i].key, false) + "：";
                if (VoUtils.IsPercent((PropertyConst)attrs[i].key))
                {
                    attrgridattrs[i].text = VoUtils.GetAttr(attrs[i].val, 0);
                }
                else
                {
                    attrgridattrs[i].text = attrs[i].val.ToString();
                }

                
            }
        }
        // Rows past the last attribute get their names blanked, e.g. with 3 attributes and 6 rows,
        // rows 3 to 5.
        for (int i = 0; i < attrs.Count || i < attrnames.Count; i++)
        {
            if (i >= attrs.Count)//空白格子
            {
                attrnames[i].text = string.Empty;
            }
        }
        SuitAttr();
    }

    private void SuitAttr()
    {
        // Null means no tier count equals the number of owned mounts; the title then shows 0 owned
        // against the last tier's count.
        PKeyValue[] attrs = GetSuitAttr();

        if (attrs == null)
        {
            for (int i = 0; i < suitAttrNames.Count; i++)
            {
                UILabel label = suitAttrgridattrs[i];
                string empty = string.Empty;
                suitAttrNames[i].text = empty;
                label.text = empty;
                suitAttrNames[i].text = string.Empty;
            }
            suitAttrName.text = "收藏属性(" + 0 + "/" + wingSuitList[wingSuitList.Count - 1].count + ")";
            return;
        }
        // e counts the filled rows; it advances once per attribute, so it tracks i on the data
        // rows.
        int e = 0;
        for (int i = 0; i < attrs.Length || i < suitAttrNames.Count; i++)
        {
            if (i >= attrs.Length)//空白格子
            {
                suitAttrNames[i].text = string.Empty;
                suitAttrgridattrs[i].text = string.Empty;
            }
            else//放数据
            {
                suitAttrNames[e].text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i].key, true) + "：";
                if (VoUtils.IsPercent((PropertyConst)attrs[i].key))
                {
                    suitAttrgridattrs[e].text = VoUtils.GetAttr(attrs[i].val, 0);
                }
                else
                {
                    suitAttrgridattrs[e].text = attrs[i].val.ToString();
                }
                e++;
            }
        }

        // Blanks names from e onward: 3 attributes and 5 rows leave rows 3 and 4 empty.
        for (int i = 0; i < attrs.Length || i < suitAttrNames.Count; i++)
        {
            if (i >= e)//空白格子
            {
                suitAttrNames[i].text = string.Empty;
            }
        }
    }

    private PKeyValue[] GetSuitAttr()
    {
        //寻找符合条件的Vo;
        SysMountSuitVo suitVo = wingSuitList.Find(o => o.count == mountinfo.mountList.Count);
        //没有符合条件的vo 则退出
        if (suitVo == null)
        {
            return null;
        }
        PKeyValue[] attrs = new PKeyValue[suitVo.attribute.Length];
        for (int i = 0; i < attrs.Length; i++)
        {
            PKeyValue attr = new PKeyValue();
            // Each attribute entry is a [key, value] pair.
            attr.key = suitVo.attribute[i][0];
            attr.val = suitVo.attribute[i][1];
            attrs[i] = attr;
        }
        // Sets the collection title as a side effect, only when a tier matched.
        suitAttrName.text = "收藏属性(" + Singleton<MountMode>.Instance.m_CurMountInfo.mountList.Count + "/" + wingSuitList[wingSuitList.Count - 1].count + ")";

        return attrs;
    }
    #endregion

    private void loadRoleMode()
    {
        // The previous display is disposed first, so only one model exists under modelContainer.
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }

        RoleModel = DisplayCreater.CreatMount(curSeclectGoodsId, LoadRoleCallBack);
        // modelSpin is handed over so dragging the background rotates this model.
        RoleModel.AddToUINode(modelContainer.transform, Vector3.zero, 150, 130, -1, modelSpin, 345, 0);
    }

    private void LoadRoleCallBack(BaseDisplay display)
    {
        // The load can finish after the view is gone, so the callback checks gameObject before
        // moving the model to the "Mode" layer.
        if (gameObject == null)
            return;
        NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("Mode"));
    }
    //以下是继承 baseView 的方法，实现自身的特有功能

    protected override void HandleAfterOpenView()
    {
        mountinfo = Singleton<MountMode>.Instance.m_CurMountInfo;
        mountlist = BaseDataMgr.instance.GetDataListByType<SysMount>();
        // Ascending id order, so mountlist[0] is the lowest id when nothing is in use.
        mountlist.Sort(SortList);
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(openId);
        if (itemVo == null)
        {
            curSeclectGoodsId = mountinfo.inUse == 0 ? mountlist[0].id : mountinfo.inUse;
        }
        else 
        {
            curSeclectGoodsId = uint.Parse(itemVo.other);
        }
        //面板初始化等操作   
        float zhanli = GoodsConst.CalcFightPoint(MountMode.AllAttr(), VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
        zhanlivalue.text = ((int)zhanli).ToString();
        if (curSeclectGoodsId == 0)
            return;

        loadRoleMode();
        MountNow();
        UpdateMount();
    }

    protected override void HandleBeforeCloseView()
    {
        // The list is cleared on close and reloaded and sorted on the next open.
        mountlist.Clear();
    }

    public override void RegisterUpdateHandler()
    {
        // Subscribed here and removed in CancelUpdateHandler; the two must stay paired so closed
        // views get no events.
        MountMode.Instance.dataUpdated += DataUpdated;
        GoodsMode.Instance.dataUpdated += DataUpdated;
    }

    public void OpenView(uint id) 
    {
        // Stored first so HandleAfterOpenView can read it when the view opens.
        openId = id;
        base.OpenView();
    }

    public override void CancelUpdateHandler()
    {
        MountMode.Instance.dataUpdated -= DataUpdated;
        GoodsMode.Instance.dataUpdated -= DataUpdated;
	}

    public override void DataUpdated(object sender, int code)
    {
        if (sender == Singleton<MountMode>.Instance)
        {
            // Codes 9 and 5 relabel the button between 已穿戴 and 穿戴 and rebuild the list; code 1
            // redraws the whole detail side.
            if (code == Singleton<MountMode>.Instance.UPDATE_CODE_9)
            {
                btn_equip.label.text = curSeclectGoodsId == mountinfo.inUse ? "已穿戴" : "穿戴";
                UpdateMount();
            }
            else if (code == Singleton<MountMode>.Instance.UPDATE_CODE_5)
            {
                btn_equip.label.text = curSeclectGoodsId == mountinfo.inUse ? "已穿戴" : "穿戴";
                UpdateMount();
            }
            else if (code == Singleton<MountMode>.Instance.UPDATE_CODE_1) 
            {
                MountNow();
            }
        }
        else if (sender == Singleton<GoodsMode>.Instance)
        {
            // Bag changes rebuild the list so the hhhd markers follow the item counts.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateMount();
            }
        }
    }

    private void UpdateMount()
    {
        for (int i = 0; i < mountlist.Count; i++)
        {
            uint diff = mountlist[i].diff;
            int index = -1;
            for (int j = 0; j < mount.Length; j++)
            {
                // Each mount goes to the group whose object name equals its diff; a diff with no
                // match goes to group 2.
                if (diff == uint.Parse(mount[j].name))
                {
                    index = j;
                    break;
                }
            }
            if (index == -1)
            {
                index = 2;
            }
            GameObject showgo = null;
            // A slot still named "0" in the target group is reused first. Otherwise the slot
            // already named after this id is reused, or the template is cloned. Renaming a slot to
            // the mount id keeps later rebuilds from duplicating it.
            GameObject add = NGUITools.FindChild(grid_mountGo[index], "0");
            if (add)
            {
                showgo = add;
                showgo.SetActive(true);
            }
            else
            {
                showgo = NGUITools.FindChild(grid_mountGo[index], mountlist[i].id.ToString());
                if (showgo == null)
                {
                    showgo = NGUITools.AddChild(grid_mountGo[index], mountItem);
                }
            }

            showgo.name = mountlist[i].id.ToString();

            SetMountItem(showgo, mountlist[i], mountlist[i].id);
            
        }

        // Groups are stacked downward, each taking rows of three items at 70 each plus 40. With 7
        // items in group 0, that is 3 rows, or 250, so group 1 sits at y -375 after the 1.5 scale.
        float f_y = 0f;
        for (int i = 0; i < mount.Length; i++)
        {
            grid_mount[i].Reposition();
            
            mount[i].transform.localPosition = new Vector3(77f, f_y, 0f) * 1.5f;
            f_y -= (Mathf.Ceil(grid_mount[i].transform.childCount / 3f) * 70 + 40);
            
        }



    }

    private int SortList(SysMount a, SysMount b)
    {
        // Orders by id ascending.
        return (int)(a.id - b.id);
    }

    private void SetMountItem(GameObject go, SysMount vo, uint id) 
    {
        go.SetActive(true);
        go.name = id.ToString();
        NGUITools.FindInChild<UISprite>(go, "icon").SetItemIcon(vo.icon);
        NGUITools.FindInChild<UISprite>(go, "bg").spriteName = UIUtils.getItemFrameBorder((int)vo.qlty);
        NGUITools.FindInChild<UISprite>(go, "diban").spriteName = UIUtils.getItemFrameBg((int)vo.qlty);
        // Icon, frame and background turn gray when the mount is not owned; tips marks the mount
        // in use.
        bool bo = Singleton<MountMode>.Instance.m_CurMountInfo.mountList.Find(o => o.mountId == vo.id) != null;
        NGUITools.FindInChild<UISprite>(go, "icon").IsGray = !bo;
        NGUITools.FindInChild<UISprite>(go, "bg").IsGray = !bo;
        NGUITools.FindInChild<UISprite>(go, "diban").IsGray = !bo;
        // hhhd is shown when MountMode says a bag item can activate this mount.
        NGUITools.FindChild(go, "hhhd").SetActive(Singleton<MountMode>.Instance.CanUseGoodsActiveMount(vo));
        NGUITools.FindChild(go, "tips").SetActive(bo && mountinfo != null && mountinfo.inUse == vo.id);
        UIToggle ck = NGUITools.FindInChild<UIToggle>(go, null);
        // The toggle's name is the mount id, which OnStateChange parses back into
        // curSeclectGoodsId.
        ck.onStateChange = OnStateChange;
        if (id == curSeclectGoodsId)
        {
            ck.value = true;
        }
        else 
        {
            // NGUI will not uncheck a grouped toggle while optionCanBeNone is false, so it is
            // enabled only for this assignment.
            ck.optionCanBeNone = true;
            ck.value = false;
            ck.optionCanBeNone = false;
        }
    }

    //切换跟换按钮的事件
    private void OnStateChange(bool b) 
    {
        if (b) 
        {
            // Reloads the model and details but not the list, so a click does not rebuild every
            // slot.
            curSeclectGoodsId = uint.Parse(UIToggle.current.name);
            loadRoleMode();
            MountNow();
        }
    }
}
