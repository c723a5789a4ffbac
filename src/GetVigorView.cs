/*
 * Shows the player's vigour as a bar and "current/full" text, with links to two other views and a
 * button that uses or obtains the item 100006. Init looks up the widgets; AfterInit wires their
 * handlers and fills the item slot. HandleAfterOpenView draws the bar, and UpdateVigor redraws it
 * when RoleMode reports code 1 while the handler is registered.
 */
using com.game.module.test;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Friend;
using XLua;

/// <summary>
/// Marks the class for XLua hotfix patching in stateless mode.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class GetVigorView : BaseView<GetVigorView>
{
    private Button btn_close;
    private Button btn_tips;
    private UISlider slider_value;
    private UILabel lab_value;

    private Button btn_rule;
    private Button btn_go1;
    private Button btn_go2;

    private  GameObject go_icon;
    private Button btn_other;//使用或者获取

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override string url
    {
        get { return "UI/Role/GetVigorView.assetbundle"; }
    }

    protected override void Init()
    {
        base.Init();

        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = OnClickClose;
        btn_tips = FindInChild<Button>("btn_tips");
        slider_value = FindInChild<UISlider>("slider_value");
        lab_value = FindInChild<UILabel>("slider_value/lab_value");

        btn_rule = FindInChild<Button>("btn_rule");
        btn_go1 = FindInChild<Button>("experience/btn_go1");
        btn_go2 = FindInChild<Button>("friend/btn_go2");

        go_icon = FindChild("item/go_icon");
        btn_other = FindInChild<Button>("item/btn_other");
    }

    protected override void AfterInit()
    {
        base.AfterInit();

        // btn_tips serves as the rules overlay: btn_rule shows it and tapping it hides it.
        btn_tips.onClick = delegate(GameObject o) { btn_tips.SetActive(false); };
        btn_rule.onClick = delegate(GameObject o) { btn_tips.SetActive(true); };

        btn_go1.onClick = delegate(GameObject o)
        {
            // All open views close before the target view opens.
            ViewManager.CloseAllView();
            Singleton<ExperienceView>.Instance.OpenView();
        };
        btn_go2.onClick = delegate(GameObject o)
        {
            ViewManager.CloseAllView();
            Singleton<FriendView>.Instance.OpenView();
        };

        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go_icon).initContainer();
        // The count is read once here, so the button label matches the bag contents when the view
        // is set up; zero shows "获取" (get), otherwise "使用" (use).
        uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100006, -1);

        container.SetItem(100006, count);
        btn_other.label.text = (count <= 0 ? "获取" : "使用");
        btn_other.onClick = UseOrGetVigor;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        // Dividing as float keeps the fraction, e.g. 30 of 120 vigour gives 0.25.
        slider_value.value = MeVo.instance.vigour / (float)MeVo.instance.vigourFull;
        lab_value.text = MeVo.instance.vigour + "/" + MeVo.instance.vigourFull;
    }

    /// <summary>
    /// 使用或者获取体力
    /// </summary>
    void UseOrGetVigor(GameObject go)
    {
        //体力
        uint vigorId = Singleton<GoodsMode>.Instance.GetIdByGoodsId(100006);
        // A non-zero id means an instance of item 100006 exists to use; otherwise the view that
        // guides the player to obtain it opens.
        if (vigorId != 0)
        {
            Singleton<GoodsControl>.Instance.UseGoods(Singleton<GoodsMode>.Instance.GetIdByGoodsId(100006));
        }
        else
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100006);
        }
    }

    private void UpdateVigor(object sender, int code)
    {
        // Only RoleMode code 1 redraws the bar; other codes are ignored.
        if (code == 1)
        {
            slider_value.value = MeVo.instance.vigour / (float)MeVo.instance.vigourFull;
            lab_value.text = MeVo.instance.vigour + "/" + MeVo.instance.vigourFull;
        }
    }

    /// <summary>
    /// Pairs with CancelUpdateHandler so UpdateVigor is subscribed to RoleMode only between these
    /// two calls.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<RoleMode>.Instance.dataUpdated += UpdateVigor;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<RoleMode>.Instance.dataUpdated -= UpdateVigor;
    }

}
