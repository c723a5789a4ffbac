/*
 * Shows a growth item's tip: its name with the bag count, its icon, a bar of current growth
 * against the cap, and one row per attribute with its total and per-point gain. OpenView reads
 * nums as item id, cap and current growth, then looks up the bag count and item data before
 * opening. The use button sends the wing or mount growth request, shows a warning at the cap, or
 * opens the guide for getting the item when none is in the bag. Update(grow) is the refresh path
 * after growth changes, and it redraws the same way the open path does.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.SystemData;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GrowuptipsView : BaseView<GrowuptipsView>
{
    Button btn_close;
    Button btn_use;
    uint goodsnum;
    SysItemVo goodsitem;
    UILabel name;
    UILabel slidernum;

    UISprite touxiang;
    uint goodsId;
    uint goodscanuse;
    UISlider slider;
    UIGrid grid;
    SysItemVo gzizhi;
    AdvancetipsView.Tipstype openType;
    uint grow;
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    public override string url
    {
        get
        {
            return "UI/Tips/WingTips/growuptip.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    /// <summary>
    /// nums needs at least three entries: item id, growth cap and current growth. goodszizhi is a
    /// second item id whose data is loaded into gzizhi.
    /// </summary>
    public void OpenView(int[] nums,int goodszizhi,AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Mount)
    {
        openType = t;
        goodsId = (uint)nums[0];
        goodscanuse = (uint)nums[1];
        grow = (uint)nums[2];
        goodsnum = GoodsMode.Instance.getGoodsCountInBag(goodsId, -1);
        goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        gzizhi = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)goodszizhi);
        OpenView();
    }
    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = e => CloseView();
        btn_close = FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;
        name = FindInChild<UILabel>("touxiang/name");
        touxiang = FindInChild<UISprite>("touxiang");
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        slider = FindInChild<UISlider>("touxiang/zhi");
        grid = FindInChild<UIGrid>("attr/Grid");
        slidernum = FindInChild<UILabel>("touxiang/zhi/txt");
    }

    protected override void HandleAfterOpenView()
    {

        string colorf = GoodsConst.ConvertColorFormat(goodsitem.color, true);
        // The name is wrapped in the item's color format and followed by the bag count through a
        // localized format string.
        name.text = string.Format(colorf, goodsitem.name) + string.Format(LanguageManager.GetWord("GrowuptipsView_100"), goodsnum.ToString());
        // AddMissingComponent reuses an ItemContainer already on the icon, so reopening does not
        // stack components.
        ItemContainer ic = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
        ic.setGoods((uint)goodsitem.id, 0);
        ic.SetBind(0);
        ic.updateGoodsSprite();
        // Float division gives the fill: growth 4 with cap 10 shows 0.4 and the label 4/10. A cap
        // of 0 gives infinity or NaN instead of an exception.
        slider.value = (float)grow / goodscanuse;
        slidernum.text = grow + "/" + goodscanuse;
        // Each attribute row is [property id, gain per growth point], and the grid is asked for
        // attrs.Length row objects.
        int[][] attrs = StringUtils.GetArrayStringToInt2(goodsitem.attr);
        int[][] attrs2 = StringUtils.GetArrayStringToInt2(gzizhi.attr);
        List<GameObject> objs = grid.GetGameObjList(attrs.Length);
        for (int i = 0; i < attrs.Length; i++)
        {
            objs[i].FindInChild<UILabel>("item").text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i][0], false) + "：";
            // The total is growth times per-point gain, so growth 4 and gain 15 shows 60. addnum
            // shows 15 inside a color tag closed by [-].
            objs[i].FindInChild<UILabel>("basenum").text = (grow * attrs[i][1]) + "";
            objs[i].FindInChild<UILabel>("addnum").text = "[09c600]" + attrs[i][1] + "[-]";
        }
    }

    void OnCloseClick(GameObject obj)
    {
        CloseView();
      
    }

    void OnUseClick(GameObject obj)
    {
        // With none in the bag, the guide view opens instead of sending anything.
        if (goodsnum > 0)
        {
            // At the cap, a localized message is shown and no request goes out.
            if (grow == goodscanuse)
            {
                MessageManager.Show(LanguageManager.GetWord("GrowuptipsView_200"));
                return;
            }
            switch (openType)
            {
                case AdvancetipsView.Tipstype.Wing:
                    Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingControl>.Instance.request4();
                    break;
                case AdvancetipsView.Tipstype.Mount:
                    Singleton<MountControl>.Instance.request4();
                    break;
                // Trump sends no request from this tip.
                case AdvancetipsView.Tipstype.Trump:
                    break;
                default:
                    break;
            }
        }
        else
        {
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }
    }

    public void Update(uint grow)
    {
        // The bag count is re-read because using an item may have changed it since the tip opened.
        goodsnum = GoodsMode.Instance.getGoodsCountInBag(goodsId, -1);
        this.grow = grow;
        string colorf = GoodsConst.ConvertColorFormat(goodsitem.color, true);
        // Same redraw as on open, but with the GrowuptipsView_400 text key for the count.
        name.text = string.Format(colorf, goodsitem.name) + string.Format(LanguageManager.GetWord("GrowuptipsView_400"), goodsnum.ToString());
        ItemContainer ic = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
        ic.setGoods((uint)goodsitem.id, 0);
        ic.SetBind(0);
        ic.updateGoodsSprite();

        slider.value = (float)grow / goodscanuse;
        slidernum.text = grow + "/" + goodscanuse;
        int[][] attrs = StringUtils.GetArrayStringToInt2(goodsitem.attr);
        int[][] attrs2 = StringUtils.GetArrayStringToInt2(gzizhi.attr);
        List<GameObject> objs = grid.GetGameObjList(attrs.Length);
        for (int i = 0; i < attrs.Length; i++)
        {
            objs[i].FindInChild<UILabel>("item").text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i][0], false) + "：";
            objs[i].FindInChild<UILabel>("basenum").text = (grow * attrs[i][1]) + "";
            objs[i].FindInChild<UILabel>("addnum").text = "[09c600]" + attrs[i][1] + "[-]";
        }
    }
}
