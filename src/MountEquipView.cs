/*
 * Shows one mount's equipment beside a bag list of wing equips and a row of owned mounts that acts
 * as a selector. curSeclectGoodsId holds the selected mount id. HandleAfterOpenView seeds it from
 * the mount in use, and checking a mount's toggle replaces it and reloads the 3D model, the name
 * labels and the four worn-equip slots. The power label is computed once per opening from
 * MountMode.AllAttr. The destroy and forge buttons close MountView and open WingEquipForgeView in
 * the matching mode.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using com.game.consts;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.module.Role;
using com.game.Public;
using com.game.vo;
using Com.Game.Module.Tips;
using com.game.Public.UICommon;
using com.game.Public.Confirm;
using com.game.cmd;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountEquipView : BaseView<MountEquipView>
{
    /// <summary>
    /// Four worn-equip slots, one for each equip position from 0 to 3 of the selected mount.
    /// </summary>
    ItemContainer[] equipGo = new ItemContainer[4];
    UIGrid equipGrid;
    UIGrid wingGrid;
    Button btn_destroy;
    Button btn_equip;
    /// <summary>
    /// 常驻的Item
    /// </summary>
    ItemContainer equipIC;

    /// <summary>
    /// Id of the mount whose model and equips are shown; zero means no mount is in use, which makes
    /// HandleAfterOpenView stop early.
    /// </summary>
    public UInt32 curSeclectGoodsId = 0;

    /// <summary>
    /// Pool of bag slots that starts with the template slot and grows by cloning; surplus slots are
    /// hidden, not destroyed.
    /// </summary>
    List<ItemContainer> equipList;

    private UILabel wingjieshu;
    private UILabel wingName;
    private UILabel zhanlivalue;
    private UISprite spr_nameBg;
    private SpinWithMouse modelSpin;
    private UnitDisplay RoleModel;
    private GameObject modelContainer;

    /// <summary>
    /// Template row for the mount selector, cloned by UpdateWing when no row exists yet for an
    /// index.
    /// </summary>
    private GameObject wingItem;
    SysMountGrow wingnow;
    SysMount wingVo;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    protected override void Init()
    {
        equipIC = FindChild("equip/grid/0").AddMissingComponent<ItemContainer>().initContainer();
        wingItem = FindChild("wing/grid/0");

        equipGrid = FindInChild<UIGrid>("equip/grid");
        wingGrid = FindInChild<UIGrid>("wing/grid");
        btn_destroy = FindInChild<Button>("btn_destroy");
        btn_equip = FindInChild<Button>("btn_equip");
        btn_destroy.onClick = o => { MountView.Instance.CloseView(); WingEquipForgeView.Instance.OpenView(WingEquipForgeView.OpenType.Destroy); };
        btn_equip.onClick = o => { MountView.Instance.CloseView(); WingEquipForgeView.Instance.OpenView(WingEquipForgeView.OpenType.Forge); };
        for (int i = 0; i < 4; i++)
        {
            var go = FindChild("left/equip/" + i);
            equipGo[i] = go.AddMissingComponent<ItemContainer>().initContainer();
        }

        equipList = new List<ItemContainer> { equipIC };
        zhanlivalue = FindInChild<UILabel>("left/zhanlisprite/zhanli");
        zhanlivalue.text = string.Empty;
        wingjieshu = FindInChild<UILabel>("left/name/jieshu");
        spr_nameBg= FindInChild<UISprite>("left/name");
        wingName = FindInChild<UILabel>("left/name/name");
        modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
        modelContainer = FindChild("left/modelContainer");
    }

    private void UpdateEquipBody()
    {
        // 穿戴;
        PCustomDataType.PMount pmount = MountMode.Instance.m_CurMountInfo.mountList.Find(o => o.mountId == curSeclectGoodsId);
        // Positions with no equip are cleared, and so is every position when no mount has the
        // selected id.
        for (int i = 0; i < 4; i++)
        {
            var pos = i;
            PCustomDataType.PGoods goods = pmount == null ? null : pmount.equips.Find(j => j.pos == pos);
            if (goods != null)
            {
                equipGo[i].setGoods(goods.goodsId);
                equipGo[i].updateGoodsSprite();
            }
            else
            {
                equipGo[i].Clear();
            }
        }
    }
    void UpdateEquipBag()
    {
        List<PCustomDataType.PGoods> bagList = GoodsMode.Instance.GetAllWingEquips();
        // Walks the longer of the bag list and the slot pool, filling or cloning slots for bag
        // entries and hiding the rest.
        for (int i = 0; i < bagList.Count || i < equipList.Count; i++)
        {
            if (i < bagList.Count)
            {
                ItemContainer ic;
                if (i < equipList.Count)
                {
                    ic = equipList[i];
                }
                else
                {
                    GameObject hammerItem = NGUITools.AddChild(equipGrid.gameObject, equipIC.gameObject);
                    ic = hammerItem.GetComponent<ItemContainer>();
                    equipList.Add(ic);
                    equipList[i].initContainer();
                }
                ic.SetActive(true);
                ic.setGoods(bagList[i].goodsId);
                // setGoods works from the item type id; the bag entry's own id is written
                // afterwards so the tips view receives that specific item.
                ic.GoodsInfo.id = bagList[i].id;
                ic.onClick = o => OtherEquipTipsView.Instance.OpenView(ic.GoodsInfo, EquiptTipsState.BagShowCompare);
                ic.updateGoodsSprite();
            }
            else
            {
                equipList[i].SetActive(false);
            }
        }
        equipGrid.Reposition();
    }
    void UpdateWing()
    {
        List<PCustomDataType.PMount> wingList = MountMode.Instance.m_CurMountInfo.mountList;
        for (int i = 0; i < wingList.Count; i++)
        {
            // Rows are looked up by their index name, and the rename below keeps cloned rows
            // findable on the next call.
            GameObject go = FindChild("wing/grid/" + i);
            if (go == null)
            {
                go = NGUITools.AddChild(wingGrid.gameObject, wingItem);
            }
            go.name = i.ToString();
            SysMount vo = BaseDataMgr.instance.GetDataById<SysMount>(wingList[i].mountId);
            UIToggle toggle = NGUITools.FindInChild<UIToggle>(go, null);
            toggle.onStateChange = o =>
            {
                // Only the checked transition acts; unchecking the previously selected mount
                // changes nothing.
                if (o)
                {
                    curSeclectGoodsId = vo.id;
                    loadRoleMode();
                    WingNow();
                    UpdateEquipBody();
                }
            };
            // Checks the row of the mount that MeVo records as in use.
            if (vo.id == MeVo.instance.MountId)
            {
                NGUITools.FindInChild<UIToggle>(go, null).value = true;
            }		    

		    UISprite item = NGUITools.FindInChild<UISprite>(go.gameObject, null);
            item.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBorder((int)vo.qlty);
		    UISprite icon = NGUITools.FindInChild<UISprite>(go.gameObject, "icon");
            icon.SetItemIcon(vo.icon);
        }
        wingGrid.Reposition();
    }
    void WingNow()
    {
        // The name area follows MeVo's WingId rather than the selected mount; a zero id blanks
        // both labels and hides the background.
        if (MeVo.instance.WingId == 0)
        {
            wingjieshu.text = string.Empty;
            wingName.text = string.Empty;
            NGUITools.SetActive(spr_nameBg, false);
        }
        else
        {
            NGUITools.SetActive(spr_nameBg, true);
            wingVo = BaseDataMgr.instance.GetDataById<SysMount>(MeVo.instance.WingId);
            // The configured name is split at the middle dot, with the first part going to the
            // tier label and the second to the name label, so "A·B" gives "A" and "B".
            string[] name = wingVo.name.Split('·');
            wingjieshu.text = name[0];
            wingName.text = name[1];
            // The background sprite name is built from quality, so quality 4 gives "qizhi4".
            spr_nameBg.spriteName = "qizhi"+wingVo.qlty;
        }
    }

    void loadRoleMode()
    {
        // The previous model is disposed before a new one is created, so only one model sits under
        // modelContainer.
        if (null != RoleModel)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
        RoleModel = DisplayCreater.CreatMount(curSeclectGoodsId, LoadRoleCallBack);
        RoleModel.AddToUINode(modelContainer.transform, Vector3.zero, 150.0f, 130, -1, modelSpin, 345, 0, null);
    }
    private void LoadRoleCallBack(BaseDisplay display)
    {
        // If the view's object is gone when the load callback runs, the model's layer is left
        // unchanged.
        if (gameObject == null)
        {
            return;
        }
        NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("Mode"));
    }
    /// <summary>
    /// 打开面板后
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        curSeclectGoodsId = MountMode.Instance.m_CurMountInfo.inUse;
        UpdateEquipBag();
        // Power comes from all mount attributes weighted by the player's job and level; the result
        // is truncated to an int, so 1234.9 shows as 1234.
        float zhanli = GoodsConst.CalcFightPoint(MountMode.AllAttr(),
            VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level,true);
        zhanlivalue.text = ((int) zhanli).ToString();
        WingNow();
        // With no mount in use, the selector row, model and worn-equip slots are not refreshed.
        if (curSeclectGoodsId == 0)
        {
            return;
        }
        UpdateWing();

        loadRoleMode();
        UpdateEquipBody();
    }

    protected override void HandleBeforeCloseView()
    {
        // Releases the model on close so it does not outlive the view.
        if (null != RoleModel)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }
    public override void RegisterUpdateHandler()
    {
        MountMode.Instance.dataUpdated += DataUpdated;
        GoodsMode.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        MountMode.Instance.dataUpdated -= DataUpdated;
        GoodsMode.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        // Events from MountMode and GoodsMode both arrive here, but only a MountMode notification
        // with UPDATE_CODE_10 passes this test. It refreshes the bag and worn slots, not the
        // selector row or the model.
        if (sender == MountMode.Instance && code == MountMode.Instance.UPDATE_CODE_10)
        {
            UpdateEquipBag();
            UpdateEquipBody();
        }
    }
}
