/*
 * Shows two equipment tip panels side by side to compare a bag item with the item equipped in the
 * same slot of a chosen equipment set. OpenView stores the bag item, set and compare position and
 * opens the view. HandleAfterOpenView then finds the equipped item, builds the left panel's data
 * from a deep copy of it, and opens both panels. Each panel's open callback moves the panel under
 * this view's left or right child. ClearAll runs on close and on Clear and tears both panels down.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using UnityEngine;

internal class EquiptTipsCompareView : BaseView<EquiptTipsCompareView>
{
    #region 初始化
    /// <summary>
    /// The left panel reuses the shared EquiptTipsView instance, while the right panel is a
    /// separate instance created in Init, so both can be on screen at once.
    /// </summary>
    private EquiptTipsView bagEquipTips; //背包tips
    private EquiptTipsView roleEquipTips;//装备tips
   
    /// <summary>
    /// bagGoodsSource is the item passed in, and bagGoods is the data actually shown on the left.
    /// roleGoods is the equipped item in the same slot of set curSet.
    /// </summary>
    private PCustomDataType.PGoods bagGoodsSource = null;
    private PCustomDataType.PGoods bagGoods = null;
    private PCustomDataType.PGoods roleGoods = null;
    private byte curSet;
    private EquipCompare comparePos;
    #endregion
    #region 构造函数
    public override string url
    {
        get { return "UI/Tips/EquipmentTips/EquiptTipsCompareView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.HighLayer; }
    }
    public override bool isDestroy
    {
        get { return true; }
    }
    #endregion
    #region 覆盖方法

    protected override void Init()
    {
        bagEquipTips = Singleton<EquiptTipsView>.Instance;
        roleEquipTips = new EquiptTipsView();
    }
    /// <summary>
    /// The item, set and compare position must be stored before opening, because
    /// HandleAfterOpenView reads them.
    /// </summary>
    public void OpenView(PCustomDataType.PGoods _bagGoods,byte set, EquipCompare compare = EquipCompare.None)
    {
        bagGoodsSource = _bagGoods;
		curSet = set;
        this.comparePos = compare;
        OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        // The equipped item is looked up by the bag item's equip slot within set curSet.
        roleGoods = Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(bagGoodsSource).pos,curSet);
        // The left panel's goods start as a deep copy of the equipped item, so passing the copy
        // and the bag item to GoodsConst.CopyEquipAttr leaves roleGoods itself unchanged.
        bagGoods =  roleGoods.DeepCopy();
        GoodsConst.CopyEquipAttr(bagGoods, bagGoodsSource);

        // These callbacks run when each panel opens. Each panel is placed under this view's left
        // or right child with its mask hidden, and the right panel also hides its undress button.
        bagEquipTips.openCallBack = () =>
        {
            bagEquipTips.gameObject.transform.parent = FindChild("left").transform;
            bagEquipTips.gameObject.transform.localPosition = Vector3.zero;
            NGUITools.FindChild(bagEquipTips.gameObject, "mask").SetActive(false);
        };
        roleEquipTips.openCallBack = () =>
        {
            roleEquipTips.gameObject.transform.parent = FindChild("right").transform;
            roleEquipTips.gameObject.transform.localPosition = new Vector3(90,0f, 0f);
            NGUITools.FindChild(roleEquipTips.gameObject, "mask").SetActive(false);
            roleEquipTips.btn_unDress.SetActive(false);
        };

        // The right panel shows the equipped item without the fight label and with no compare
        // marker. The left panel carries the compare position and set 0.
        roleEquipTips.IsShowLabFight = false;
        roleEquipTips.OpenViewByVo(roleGoods, EquiptTipsState.BagShowCompare, PopupRule.A_AutoRule, 0,0, 0, false, null, EquipCompare.None, curSet);
        bagEquipTips.OpenViewByVo(bagGoods, EquiptTipsState.BagShowCompare, PopupRule.A_AutoRule, 0, 0, 0, false, null, comparePos, 0);
    }

    protected override void HandleBeforeCloseView()
    {
        ClearAll();
    }

    public override void Clear()
    {
        ClearAll();
        base.Clear();
    }
    #endregion
    #region 自定义方法
    
    /// <summary>
    /// The right panel is owned here, so it is closed, cleared and destroyed. The shared left panel
    /// is only closed and its reference dropped. The null checks let this run on both close and
    /// Clear.
    /// </summary>
    private void ClearAll()
    {
        if (roleEquipTips != null)
        {
            if (roleEquipTips.IsOpened)
            {
                roleEquipTips.BaseCloseView();
            }
            roleEquipTips.Clear();
            roleEquipTips.Destroy();     
            roleEquipTips.DestoryHelp();
            roleEquipTips = null;

        }
        if (bagEquipTips != null)
        {
            if (bagEquipTips.IsOpened)
            {
                bagEquipTips.BaseCloseView();
            }
            bagEquipTips = null;
        }
        bagGoodsSource = null;
        bagGoods = null;
        roleGoods = null;
    }
    #endregion


    /// <summary>
    /// Moves this view's objects onto the Viewport layer.
    /// </summary>
    public void SetToLayerViewport()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
    }

}
