/*
 * Shows a popup for a scene object that can be collected. InitOpenView stores its display and
 * opens the popup unless CollectView is showing. The collect button sets CollectMode.collectClick
 * and closes the popup; a trap of type 17 first asks the player to confirm spending the required
 * items from the bag.
 */
using System;
using UnityEngine;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display;
using XLua;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Role;
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
 public class CollectTrapView : BaseView<CollectTrapView>
{
     private ItemContainer m_itemContain;
     private UILabel m_name;
     private ActionDisplay m_curDisVo;
     public UInt64 id;
     public override string url
     {
         get { return "UI/Equip/CollectTrapView.assetbundle"; }
     }

     public override bool waiting
     {
         get { return false; }
         set { }
     }
     public override bool IsCloseCantrol
     {
         get { return false; }
     }

     public override bool isDestroy
     {
         get { return true; }
     }
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }
    protected override void Init()
    {
        base.Init();
        this.FindInChild<Button>("anchor/btn_equip").onClick = OnCollectClick;
        this.FindInChild<Button>("anchor/btn_close").onClick = go => CloseView();
    }
    private void OnCollectClick(GameObject go)
    {
        // The trap's data string is parsed to ints: index 1 is the item id and index 2 is the
        // required count.
        if (m_curDisVo.TrapVo.SysTrapVo.type == 17)
        {
            int[] arr = StringUtils.GetArrayStringToInt(m_curDisVo.TrapVo.SysTrapVo.data);
            string info = LanguageManager.GetWord("TrapCollect_100");
            info = String.Format(info, arr[2], BaseDataMgr.instance.GetDataById<SysItemVo>((uint)arr[1]).name, m_curDisVo.TrapVo.SysTrapVo.name, BaseDataMgr.instance.GetDataById<SysItemVo>((uint)arr[1]).name, Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)arr[1]));
            ConfirmMgr.Instance.ShowOkCancelAlert2(info, "OK_CANCEL",
                () =>
                {
                    // The count is checked again inside the confirm callback because the bag may
                    // change while the dialog is open.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)arr[1]) < arr[2])
                    {
                        ErrorCodeManager.ShowError("道具不足");
                        return;
                    }
                    Singleton<CollectMode>.Instance.collectClick = true;
                    CloseView();
                }
             );
        }
        else
        {
            Singleton<CollectMode>.Instance.collectClick = true;
            CloseView();
        }
    }

    public void SetData()
    {
    }
    /// <summary>
    /// Returns early while CollectView is showing, leaving the stored display unchanged.
    /// </summary>
    public void InitOpenView(ActionDisplay trapVo)
    {
        if (Singleton<CollectView>.Instance.IsShow)
        {
            return;
        }
        m_curDisVo = trapVo;
        OpenView();
    }
    public override void CloseView()
    {

        base.CloseView();
    }

    protected override void HandleAfterOpenView()
    {

        base.HandleAfterOpenView();
        SetData();
    }

    public override void OpenView()
    {
        base.OpenView();
    }
}
