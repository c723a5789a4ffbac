/*
 * Lists every blood-equipment exchange entry from the SysBloodEquipEchange config as rows in a
 * scrollable grid, with the player's blood clip count shown at the top. Show reuses existing grid
 * children by index, clones the hidden template only when it runs out of rows, and hides any rows
 * left over. Each row is named after its config id, and the exchange handler reads that name back
 * to find the entry. When BloodMode raises code 4370, the money label and the rows are refreshed
 * without moving the scroll view.
 */
using UnityEngine;
using System;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;

public class BloodEquipExchangeView : BaseView<BloodEquipExchangeView>
{
    GameObject go_root;
    Button btn_resolve;
    GameObject temp_item;
    UIScrollView sv_;
    UIGrid grid_;
    GameObject go_money;
    UILabel lab_moneyNum;
    UISprite sp_moneyIcon;

    byte pos;
    public override bool IsLazyUI { get { return true; } }
    protected override void Init()
    {
        base.Init();
        go_root = FindChild("go_root");
        btn_resolve = FindInChild<Button>("go_root/btn_resolve");
        temp_item = FindChild("go_root/temp_item");
        temp_item.SetActive(false);
        sv_ = FindInChild<UIScrollView>("go_root/list/sv_");
        grid_ = FindInChild<UIGrid>("go_root/list/sv_/grid_");
        go_money = FindChild("go_root/go_money");
        lab_moneyNum = FindInChild<UILabel>("go_root/go_money/lab_moneyNum");
        sp_moneyIcon = FindInChild<UISprite>("go_root/go_money/sp_moneyIcon");
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        sv_.movement = UIScrollView.Movement.Vertical;
        btn_resolve.onClick = OnResolveBtnClick;
        // The money icon comes from item 900045. If that item is not in the config, the sprite is
        // cleared, and the width is fixed at 32 either way.
        var temp = BaseDataMgr.instance.GetDataById<SysItemVo>(900045u);
        if (temp != null) sp_moneyIcon.SetItemIcon(temp.icon);
        else sp_moneyIcon.spriteName = null;
        sp_moneyIcon.width = 32;
    }
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
    }
    /// <summary>
    /// The slot is stored before the base OpenView, so HandleAfterOpenView already sees it.
    /// </summary>
    public void OpenView(byte pos)
    {
        this.pos = pos;
        OpenView();
    }
    /// <summary>
    /// Passes false to Show, so the rows refresh but the scroll position stays where it is.
    /// </summary>
    public void UpdatePos(byte pos)
    {
        this.pos = pos;
        Show(false);
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        ShowMenoy();
        Show();
    }
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        BloodMode.Instance.dataUpdated += DataUpdated;
    }
    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        BloodMode.Instance.dataUpdated -= DataUpdated;
    }
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only BloodMode's code 4370 triggers a refresh; all other senders and codes are passed to
        // the base class only.
        if (sender == BloodMode.Instance && code == 4370)
        {
            ShowMenoy();
            Show(false);
        }
    }
    void OnResolveBtnClick(GameObject go)
    {
        BloodEquipResolveView.Instance.OpenView();
    }
    void OnExchangeBtnClick(GameObject go)
    {
        uint id = 0;
        // Show names each row after its config id, and the button sits directly under the row. If
        // the name does not parse as a number, the click does nothing.
        if (uint.TryParse(go.transform.parent.name, out id))
        {
            var form = BaseDataMgr.instance.GetDataById<SysBloodEquipEchange>(id);
            // exchange[0] is the item looked up in the bag and exchange[1] is the count it must
            // reach. If the bag holds too few, the get-item guide opens for exchange[0] instead of
            // sending the request.
            if (GoodsMode.Instance.getGoodsCountInBag(form.exchange[0]) >= form.exchange[1])
            {
                BloodControl.Instance.Request_14_56(id);
            } else
            {
                GoodsGuideToGetView.Instance.OpenTheView(form.exchange[0]);
            }
        }
    }
    void ShowMenoy()
    {
        lab_moneyNum.text = "[402D27]" + BloodMode.Instance.bloodClipNum.ToString();
    }
    /// <summary>
    /// With restSV true (opening), the scroll view is reset to zero. Refreshes from data updates
    /// pass false.
    /// </summary>
    void Show(bool restSV = true)
    {
        if (restSV) ExtendUtils._Reset_(sv_, Vector3.zero);
        var index = 0;
        var list = BaseDataMgr.instance.GetDataListByType<SysBloodEquipEchange>();
        if (list != null)
        {
            foreach (var item in list)
            {
                Transform temp;
                if (index < grid_.transform.childCount)
                {
                    temp = grid_.transform.GetChild(index);
                    temp.gameObject.SetActive_EX(true);
                }
                else
                {
                    // The template was deactivated in Init, so each clone has to be activated.
                    // Only newly created rows get the click handler; reused rows keep the handler
                    // they were given when created.
                    var obj = UnityEngine.Object.Instantiate(temp_item);
                    temp = obj.transform;
                    obj.SetActive(true);
                    UtilsHelper.AddChild(grid_.transform, temp, true);
                    obj.FindInChild<Button>("btn_Exchange").onClick = OnExchangeBtnClick;
                }
                index++;
                temp.name = item.id.ToString();
                // AddMissingComponent keeps one container per row across repeated refreshes.
                var itemContainer = temp.Find("temp_goods").gameObject.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                itemContainer.setGoods(item.id, 0, true);
                itemContainer.SetBind(0);
                itemContainer.updateGoodsSprite();
                itemContainer.setTipsActive(true);
                // Places the icon one depth above the effect background so it draws on top.
                itemContainer.spriteIcon.depth = itemContainer.spriteEffectBackground.depth + 1;
                itemContainer.transform.localScale = Vector3.one * 0.85f;
                temp.gameObject.FindInChild<UILabel>("lab_name").text = "[402D27]" + GoodsConst.GetGoodsName(item.id);
                var icon = temp.gameObject.FindInChild<UISprite>("sp_icon");
                icon.width = 32;
                var sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(900045u);
                if (sysItem != null) icon.SetItemIcon(sysItem.icon);
                else icon.spriteName = null;
                // The count turns red when the required amount exceeds the clips held. For
                // example, 30 held against 50 needed gives "[ff0000]30/50".
                temp.gameObject.FindInChild<UILabel>("lab_num").text = string.Format("{0}{1}/{2}", item.exchange[1] > BloodMode.Instance.bloodClipNum ? "[ff0000]" : "[925d3c]", BloodMode.Instance.bloodClipNum, item.exchange[1]);
            }
        }
        var count = grid_.transform.childCount;
        // Hides the surplus rows from the last one down to index. For example, 5 children and 3
        // entries hide children 4 and 3.
        while (index < count)
        {
            grid_.transform.GetChild(--count).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
    }
}
