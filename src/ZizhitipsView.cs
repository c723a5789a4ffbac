/*
 * Shows an aptitude item's tip: its name with the bag count, its icon, a bar of current aptitude
 * against the cap, and attribute rows with totals and per-point gains. OpenView reads nums as item
 * id and cap, takes the current aptitude as a separate argument, and caches the bag count and item
 * data before opening. The use button sends the wing or mount aptitude request, shows a warning at
 * the cap, or opens the guide for getting the item when the bag has none. Update(zizhi) redraws
 * after a change.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ZizhitipsView : BaseView<ZizhitipsView>
{
    Button btn_close;
    Button btn_use;    
    /// <summary>
    /// Held as an int cast from the bag count; OnUseClick only sends a request when it is above 0.
    /// </summary>
    int goodsnum;
    SysItemVo goodsitem;
    UILabel name;
    UILabel slidernum;

    UISprite touxiang;
    uint goodsId;
    uint goodscanuse;
    UISlider slider;
    UIGrid grid;

    AdvancetipsView.Tipstype openType;
    uint zizhi;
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
            return "UI/Tips/WingTips/zizhitip.assetbundle";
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
    /// nums needs at least two entries: item id and aptitude cap. The tip type defaults to Mount.
    /// </summary>
    public void OpenView(int[] nums,uint zizhi, AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Mount)
    {
        goodsId = (uint)nums[0];
        goodscanuse = (uint)nums[1];
        this.zizhi = zizhi;
        openType = t;
        goodsnum = (int)GoodsMode.Instance.getGoodsCountInBag(goodsId, -1);
        goodsitem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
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
        name.text = string.Format(colorf, goodsitem.name) + string.Format(LanguageManager.GetWord("ZizhitipsView_100"), goodsnum.ToString());
        // AddMissingComponent reuses an ItemContainer already on the icon, so reopening does not
        // stack components.
        ItemContainer ic = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
        ic.setGoods((uint)goodsitem.id, 0);
        ic.SetBind(0);
        ic.updateGoodsSprite();
        // Aptitude 3 with cap 10 fills 0.3 and reads 3/10. A cap of 0 gives infinity or NaN
        // instead of an exception.
        slider.value = (float)zizhi / goodscanuse;
        slidernum.text = zizhi + "/" + goodscanuse;
        int[][] attrs = StringUtils.GetArrayStringToInt2(goodsitem.attr);
        // Rows are taken straight from the grid's children by index, so the grid must hold at
        // least as many children as attrs has entries, or GetChild throws.
        for (int i = 0; i < attrs.Length; i++) {
            grid.transform.GetChild(i).gameObject.FindInChild<UILabel>("item").text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i][0], false) + "：";
        }
        for (int i = 0; i < attrs.Length; i++)
        {
            // Each attrs entry is [property id, gain per point]. This second pass fills the
            // numbers after the first pass wrote the names.
            var objs =grid.transform.GetChild(i).gameObject;
            if (objs == null) { continue; }
            // On open, totals use zizhi. For example, aptitude 5
            // and a gain of 12 shows 60.
            objs.FindInChild<UILabel>("basenum").text = (zizhi * attrs[i][1]) + "";
            objs.FindInChild<UILabel>("addnum").text = "[09c600]" + attrs[i][1] + "[-]";
        }
    }

    void OnCloseClick(GameObject obj)
    {
        CloseView();


    }

    void OnUseClick(GameObject obj)
    {
        if (goodsnum > 0){
            // Reaching the cap shows a localized message and sends nothing.
            if (zizhi == goodscanuse){
                MessageManager.Show(LanguageManager.GetWord("ZizhitipsView_300"));
                return;
            }
            // Sent through the control of the tip type's module. Trump sends nothing.
            if (openType == AdvancetipsView.Tipstype.Wing)
                Singleton<WingControl>.Instance.request3();
            else if (openType == AdvancetipsView.Tipstype.Mount)
                Singleton<MountControl>.Instance.request3();
        }
        else{
            // With an empty bag, the guide for getting the item opens instead.
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
        }        
    }

    /// <summary>
    /// Called when aptitude changes. It re-reads the bag count and redraws, and like the open
    /// path its totals use the passed zizhi.
    /// </summary>
    public void Update(uint zizhi)
    {
        goodsnum = (int)GoodsMode.Instance.getGoodsCountInBag(goodsId, -1);
        this.zizhi = zizhi;
        string colorf = GoodsConst.ConvertColorFormat(goodsitem.color, true);
        // Uses the ZizhitipsView_400 text key, where opening used ZizhitipsView_100.
        name.text = string.Format(colorf, goodsitem.name) + string.Format(LanguageManager.GetWord("ZizhitipsView_400"), goodsnum.ToString());
        ItemContainer ic = touxiang.gameObject.AddMissingComponent<ItemContainer>().initContainer();
        // goodsId is the same id that goodsitem was loaded from in OpenView.
        ic.setGoods(goodsId, 0);
        ic.SetBind(0);
        ic.updateGoodsSprite();

        slider.value = (float)zizhi / goodscanuse;
        slidernum.text = zizhi + "/" + goodscanuse;
        int[][] attrs = StringUtils.GetArrayStringToInt2(goodsitem.attr);
        // Same two passes as on open: names first, then totals as zizhi times per-point gain.
        for (int i = 0; i < attrs.Length; i++)
        {
            grid.transform.GetChild(i).gameObject.FindInChild<UILabel>("item").text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i][0], false) + "：";
        }
        for (int i = 0; i < attrs.Length; i++)
        {
            var objs = grid.transform.GetChild(i).gameObject;
            if (objs == null) { continue; }
            objs.FindInChild<UILabel>("basenum").text = (zizhi * attrs[i][1]) + "";
            objs.FindInChild<UILabel>("addnum").text = "[09c600]" + attrs[i][1] + "[-]";
        }
    }
}
