/*
 * Shows a tooltip panel for one piece of equipment. OpenViewById or OpenViewByVo store the goods
 * record, the optional slot info, the display state and the equipped and auction flags, and then
 * call OpenView. HandleAfterOpenView then loads the equipment config by goods id, fills the header
 * labels and calls InitAttr. InitAttr rebuilds every attribute section and sums their values into
 * attrDic. When the server sent no fight point, UpdateFightInfo uses that sum. UpdateBtnGroup then
 * picks the buttons from State. Update rechecks the auction countdown once a second and rebuilds
 * the buttons when it runs out. ClearData wipes the per-open fields on close and before a reopen.
 */
using System;
using UnityEngine;
using System.Collections;
using XLua;
using PCustomDataType;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.manager;
using com.game.Public.core;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.consts;
using Com.Game.Module.Chat;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.consts;
using com.game.utils;
using Assets.Scripts.com.game.module.Role;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.effect;

[Hotfix(HotfixFlag.Stateless)]
public class EquiptTipsView : BaseView<EquiptTipsView>
{
    /// <summary>
    /// Init adds the ItemAsynCreater to the button grid, so ShowFuncBtns can take pooled copies of
    /// btn_temp for buttons that callers queue.
    /// </summary>
    public ItemAsynCreater btnGrid;
    public Button btn_show;
    public Button btn_equip;
    public Button btn_streng;
    public Button btn_Praise;
    public Button btn_close;
    public Button btn_train;
    public Button btn_auction;
    public Button btn_unDress;
    
    private UISprite Bg_Floor;
    protected UISprite Bg_Box;
    private UILabel lab_repairtime;
    public UILabel lab_durableName;
    public UILabel lab_Prasie;
    public UILabel lab_durable;
    public UILabel lab_name;
    public UILabel lab_lvl;
    public UILabel lab_parts;
    public UILabel bindLabel;
    public UISprite spr_background;
    public UILabel lab_quality;
    public UILabel lab_fightPoint;
    public UILabel lab_job;
    public UILabel lab_lv;
    public GameObject go_wjbxz;
    public UILabel lab_cur;
    private UISprite equipped;//已装备
    public UISprite lab_fightjiantou;
    public ItemContainer equiptIc;
    private UISprite EquipIcon;
    /// <summary>
    /// Copied from the goods record by OpenViewByVo. Any nonzero value shows bindLabel when the
    /// view opens.
    /// </summary>
    private byte bind;

    /// <summary>
    /// Labels that moveUIlabel moves between needMovePiont.y and 10 units above it.
    /// </summary>
    private UILabel[] needMoveLableArray;
    /// <summary>
    /// Only the y value is used. Init records lab_lv's starting height here, before anything has
    /// moved it.
    /// </summary>
    private Vector3 needMovePiont;

    public GameObject refineStarGo;
    public GameObject baseAttrGo;
    public GameObject equipSkillGo;
    public GameObject insertAttrGo;
    public GameObject refineAttrGo;
    public GameObject strengthenAttrGo;
    public GameObject marrryRingStrenAttrGo;
    public GameObject superAttrGo;
    public GameObject xiLianAttrGo;
    public GameObject luckAttrGo;
    public GameObject specialAttrGo;//戒指
    public GameObject mythGo;
    public GameObject maxStarGo;
    public GameObject m_forgeAttrObj;
    /// <summary>
    /// The goods record being shown. Most methods dereference it without a check, so it must be set
    /// before the view opens. ClearData sets it to null.
    /// </summary>
    private PGoods _pGoodsInfo;
    /// <summary>
    /// Slot info for the item. It supplies the strengthen level, the luck value and the refine
    /// count, and it may be null, which each reader checks.
    /// </summary>
    private PEquipPos _equipPos;

    /// <summary>
    /// Config id copied from the goods record. HandleAfterOpenView uses it to look up _equipVo.
    /// </summary>
    private uint _goodsId;

    /// <summary>
    /// Full-width colon placed between an attribute name and its value in every section.
    /// </summary>
    private readonly string AttrGap = "：";

    /// <summary>
    /// Twelve star sprites read by InitRefineStar.
    /// </summary>
    private UISprite[] Stars;

    /// <summary>
    /// Chooses which buttons UpdateBtnGroup shows and whether closing goes through the compare
    /// view. ClearData resets it to NoBtns.
    /// </summary>
    public EquiptTipsState State = EquiptTipsState.NoBtns;
    public UIScrollView scrollView;
    public UITable table;
    public UISprite EquipmentSuitBg;
    private GameObject suitsParent = null;
    /// <summary>
    /// Template child "0" under the forge section's suit node. Init hides it.
    /// </summary>
    private GameObject suitPrefab = null;
    private GameObject superAttrPartingLine;

    protected SysEquipVo _equipVo;
    private int[][] stren_att;

    public GameObject AuctionDescGo;

    UILabel AuctionTime;

    private List<PPolish> polishAttrs;
    private bool HaveEquiptSkill;
    private EquipCompare comparePos;
    /// <summary>
    /// Badge selector read by SetEquipmentSuit.
    /// </summary>
    private byte EquipmentSuit;
    /// <summary>
    /// True when RoleMode finds this goods instance among the equipped items. It hides the equip
    /// button and shows the take-off button.
    /// </summary>
    private bool isEquiped;
    /// <summary>
    /// True while the record's canAuction timestamp is still ahead of server time and the item is
    /// not equipped. While it holds, the equip button stays hidden and the auction countdown shows.
    /// </summary>
    private bool isAuction;
    /// <summary>
    /// Colour of the tips effect that was last created. -1 means no effect has been built yet, and
    /// DestoryHelp puts it back to -1.
    /// </summary>
    private int curEquipColor = -1;

    public override string url
    {
        // Asset bundle path from which the view's prefab is loaded.
        get { return "UI/Tips/EquipmentTips/EquiptTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool IsAdaptive
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.SCALE;
        }
    }

    protected override void Init()
    {
        // Every child is looked up by its path in the prefab. Most results are used later without
        // a null check, so each path must exist in the prefab.
        EquipmentSuitBg = FindInChild<UISprite>("EquipmentSuit/bg");
        Bg_Floor = FindInChild<UISprite>("Floor");
        Bg_Box = this.FindInChild<UISprite>("Box");
        spr_background = this.FindInChild<UISprite>("spr_background");
        scrollView = FindInChild<UIScrollView>("panel");
        table = FindInChild<UITable>("panel/table");
        bindLabel = FindInChild<UILabel>("bind");
        lab_name = FindInChild<UILabel>("lab_name");//名称
        lab_parts = this.FindInChild<UILabel>("panel/table/info/lab_parts");//部位
        lab_quality = FindInChild<UILabel>("lab_quality");
        lab_fightPoint = FindInChild<UILabel>("Score/lab_fightPoint");
        lab_fightjiantou = FindInChild<UISprite>("Score/jiantou");
        equipped = FindInChild<UISprite>("equipped");
        lab_lvl = FindInChild<UILabel>("lvl");
        lab_job = FindInChild<UILabel>("panel/table/info/lab_job");
        lab_job.color = Color.white;
        lab_lv = FindInChild<UILabel>("panel/table/info/lab_lv");
        go_wjbxz = FindChild("panel/table/info/lab_lv/noLvl");
        lab_Prasie = FindInChild<UILabel>("praise");
        lab_durable = FindInChild<UILabel>("lab_durable");
        lab_durableName = FindInChild<UILabel>("durableName");
        lab_cur = FindInChild<UILabel>("lab_cur");
        lab_repairtime = FindInChild<UILabel>("repairtime");
        // Records lab_lv's starting y before anything moves it. moveUIlabel measures from this
        // height.
        needMovePiont = new Vector3(0, lab_lv.transform.localPosition.y, 0);

        EquipIcon = FindInChild<UISprite>("item/background");
        // Adds the pooling component to the grid object. Its template is the btn_temp child, and
        // ShowFuncBtns fills copies of it.
        btnGrid = FindChild("btnGrid").AddComponent<ItemAsynCreater>();
        btnGrid.itemTemplete = FindChild("btnGrid/btn_temp");
        btn_equip = FindInChild<Button>("btnGrid/btn_equip");//装备
        btn_equip.onClick = OnEquipBtnClick;
        btn_unDress = FindInChild<Button>("btnGrid/btn_unDress");//卸下
        btn_unDress.onClick = OnEquipUnDressBtnClick;
        btn_auction = FindInChild<Button>("btnGrid/btn_auction");//拍卖
        btn_auction.onClick = OnAuctionBtnClick;
        btn_streng = FindInChild<Button>("btnGrid/btn_streng");//强化
        btn_streng.onClick = OnStrengBtnClick;
        btn_show = FindInChild<Button>("btnGrid/btn_show");//显示
        btn_show.onClick = OnShowEquip;
        btn_Praise = FindInChild<Button>("btn_praise");//点赞
        btn_Praise.onClick = OnPraiseClick;
        btn_train = FindInChild<Button>("btn_train");
        btn_train.onClick = OnTrain;
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = OnCloseView;

        superAttrPartingLine = FindChild("panel/table/superAttr/parting_line");
        baseAttrGo = FindChild("panel/table/baseAttr");
        equipSkillGo = FindChild("panel/table/equipSkill");
        refineAttrGo = FindChild("panel/table/refineAttr");
        strengthenAttrGo = FindChild("panel/table/strengthenAttr");
        luckAttrGo = FindChild("panel/table/luckAttr");
        xiLianAttrGo = FindChild("panel/table/xilianAttr");
        mythGo = FindChild("panel/table/myth");
        maxStarGo = FindChild("panel/table/maxStar");

        AuctionDescGo = FindChild("panel/table/AuctionDesc");
        // The countdown label inside the auction section, which UpdateAuctionTime writes every
        // second.
        AuctionTime = NGUITools.FindInChild<UILabel>(AuctionDescGo, "time");

        specialAttrGo = FindChild("panel/table/specialAttr");
        m_forgeAttrObj = FindChild("panel/table/forgeAttr");
        superAttrGo = FindChild("panel/table/superAttr");
        suitsParent = NGUITools.FindChild(m_forgeAttrObj, "suit");
        suitPrefab = NGUITools.FindChild(suitsParent, "0");
        // The suit template stays hidden, so only copies made from it would be seen.
        suitPrefab.SetActive(false);

        // Allocates twelve slots; InitRefineStar compares its lit count against each index.
        Stars = new UISprite[12];
        // Vertical padding of 3 between the stacked sections of the scrolling table.
        table.padding.y = 3;
    }

    protected override void HandleAfterOpenView()
    {
        // Turns the close button on at the start of every open. The checks further down may hide
        // it again for the compare layout.
        btn_close.gameObject.SetActive(true);
        lab_repairtime.text = string.Empty;
        SetToLayerTopUI();
        // Everything below dereferences _equipVo, so the goods id must map to an equipment config.
        _equipVo = BaseDataMgr.instance.getEquipVo(_goodsId);

        // Colour prefix that gets added to the front of the item name on lab_name.
        string typeColor = GoodsConst.ConvertColorFormat(_equipVo.color, true);
        lab_lvl.text = GoodsConst.GetColorName(_equipVo.color);//字

        NGUITools.SetActive(equipped, isEquiped);
        btn_train.SetActive(false);
        // A marriage ring shows a partner line instead of a grade. With OtherInfoView open, the
        // line comes from the viewed player's first attr entry (loveId 0 means single). With the
        // player's own role or goods view open, it comes from MeVo and the train button appears.
        // Anywhere else the line stays empty.
        if (_equipVo.type == (int)GoodsConst.EquipType.Marry_Ring)
        {
            if (Singleton<OtherInfoView>.Instance.IsOpened)
            {
                btn_train.SetActive(false);
                lab_quality.text = Singleton<RoleMode>.Instance.otherAttr[0].loveId == 0 ? "单身" : "伴侣：" + Singleton<RoleMode>.Instance.otherAttr[0].loveName;               
            }
            else if (Singleton<RoleView>.Instance.IsOpened || Singleton<Com.Game.Module.Role.GoodsView>.Instance.IsOpened)
            {
                lab_quality.text = MeVo.instance.IsSingleDog == true ? "单身" : "伴侣：" + MeVo.instance.loveName;
                btn_train.SetActive(true);
            }
            else
            {
                btn_train.SetActive(false);
                lab_quality.text = string.Empty;
            }
        }
        else
        {
            // All other types show their grade followed by a localized suffix.
            lab_quality.text ="阶数 ：" + _equipVo.grade + LanguageManager.GetWord("EquiptTipsView_5500");
        }

        // Job 0 means any job may wear the item. Otherwise the job name is tinted neutral when it
        // matches the player's job and red when it does not.
        if (_equipVo.job == 0)
        {
            lab_job.text = "[E1C9B0]" + LanguageManager.GetWord("EquiptTipsView_2900");
        }
        else
        {
            lab_job.text = _equipVo.job == MeVo.instance.job ? "[E1C9B0]" : "[ff0000]";
            lab_job.text += VoUtils.GetJobName((byte)_equipVo.job);
            string.Format(_equipVo.job != MeVo.instance.job ? "[ff0000]{0}[-]" : "[FFFFFF]{0}[-]",
                PlayerConst.getJobNameById((PlayerConst.PlayerJobConst) _equipVo.job));
        }

        UpdateDurable();
        lab_parts.text = GoodsConst.GetEquipPosName(_equipVo.pos);
        // Items with grade 10 or higher, colour 9 or higher and required level 1 hide the level
        // text and show the go_wjbxz marker instead. This uses the same grade and colour test as
        // isShenBing in UpdateItemFloorAndBox.
        if (_equipVo.grade >= 10 && _equipVo.color >= 9 && _equipVo.lvl == 1)
        {
            lab_lv.text = string.Empty;
            go_wjbxz.SetActive(true);
        }
        else
        {
            lab_lv.text = LanguageManager.GetWord("EquiptTipsView_3600") + _equipVo.lvl;
            go_wjbxz.SetActive(false);

            // A required level above the player's level turns the level text red.
            if (_equipVo.lvl > MeVo.instance.Level)
            {
                lab_lv.color = ColorConst.red;
            }
        }

        // Order matters here. InitAttr fills attrDic, UpdateFightInfo may compute its fallback
        // from attrDic, and UpdateBtnGroup runs once the sections are set.
        InitAttr();
        UpdateFightInfo();
        UpdateBtnGroup();
        string name = VoUtils.GetEquipNameShow(_pGoodsInfo);

        // Adds the strengthen level to the name. For example, stren 7 gives "name +7". Without
        // slot info the level is 0 and no suffix is added.
        uint stren = 0;
        if (_equipPos != null) stren = _equipPos.stren;
        if (stren != 0)
        {
            name += " +" + stren.ToString();
        }
        lab_name.text = typeColor + name;
        NGUITools.SetActive(bindLabel, (bind == 0) ? false : true);
        EquipIcon.SetEquiptIcon(_equipVo.icon);

        UpdateItemFloorAndBox();
        // Registers the global click handler one frame later through AddGlobalClick.
        CoroutineManager.StartCoroutine(AddGlobalClick());

        // In the bag compare layout, the close button is hidden when the shown item is the one
        // already equipped. In every other case it stays visible.
        if (this.btn_close != null)
        {
            if (State == EquiptTipsState.BagShowCompare)
            {
                if (this.isEquiped)
                {
                    this.btn_close.SetActive(false);
                }
                else
                {
                    this.btn_close.SetActive(true); 
                }
            }
            else
            {
                this.btn_close.SetActive(true);
            }
        }
        // Runs the caller's hook once and then clears it, so a later open does not fire it again.
        if (openCallBack != null)
        {
            openCallBack();
            openCallBack = null;
        }

        SetEquipmentSuit();
    }

    /// <summary>
    /// 设置使用了套装还是随机套装
    /// </summary>
    public virtual void SetEquipmentSuit()
    {
        // EquipmentSuit 0 hides the badge, 2 picks the "biao_dyt" sprite, and any other nonzero
        // value picks "biao_det".
        if (EquipmentSuit == 0)
        {
            NGUITools.SetActive(EquipmentSuitBg, false);
        }
        else
        {
            NGUITools.SetActive(EquipmentSuitBg, true);
            EquipmentSuitBg.spriteName = EquipmentSuit == 2 ? "biao_dyt" : "biao_det";
        }
    }

    protected virtual void UpdateItemFloorAndBox()
    {
        // Picks the floor sprite by colour. Grade 10 or higher with colour 9 or higher gets the
        // larger 456x675 box, moved by (-23, 20); all other items get the 405x624 box at the
        // origin.
        Bg_Floor.spriteName = GoodsConst.GetTipsFloor(_equipVo.color);
        var isShenBing = _equipVo.grade >= 10 && _equipVo.color >= 9;
        Bg_Box.SetDimensions(isShenBing ? 456 : 405, isShenBing ? 675 : 624);
        Bg_Box.transform.localPosition = new Vector3(isShenBing ? -23 : 0, isShenBing ? 20 : 0);
        Bg_Box.spriteName = GoodsConst.GetTipsBox(_equipVo.color, isShenBing);

        // The effect is rebuilt only when the colour changes. For the same colour, the existing
        // effect under Bg_Floor is kept.
        if (curEquipColor != _equipVo.color)
        {
            if (TipsEffect != null)
                GameObject.Destroy(TipsEffect.gameObject);
            EffectMgr.Instance.CreateUIEffect(GoodsConst.GetTipsEffectId(_equipVo.color).ToString(), Vector3.zero, null, false,
                delegate(GameObject obj) {
                    // Runs when the effect finishes loading. curEquipColor is set only at that
                    // point, so a load that has not finished does not count as built.
                    EffectDepth c = obj.gameObject.AddMissingComponent<EffectDepth>();

                    TipsEffect = obj.GetComponent<EffectControler>();
                curEquipColor = _equipVo.color;

                // Unity's bool check is false once Bg_Floor has been destroyed, for example when
                // the view went away during loading. In that case the new effect is cleared and
                // never attached.
                if (!Bg_Floor)
                {
                    TipsEffect.Clear();
                    return;
                }

                    // The effect is given a depth layer against the floor on "TopUI" and made a
                    // child of it. Its local offset is (-120, 4, 0) * 1.5, which is (-180, 6, 0).
                    c.AddLayer(Bg_Floor,"TopUI");
                TipsEffect.gameObject.transform.parent = Bg_Floor.transform;
                TipsEffect.gameObject.transform.localPosition = new Vector3(-120,4,0)*1.5f;
                TipsEffect.gameObject.transform.localScale = Vector3.one;            
            }, false, false, false, Priority.UIObj);
        }
    }

    public override void Update()
    {
        // Runs its body at most once a second. timer starts at 0, so the first frame passes the
        // check and refreshes the countdown right away.
        if ((Time.time - timer) >= 1)
        {
            timer = Time.time;
            UpdateAuctionTime();
        }
    }

    private void UpdateDurable()
    {
    }

    public override void SelfAdaptive()
    {
        // A source tip opened through OpenViewById with isSource moves 300 units left (200 * 1.5)
        // and hides its close button. Every other tip is centred.
        if (this.isSource)
        {
            this.transform.localPosition = Vector3.left * 200 * 1.5f;
            this.btn_close.gameObject.SetActive(false);
        }
        else
        {
            this.transform.localPosition = Vector3.zero;
        }
    }

    protected virtual void OnGlobalClickHandler(GameObject e)
    {
        // Stops re-registering once the view is closed or the click hit nothing. Otherwise the
        // handler is added again for the next click.
        if (!IsOpened || e == null) return;
        CoroutineManager.StartCoroutine(AddGlobalClick());
    }

    private IEnumerator AddGlobalClick()
    {
        // Waits one frame before it registers the handler, with false as the second argument.
        yield return 1;
        UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler, false);
    }

    public void UpdateBtnGroup()
    {
        // HideBtns turns off every grid child, including pooled function buttons. The code below
        // then turns on only what the current state needs.
        HideBtns();

        // The take-off button depends only on isEquiped, so it shows even in the NoBtns state.
        btn_unDress.SetActive(isEquiped);
        NGUITools.SetActive(lab_cur, false);

        if (State == EquiptTipsState.NoBtns)
        {
            btnGrid.Reposition();
            return;
        }
        // A wing always queues a button that closes all views and opens the wing page. It also
        // switches State to FuncBtns, so the bag buttons below are never used for wings.
        if (_equipVo.type == (int)GoodsConst.EquipType.Wing)
        {
            AddFuncBtns(
                LanguageManager.GetWord("EquiptTipsView_3800"),
                delegate(GameObject o)
                {
                    ViewManager.CloseAllView();
                    Singleton<WingView>.Instance.OpenView(WingViewType.Wing, 1);
                });
            State = EquiptTipsState.FuncBtns;
        }
        // FuncBtns shows whatever AddFuncBtns queued and skips all the state-based buttons.
        if (State == EquiptTipsState.FuncBtns)
        {
            ShowFuncBtns();
            return;
        }
        // Reads equip[0], so the record must carry at least one equip entry at this point.
        bool isCommon = GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0]);
        // The equip button needs a matching job (or job 0, any job) and no running auction countdown.
        bool HasJob = (_equipVo.job == 0 || _equipVo.job == MeVo.instance.job) && isAuction == false;
        switch (State)
        {
            case EquiptTipsState.BagShowCompare:
                btn_auction.SetActive(isAuction);
                btn_equip.SetActive(!isEquiped && HasJob);
                if (btn_equip.gameObject.activeSelf)
                {
                    // The equip button reads "鉴定" when BindTipsShow is true and "装备" otherwise.
                    // OnEquipBtnClick branches on the same test.
                    btn_equip.FindInChild<UILabel>("label").text = GoodsConst.BindTipsShow(_pGoodsInfo) ? "鉴定" : "装备";
                }
                break;
            case EquiptTipsState.BagShow:
                btn_auction.SetActive(isAuction);
                btn_equip.SetActive(!isEquiped && HasJob);
                if (btn_equip.gameObject.activeSelf)
                {
                    btn_equip.FindInChild<UILabel>("label").text = GoodsConst.BindTipsShow(_pGoodsInfo) ? "鉴定" : "装备";
                }
                break;
            case EquiptTipsState.EquipListShow:
                btn_auction.SetActive(false);
                // In the equipment list, only common equipment offers the strengthen shortcut.
                // Nothing else is added.
                if (isCommon)
                {
                    btn_streng.SetActive(true);
                }
                break;

        }

        // The show-in-chat button appears for purple colour or better, for any pos other than 99,
        // and only when the item is not equipped.
        if (GoodsConst.IsGTE(_equipVo.color, ItemColorType.PURPLE) && _equipVo.pos != 99 && !isEquiped)  //装备显示按钮
        {
            btn_show.SetActive(true);
        }

        btnGrid.Reposition();
    }

    private void HideBtns()
    {
        // Walks the children backwards from childCount - 1 down to 0. With no children the loop
        // body never runs.
        int i = btnGrid.transform.childCount;
        while (--i > -1)
        {
            GameObject go = btnGrid.transform.GetChild(i).gameObject;
            go.SetActive(false);
        }
    }

    public Button GetActiveBtnByLabel(string str)
    {
        // Returns the active child Button whose label text equals str exactly, checking the last
        // child first. It returns null when no active child matches.
        int i = btnGrid.transform.childCount;
        while (--i > -1)
        {
            var go = btnGrid.transform.GetChild(i).gameObject;
            if (!go.activeSelf) continue;
            var btn = go.GetComponent<Button>();
            if (btn == null) continue;

            if (btn.label.text == str)
            {
                return btn;
            }
        }
        return null;
    }

    /// <summary>
    /// Label and click handler pairs queued by AddFuncBtns and used up by ShowFuncBtns.
    /// </summary>
    readonly List<com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>> funcBtnsData = new List<com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>>();

    public void AddFuncBtns(string lab, UIWidgetContainer.VoidDelegate handler)
    {
        // Entries are appended without any duplicate check, so adding the same label twice shows
        // two buttons.
        com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate> btnInfo = new com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate>(lab, handler);
        funcBtnsData.Add(btnInfo);
    }

    private void ShowFuncBtns()
    {
        // Does nothing when the queue is empty or State is not FuncBtns. In the second case the
        // queue is left as it is.
        if (funcBtnsData.Count == 0 || State != EquiptTipsState.FuncBtns) return;
        for (int i = 0; i < funcBtnsData.Count; i++)
        {
            com.game.Public.core.Tuple<string, UIWidgetContainer.VoidDelegate> btnData = funcBtnsData[i];
            // Takes pooled button i, so queued entry i always fills the same grid slot.
            Button btn = btnGrid.GetPoolItem<Button>(i);
            btn.SetActive(true);
            btn.label.text = btnData.item1;
            btn.onClick = btnData.item2;
        }
        btnGrid.Reposition();
        // The queue is emptied after showing, so each open shows only the buttons queued for it.
        funcBtnsData.Clear();
    }

    #region 属性展示

    /// <summary>
    /// Attribute id mapped to its summed value, collected from the sections InitAttr builds.
    /// UpdateFightInfo falls back to it when the server sent no fight point.
    /// </summary>
    Dictionary<uint, uint> attrDic = new Dictionary<uint, uint>();

    List<GameObject> objs = new List<GameObject>();

    private void InitAttr()
    {
        // Starts from an empty sum and hides every optional section. Each Init* step below turns
        // its own section back on only when it has text to show.
        attrDic.Clear();
        strengthenAttrGo.SetActive(false);
        refineAttrGo.SetActive(false);
        equipSkillGo.SetActive(false); 
        superAttrGo.SetActive(false);
        luckAttrGo.SetActive(false);
        xiLianAttrGo.SetActive(false);
        specialAttrGo.SetActive(false);
        m_forgeAttrObj.SetActive(false);
        mythGo.SetActive(false);
        maxStarGo.SetActive(false);
        AuctionDescGo.SetActive(false);
        InitBaseAttr();
        bool isRing = false;
        // Types 4, 5 and 6 take the ring path: no strengthen, polish, myth or max-star sections,
        // and the polish flag is turned off. Type 5 also builds the special attribute section.
        switch (_equipVo.type)
        {
            case 4:
                isRing = true;
                break;
            case 6:
                isRing = true;
                break;
            case 5:
                isRing = true;
                InitSpecialAttr();
                break;
        }
        // Sets the polish slot cursor back to 1 before InitAttachMagic clamps it.
        xilianindex = 1;
        if (!isRing)
        {
            InitStrengthenAttr();
            InitAttachMagic();
            InitMyth();
            InitMaxStar();
        }
        else
        {
            xiLianAttrGo.SetActive(false);
            xilian = false;
        }
        InitEquipSkill();
        InitSuperAttr();
        UpdateAuctionTime();
        // xilian is the flag InitAttachMagic leaves behind. It reopens the polish section after
        // the ring path or an earlier step hid it.
        if (xilian == true)
        {
            xiLianAttrGo.SetActive(true);
        }

        NGUITools.SetActive(this.lab_fightjiantou, false);

        // The table is repositioned on a zero-delay timer, after the activations made above. The
        // scroll view is reset straight away.
        vp_Timer.In(0f, delegate
        {
            table.Reposition();
        });
        scrollView.ResetPosition();
    }


    public bool IsShowLabFight = true;
    public uint FightPoint = 0;
    
    private void UpdateFightInfo()
    {
        // Uses the server's fight point when it is nonzero. Otherwise a false gold equip gets a
        // fixed value, and anything else is scored from attrDic, so InitAttr must have run first.
        FightPoint = _pGoodsInfo.equip[0].fightPoint;
        if (FightPoint == 0)
        {
            if (Singleton<GoodsMode>.Instance.IsFalseGoldEquip(_pGoodsInfo))
            {
                FightPoint = 360000;
            }
            else
            {
                FightPoint = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(attrDic));
            }
           
        }
        NGUITools.SetActive(this.lab_fightjiantou, false);
        // Also runs whenever GoodsMode reports UPDATE_EQUIP_FIGHT, and refreshes only this label.
        lab_fightPoint.text = LanguageManager.GetWord("EquiptTipsView_3900") + FightPoint;
    }

    /// <summary>
    /// 基础属性
    /// </summary>
    private void InitBaseAttr()
    {
        string labt = string.Empty;
        string valt = string.Empty;
        // The base section takes one of four paths. Wings merge their wingAttr pairs into attrDic.
        // Marriage rings merge base_attr[0] with the value base_attr[1], plus ringStrenAttr[0]
        // once strengthened, so 100 with 20 strengthen gives 120. Amulets build a one-column text
        // and return early. Other items replace attrDic with the formatted equip properties.
        if (_equipVo == null) return;
        bool isWing = _equipVo.type == (int)GoodsConst.EquipType.Wing;
        if (isWing)
        {
            foreach (var equip in _pGoodsInfo.equip[0].wingAttr)
            {
                VoUtils.MergeAttrByKeyVal(equip.key, equip.val, attrDic);
            }
        }
        else if (_equipVo.type == (int)GoodsConst.EquipType.Marry_Ring)
        {
            var ringVo = BaseDataMgr.instance.GetDataById<SysRingVo>((uint)_equipVo.id);
            if (_pGoodsInfo.equip[0].ringStrenAttr.Count == 0)
            {
                VoUtils.MergeAttrByKeyVal(ringVo.base_attr[0], ringVo.base_attr[1], attrDic);
            }
            else
            {
                VoUtils.MergeAttrByKeyVal(ringVo.base_attr[0], _pGoodsInfo.equip[0].ringStrenAttr[0] + ringVo.base_attr[1], attrDic);
            }
        }
        //护符单独处理
        else if (_equipVo.type == (int)GoodsConst.EquipType.Amulet)
        {
            // Amulet text starts from the config description, one "{0}：{1}" line per property, and
            // then adds the non-zero attrDic entries in the same format.
            labt = GoodsConst.GetAmuletPropertyDesc(_equipVo, "{0}" + AttrGap + "{1}[-]\n");
            foreach (var key in attrDic.Keys)
            {
                var propKey = (PropertyConst)key;
                if (attrDic[key] == 0 || propKey == PropertyConst.att_p_max || propKey == PropertyConst.att_p_min ||
                    propKey == PropertyConst.att_m_max || propKey == PropertyConst.att_m_min) continue;
                labt += PlayerConst.getPropertyNameById(propKey, false) + AttrGap +
                        string.Format("{0}[-]\n", VoUtils.GetAttr(attrDic[key], propKey));

            }
            // Trims the text at its last newline, as long as that newline is not the first
            // character.
            var index = labt.LastIndexOf("\n");
            if (index > 0)
            {
                labt = labt.Substring(0, index);
            }
            SetAttrValue(baseAttrGo, SubStringEndBr(labt), string.Empty);
            return;
        }
        else
        {
            // This is a replacement, not a merge, so for ordinary equipment attrDic now holds only
            // these base values before the later sections add to it.
            attrDic = VoUtils.FormatAttr(GoodsConst.GetEquipProperty(_pGoodsInfo));
        }
        string loa = string.Empty;
        foreach (var key in attrDic.Keys)
        {
            var propKey = (PropertyConst)key;
            // Zero values and the four attack min/max keys are left out. Names and values go into
            // two separate columns, one line per entry.
            if (attrDic[key] == 0 || propKey == PropertyConst.att_p_max || propKey == PropertyConst.att_p_min ||
                propKey == PropertyConst.att_m_max || propKey == PropertyConst.att_m_min) continue;
            loa+= PlayerConst.getPropertyNameById(propKey, false) + AttrGap +"\n";
            valt += string.Format("{0}[-]\n", VoUtils.GetAttr(attrDic[key], propKey));
   
        } 

        // Removes the last line break from each column. For two entries, loa "A：\nB：\n" becomes
        // "A：\nB：" and valt "10[-]\n20[-]\n" becomes "10[-]\n20[-]".
        var index1 = loa.LastIndexOf("\n");
        if (index1 > 0)
        {
            loa = loa.Substring(0, index1);
        }

        index1 = valt.LastIndexOf("\n");
        if (index1 > 0)
        {
            valt = valt.Substring(0, index1);
        }

        SetAttrValue(baseAttrGo, loa, valt, string.Empty);
    }

    /// <summary>
    /// 精炼属性 废除
    /// </summary>
    private void InitRefineAttr()
    {
        string labt = string.Empty;
        if (_equipPos != null)
        {
            var dict = Singleton<RefineMode>.Instance.GetAttrAddByPGoods(_goodsId, _equipPos);
            var dic = VoUtils.FormatAttr(dict);
            VoUtils.MergeAttr(dic, attrDic);
            foreach (var key in dict.Keys)
            {
                var propKey = (uint) key;
                var propKey2 = (PropertyConst) propKey;
                if (attrDic[propKey] > 0)
                {
                    labt += string.Format("{0}[-]\n", "+" + VoUtils.GetAttr(dict[propKey2], propKey2));
                    SetAttrValue(refineAttrGo, PlayerConst.getPropertyNameById(propKey2, false) + AttrGap,
                        SubStringEndBr(labt));
                }
            }
        }
    }

    private void DestroySuitAttr()
    {
    }

    /// <summary>
    /// 强化属性
    /// </summary>
    private void InitStrengthenAttr()
    {
        string labt = string.Empty;
        int stren = 0;
        if (_equipPos != null)
        {
            // Finds the SysEnhance row whose pos and star equal the slot and its strengthen level.
            // Its attributes are merged into attrDic, and the heading shows "(+N)".
            stren = _equipPos.stren;
            if (stren > 0)
            {
                var equipStren = BaseDataMgr.instance.GetDataListByType<SysEnhance>().Find(g => g.pos == _equipPos.pos && g.star == stren);
                var attrs = PlayerConst.GetAttrByPKeyValue(PlayerConst.GetPKeyValueBySysVo(equipStren.attribute));
                VoUtils.MergeAttrByArr(equipStren.attribute, attrDic);
                var lvl = NGUITools.FindInChild<UILabel>(this.strengthenAttrGo, "lvl");
                lvl.text = "(+" + stren + ")";
                string pateLabel = string.Empty;
                var i = 0;
                // Every attribute except the last ends with a line break. SetAttrValue runs on
                // each pass, so the call for the final item sets the text that stays.
                foreach (var item in attrs)
                {
                    ++i;
                    if (i < attrs.Count)
                    {
                        pateLabel += item.Key + AttrGap +"\n";
                        labt += string.Format("{0}[-]\n", item.Value);
                        SetAttrValue(strengthenAttrGo, pateLabel, SubStringEndBr(labt));
                    }
                    else
                    {
                        pateLabel += item.Key + AttrGap;
                        labt += string.Format("{0}[-]", item.Value);
                        SetAttrValue(strengthenAttrGo, pateLabel, SubStringEndBr(labt));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 极品属性
    /// </summary>
    private void InitSuperAttr()
    {
        string valt = string.Empty;
        if (_equipVo.pos != 99)
        {
            if (_equipVo == null) return;

            // Appraised attributes from the record. For more than one, the divider moves down by
            // 22.5 units for each one after the first, so three move it by 45. With one or none it
            // is set to (183.45, -72).
            var superAttrList = _pGoodsInfo.equip[0].appraiseAttr;
            if (superAttrList.Count > 1)
            {
                superAttrPartingLine.transform.localPosition += new Vector3(0, -15, 0) * 1.5f * (superAttrList.Count - 1);
            }
            else
            {
                superAttrPartingLine.transform.localPosition = new Vector3(122.3f, -48, 0) * 1.5f;
            }
            foreach (var attr in superAttrList)
            {
                VoUtils.MergeAttrByKeyVal(attr.type, attr.val, attrDic);
                // Percent attributes are stored in hundredths of a percent. For example, 1234
                // becomes 12.34%. Each line is tinted by that attribute's own colour.
                var isPerc = attr.isPerc ? (Math.Round(attr.val / 100f, 2) + "%") : attr.val.ToString();

                var text = PlayerConst.getPropertyNameById((PropertyConst)attr.type, false) + AttrGap + isPerc;
                valt += ColorUtils.GetEquipColor(attr.color, text) + "\n";
            }
        }
        // Any pos other than 99 builds text here. Pos 99 leaves valt empty, and the one-column
        // SetAttrValue hides the section for types other than wing, amulet and marriage ring.
        SetAttrValue(superAttrGo, SubStringEndBr(valt));
    }

    /// <summary>
    /// 戒指专属属性
    /// </summary>
    private void InitSpecialAttr()
    {
        string valt = string.Empty;
        // Applies only to pos 99. The attribute key is special_attr[0], and the value is
        // special_attr[1] plus ringStrenAttr[1] once the ring has been strengthened. The same sum
        // is merged into attrDic.
        if (_equipVo.pos == 99)
        {
            if (_equipVo == null) return;
            var s = BaseDataMgr.instance.GetDataById<SysRingVo>((uint)_equipVo.id);  //戒指基础属性
            ulong sum;
            if (_pGoodsInfo.equip[0].ringStrenAttr.Count == 0)
            {
                sum = s.special_attr[1];
            }
            else
            {
                sum = _pGoodsInfo.equip[0].ringStrenAttr[1] + s.special_attr[1];
            }
            var s2 = VoUtils.RoleAttrFormat((PropertyConst)(int)s.special_attr[0], sum, true, true, false, AttrGap, "[9d7354]{0}[-]", "[FED600]{0}[-]", false);
            valt += s2;
            VoUtils.MergeAttrByKeyVal(s.special_attr[0],
                _pGoodsInfo.equip[0].ringStrenAttr.Count == 0
                    ? s.special_attr[1]
                    : _pGoodsInfo.equip[0].ringStrenAttr[1] + s.special_attr[1], attrDic);
        }
        SetAttrValue(specialAttrGo, SubStringEndBr(valt));
    }
    private void InitMyth()
    {
        if (_pGoodsInfo != null)
        {
            // Config star 4 or higher with a non-empty ex_att_2 shows a single line with key
            // ex_att_2[0] and value ex_att_2[1] + ex_att_2[2] * player level. For example, 100 + 5
            // * 60 gives 400. The value is displayed but not added to attrDic.
            var cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(_pGoodsInfo.goodsId);
            if (cfg.star[0] >= 4 && cfg.ex_att_2.Length > 0)
            {
                mythGo.SetActive(true);
                NGUITools.FindInChild<UILabel>(mythGo, "0").text = "[e1513b]神话装备专属：" +
                                                                    PlayerConst.getPropertyNameById(
                                                                        (PropertyConst)(int)cfg.ex_att_2[0], false) +
                                                                    "[4e9c5f]+" +
                                                                    VoUtils.GetAttr(cfg.ex_att_2[1] +
                                                                                    cfg.ex_att_2[2]*(ulong)MeVo.instance.Level,
                                                                        cfg.ex_att_2[0]);
            }
            else
            {
                mythGo.SetActive(false);
            }
        }
        vp_Timer.In(0, delegate { table.Reposition(); });
    }
    private void InitMaxStar()
    {
        if (_pGoodsInfo != null)
        {
            // Only config star 5 shows this line. It uses the same base plus per-level formula on
            // ex_att, and the value is not added to attrDic either.
            var cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(_pGoodsInfo.goodsId);
            if (cfg.star[0] == 5)
            {
                maxStarGo.SetActive(true);
                NGUITools.FindInChild<UILabel>(maxStarGo, "0").text = "[e1513b]5星神装专属：" +
                                                                    PlayerConst.getPropertyNameById(
                                                                        (PropertyConst)(int)cfg.ex_att[0], false) +
                                                                    "[4e9c5f]+" +
                                                                    VoUtils.GetAttr(cfg.ex_att[1] + cfg.ex_att[2] *
                                                                        (ulong)MeVo.instance.Level,cfg.ex_att[0]);
            }
            else
            {
                maxStarGo.SetActive(false);
            }
        }
        vp_Timer.In(0, delegate { table.Reposition(); });
    }
    

    private void UpdateAuctionTime()
    {
        if (isAuction == true)
        {
            // The remaining seconds are canAuction minus server time. While the result is
            // positive, the countdown is shown as days, hours, minutes and seconds.
            if ((long)_pGoodsInfo.canAuction - ServerTime.Instance.Timestamp > 0)
            {
                AuctionDescGo.SetActive(true);
                AuctionTime.text = TimeUtil.GetTimeDdHhmmss(_pGoodsInfo.canAuction - ServerTime.Instance.Timestamp) + "\n";

            }
            else
            {
                // Once time has run out, the stored timestamp and the flag are cleared so the
                // check does not fire again. The buttons are rebuilt, which can reveal the equip
                // button, and the table is laid out again.
                _pGoodsInfo.canAuction = 0;
                isAuction = false;
                AuctionDescGo.SetActive(false);
                UpdateBtnGroup();
                vp_Timer.In(0f, delegate
                {
                    table.Reposition();
                });
            }
        }
    }

    /// <summary>
    /// 附加属性
    /// </summary>
    private void InitAttachMagic()
    {
        // There are five slot labels, and config star[0] decides how many show. For example, star
        // 3 shows labels 0 to 2 and hides 3 and 4.
        int totalNum = 5;
        if (_pGoodsInfo != null)
        {
            var cfg = BaseDataMgr.instance.GetDataById<SysEquipVo>(_pGoodsInfo.goodsId);
            var starNum = (int)cfg.star[0];
            // Prefers GoodsMode's live copy of the record when it holds this instance id, so the
            // polish data is the latest one.
            if (Singleton<GoodsMode>.Instance.AllDic.ContainsKey(_pGoodsInfo.id))
            {
                polishAttrs = Singleton<GoodsMode>.Instance.AllDic[_pGoodsInfo.id].equip[0].polishAttrs;
            }
            else
            {
                polishAttrs = _pGoodsInfo.equip[0].polishAttrs;
            }
            // Sorts in place by slot. GetCurSlot reads the same list from the same source, so its
            // index i gives the i-th lowest slot.
            polishAttrs.Sort((PPolish a, PPolish b) =>
            {
                return a.slot - b.slot;
            });
            // With no stars, the section and the xilian flag are both turned off before any label
            // is touched.
            if (starNum <= 0)
            {
                xiLianAttrGo.SetActive(false);
                xilian = false;
                return;
            }
            // Keeps the slot cursor between 1 and the number of polish attributes. With an empty
            // list it drops to 0.
            if (xilianindex > polishAttrs.Count)
            {
                xilianindex = polishAttrs.Count;
            }
            else if (xilianindex < 1)
            {
                xilianindex = 1;
            }
            string valt = string.Empty;
            for (int i = 0; i < totalNum; i++)
            {
                var attrUILabel = NGUITools.FindInChild<UILabel>(xiLianAttrGo, "Attrs/" + i);
                var slotAttribute = GetCurSlot(i);
                if (i >= starNum)
                {
                    NGUITools.SetActive(attrUILabel, false);
                    continue;
                }
                else
                {
                    NGUITools.SetActive(attrUILabel, true);
                }
                if (slotAttribute != null)
                {
                    // A filled slot adds its value to attrDic and is tinted by AttachMagicMode for
                    // its term and grade. "(MAX)" is appended once the value reaches the grade
                    // maximum, and every closing colour tag is removed.
                    VoUtils.MergeAttrByKeyVal(slotAttribute.attrKey, slotAttribute.attrVal, attrDic);
                    uint attrAttrMax = Singleton<AttachMagicMode>.Instance.GetMax(slotAttribute.attrId, cfg.grade);
                    if (VoUtils.IsPercent((PropertyConst)(int)slotAttribute.attrKey))
                    {
                        valt = string.Format(Singleton<AttachMagicMode>.Instance.GetAttrColor(slotAttribute.attrId,slotAttribute.attrKey, slotAttribute.attrVal,cfg.grade),
                            PlayerConst.getPropertyNameById((PropertyConst)(int)slotAttribute.attrKey, false) + ":" + VoUtils.GetAttr(slotAttribute.attrVal, 0));
                    }
                    else
                    {
                        valt = string.Format(Singleton<AttachMagicMode>.Instance.GetAttrColor(slotAttribute.attrId, slotAttribute.attrKey, slotAttribute.attrVal, cfg.grade),
                            PlayerConst.getPropertyNameById((PropertyConst)(int)slotAttribute.attrKey, false) + ":" + slotAttribute.attrVal);
                    }
                    bool isAttrMax = slotAttribute.attrVal >= attrAttrMax;
                    valt += isAttrMax ? "(MAX)" : string.Empty;
                    valt = valt.Replace("[-]", string.Empty);
                    attrUILabel.text = valt;
                }
                else
                {
                    // An empty slot on a first-pay equip shows the job's preset term for this
                    // slot. When the min and max differ it shows them as "min-max"; when they are
                    // equal it shows the single value with "(MAX)".
                    if (Singleton<GoodsMode>.Instance.IsFristPayEquip(_pGoodsInfo.goodsId))
                    {
                        var firstPayAttrId = Singleton<GoodsMode>.Instance.GetFristPayEquipAttr(MeVo.instance.job, i);
                        SysPolishTerm cfgs = BaseDataMgr.instance.GetDataById<SysPolishTerm>(firstPayAttrId);
                        if (cfgs != null)
                        {
                            uint[] attr = GetAtrr(cfgs, VoUtils.GetEquiptVo(_pGoodsInfo).grade);
                            if (attr != null)
                            {
                                if (VoUtils.IsPercent((PropertyConst)(int)cfgs.attr))
                                {
                                    if (attr[0] != attr[1])
                                    {
                                        valt = string.Format(Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id,cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}-{2}", cfgs.name, VoUtils.GetAttr(attr[0], 0), VoUtils.GetAttr(attr[1], 0)));
                                    }
                                    else
                                    {
                                        valt = string.Format(Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id, cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}{2}", cfgs.name, VoUtils.GetAttr(attr[0], 0), "(MAX)"));
                                    }
                                }
                                else
                                {
                                    if (attr[0] != attr[1])
                                    {
                                        valt = string.Format(Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id,cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}-{2}", cfgs.name, attr[0], attr[1]));
                                    }
                                    else
                                    {
                                        valt = string.Format(Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id, cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}{2}", cfgs.name, attr[0], "(MAX)"));
                                    }
                                }
                                attrUILabel.text = valt;
                            }
                            else
                            {
                                // When the grade has no value range, or the term is missing, the
                                // slot shows the localized placeholder instead.
                                attrUILabel.text = "[d248fa]获得后随机生成\n";
                            }
                        }
                        else
                        {
                            attrUILabel.text = "[d248fa]获得后随机生成\n";
                        }
                    }
                    else if (Singleton<GoodsMode>.Instance.IsFalseGoldEquip(_pGoodsInfo))
                    {
                        var firstPayAttrId = Singleton<GoodsMode>.Instance.GetGoldEquipAttr(MeVo.instance.job, i);
                        SysPolishTerm cfgs = BaseDataMgr.instance.GetDataById<SysPolishTerm>(firstPayAttrId);
                        if (cfgs != null)
                        {
                            uint[] attr = GetAtrr(cfgs, VoUtils.GetEquiptVo(_pGoodsInfo).grade);
                            if (attr != null)
                            {
                                if (VoUtils.IsPercent((PropertyConst)(int)cfgs.attr))
                                {
                                    if (attr[0] != attr[1])
                                    {
                                        valt = String.Format(
                                            Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id, cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}-{2}", cfgs.name, VoUtils.GetAttr(attr[0], 0), VoUtils.GetAttr(attr[1], 0)));
                                    }
                                    else
                                    {
                                        valt = string.Format(
                                            Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id, cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}{2}", cfgs.name, VoUtils.GetAttr(attr[0], 0), "(MAX)"));
                                    }
                                }
                                else
                                {
                                    if (attr[0] != attr[1])
                                    {
                                        valt = String.Format(
                                            Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id, cfgs.attr, attr[1], cfg.grade),
                                            string.Format("{0}:{1}-{2}", cfgs.name, attr[0], attr[1]));
                                    }
                                    else
                                    {
                                        valt = string.Format(
                                            Singleton<AttachMagicMode>.Instance.GetAttrColor(cfgs.id, cfgs.attr, attr[1], cfg.grade),
                                             string.Format("{0}:{1}{2}", cfgs.name, attr[0], "(MAX)"));
                                    }
                                }
                                attrUILabel.text = valt;
                            }
                            else
                            {
                                attrUILabel.text = "[d248fa]获得后随机生成\n";
                            }
                        }
                        else
                        {
                            attrUILabel.text = "[d248fa]获得后随机生成\n";
                        }
                    }
                    else
                    {
                        attrUILabel.text = "[d248fa]获得后随机生成\n";
                    }
                }
            }
            // At this point starNum is always positive, because zero or less returned earlier, so
            // xilian ends up true.
            if (starNum <= 0)
            {
                xiLianAttrGo.SetActive(false);
                xilian = false;
            }
            else
            {
                xilian = true;
            }
        }
        vp_Timer.In(0, delegate { table.Reposition(); });
    }

    private uint[] GetAtrr(SysPolishTerm cfg, int grade)
    {
        // Grades 4 to 10 map to the term's value4 to value10 arrays, which InitAttachMagic reads
        // as a [min, max] pair. Any other grade returns null, and the slot shows the placeholder.
        if (grade == 4) return cfg.value4;
        else if (grade == 5) return cfg.value5;
        else if (grade == 6) return cfg.value6;
        else if (grade == 7) return cfg.value7;
        else if (grade == 8) return cfg.value8;
        else if (grade == 9) return cfg.value9;
        else if (grade == 10) return cfg.value10;
        return null;
    }

    private string AddColorWithContent(string content, uint index)
    {
        string format = string.Empty;

        // Indexes above 4 wrap around using modulo 4, so 5 becomes 1. Index 0, or a multiple of 4
        // above 4 such as 8, leaves the format empty, and the result is an empty string.
        if (index > 4)
        {
            index = index % 4;
        }
        switch (index)
        {
            case 1:
                format = "[ff8400]{0}[-]";
                break;
            case 2:
                format = "[fe0000]{0}[-]";
                break;
            case 3:
                format = "[15B218]{0}[-]";
                break;
            case 4:
                format = "[007dfc]{0}[-]";
                break;
            default:
                break;
        }
        return string.Format(format, content);
    }

    private PPolish GetCurSlot(int index)
    {
        PGoods g;
        // Uses the same source as InitAttachMagic: GoodsMode's copy when it exists, otherwise the
        // shown record. It returns null past the end of the polish list.
        if (Singleton<GoodsMode>.Instance.AllDic.ContainsKey(_pGoodsInfo.id))
        {
            g = Singleton<GoodsMode>.Instance.AllDic[_pGoodsInfo.id];
        }
        else
        {
            g = _pGoodsInfo;
        }
        if (index < g.equip[0].polishAttrs.Count) return g.equip[0].polishAttrs[index];
        return null;
    }

    private void AddSlot(string str)
    {
        // "left" moves the cursor back one slot and any other string moves it forward.
        // InitAttachMagic clamps it to the range of the list.
        if (str == "left")
        {
            xilianindex -= 1;
        }
        else
        {
            xilianindex += 1;
        }
    }

    private string GetPropertyString(uint id)
    {
        // Returns a single space whatever id it is given.
        return " ";
    }

    /// <summary>
    /// 初始化 装备技能 属性
    /// </summary>
    private void InitEquipSkill()
    {
        if (_pGoodsInfo != null)
        {
            // The flag is reset on each build. A skill id above 0 shows the description from that
            // skill's base config.
            HaveEquiptSkill = false;
            uint skillID = VoUtils.GetEquiptSkillID(_pGoodsInfo);
            if (skillID > 0)
            {
                HaveEquiptSkill = true;
                equipSkillGo.SetActive(true);
                SysSkillBaseVo skillBase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillID);
                NGUITools.FindInChild<UILabel>(equipSkillGo, "lab_value").text = skillBase.desc;
            }
            else
            {
                equipSkillGo.SetActive(false);
            }
        }
    }

    private void InitLuckAttr()
    {
        // Only the slot with pos 1 and known slot info shows a luck section, with the slot's luck
        // byte as the value.
        bool isLuck = _equipPos != null && _equipPos.pos == 1;
        if (isLuck)
        {
            byte luck = _equipPos.luck;
            string value_str = ColorConst.Color2Text(LanguageManager.GetWord("EquiptTipsView_6200")) + string.Format("[FED600]{0}[-]\n", luck.ToString());           //幸运值显示
            SetAttrValue(luckAttrGo, value_str, string.Empty);
        }
        luckAttrGo.SetActive(isLuck);
    }

    /// <summary>
    /// 设置属性显示
    /// </summary>
    /// <param name="go"></param>
    /// <param name="labt"></param>
    /// <param name="valt"></param>
    private void SetAttrValue(GameObject go, string labt, string valt, string title = "")
    {
        // Two-column form: the name column goes in "lab" and the value column in "value", and the
        // single-text "lab_value" label is hidden.
        var lb_value = NGUITools.FindInChild<UILabel>(go, "value");
        var lb = NGUITools.FindInChild<UILabel>(go, "lab");
        var lb_v = NGUITools.FindInChild<UILabel>(go, "lab_value");
        lb_value.gameObject.SetActive(true);
        lb.gameObject.SetActive(true);
        lb_v.gameObject.SetActive(false);
        lb.text = labt;
        lb_value.text = valt;
        if (!string.IsNullOrEmpty(title))
        {
            var titleUILable = NGUITools.FindInChild<UILabel>(go, "title");
            if (titleUILable != null)
            {
                titleUILable.text = title;
            }
        }
        // Wings, amulets and marriage rings force a fixed set of sections on or off whatever the
        // go argument is. For every other type, go is shown when either column has text.
        if (_equipVo.type == (int)GoodsConst.EquipType.Wing || _equipVo.type == (int)GoodsConst.EquipType.Amulet)
        {
            baseAttrGo.SetActive(true);
            refineAttrGo.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
            m_forgeAttrObj.SetActive(false);
        }
        else if (_equipVo.type == (int)GoodsConst.EquipType.Marry_Ring)
        {
            baseAttrGo.SetActive(true);
            specialAttrGo.SetActive(true);
            refineAttrGo.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
            m_forgeAttrObj.SetActive(false);
        }
        else
        {
            go.SetActive(!string.IsNullOrEmpty(valt) || !string.IsNullOrEmpty(labt));
        }
    }

    /// <summary>
    /// 设置属性显示
    /// </summary>
    /// <param name="go"></param>
    /// <param name="value"></param>
    private void SetAttrValue(GameObject go, string value, string title = "")
    {
        // Single-text form: only "lab_value" is shown, and for ordinary types go is visible only
        // when value is non-empty.
        var lb_value = NGUITools.FindInChild<UILabel>(go, "value");
        var lb = NGUITools.FindInChild<UILabel>(go, "lab");
        var lb_v = NGUITools.FindInChild<UILabel>(go, "lab_value");
        lb_value.gameObject.SetActive(false);
        lb.gameObject.SetActive(false);
        lb_v.gameObject.SetActive(true);
        lb_v.text = value;
        if (!string.IsNullOrEmpty(title))
        {
            var titleUILable = NGUITools.FindInChild<UILabel>(go, "title");
            if (titleUILable != null)
            {
                titleUILable.text = title;
            }
        }
        if (_equipVo.type == (int)GoodsConst.EquipType.Wing || _equipVo.type == (int)GoodsConst.EquipType.Amulet)
        {
            baseAttrGo.SetActive(true);
            refineAttrGo.SetActive(false);
            m_forgeAttrObj.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
        }
        else if (_equipVo.type == (int)GoodsConst.EquipType.Marry_Ring)
        {
            baseAttrGo.SetActive(true);
            specialAttrGo.SetActive(true);
            refineAttrGo.SetActive(false);
            strengthenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
            m_forgeAttrObj.SetActive(false);
        }
        else
        {
            go.SetActive(!string.IsNullOrEmpty(value));
        }
    }

    private string SubStringEndBr(string str)
    {
        // Drops a single trailing line break. "a\n" becomes "a", but a lone "\n" is returned
        // unchanged because its length is 1.
        if (!string.IsNullOrEmpty(str) && str.Length > 1)
        {
            if (str[str.Length - 1].Equals('\n'))
            {
                return str.Substring(0, str.Length - 1);
            }
        }
        return str;
    }

    #endregion

    public void OpenViewByVo(PGoods equip, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule, float posX = 0, float posY = 0, ulong roleId = 0, bool isChatShow = false, PEquipPos equipPos = null, EquipCompare compare = EquipCompare.None, byte set=0)
    {
        // Reopening while visible first runs ClearData. That also drops any openCallBack assigned
        // before this call.
        if (IsOpened)
        {
            ClearData();
        }

        EquipmentSuit = set;
        comparePos = compare;
        this.popupRule = rule;
        _pGoodsInfo = equip;
        _equipPos = equipPos;
        // Without slot info, the equipment list and the bag compare layout take it from the
        // player's equipped slot for the record's equip pos. Other states keep it null.
        if (_equipPos == null && equip.equip.Count > 0)
        {
            //如果比较界面，则取主装备
            //如果装备栏，使用装备stren
            if (state == EquiptTipsState.EquipListShow || state == EquiptTipsState.BagShowCompare)
            {
                _equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equip.equip[0].pos);
            }
        }
        _goodsId = _pGoodsInfo.goodsId;
        State = state;
        this.roleId = roleId;
        this.isChatShow = isChatShow;
        SetClickWorldPos(posX, posY);
        this.bind = equip.bind;
        // The equipped check and the auction flag are both taken before OpenView, because the
        // after-open work reads them.
        isEquiped = Singleton<RoleMode>.Instance.getEquipById(_pGoodsInfo.id) != null;
        isAuction = ((long)_pGoodsInfo.canAuction - ServerTime.Instance.Timestamp > 0) && !isEquiped;
        OpenView();
    }

    public void SetBind(byte bind)
    {
        // Also updates the item container when one is set. bindLabel itself is refreshed only on
        // the next open.
        this.bind = bind;
        if (equiptIc != null)
        {
            equiptIc.SetBind(bind);
        }
    }

    public void OpenViewById(uint goodsId, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule, float posX = 0, float posY = 0, PEquipPos equipPos = null, bool isSource = false)
    {
        // isSource is set before opening so SelfAdaptive can apply the left offset. The record is
        // built from the config id, with no role id and no chat flag.
        this.isSource = isSource;
        _pGoodsInfo = GoodsConst.BuildEquipPGoodsInfo(goodsId);
        OpenViewByVo(_pGoodsInfo, state, rule, posX, posY, 0, false, equipPos);
    }

    public override float GetPanelWidth()
    {
        return spr_background.width;
    }

    public override float GetPanelHeight()
    {
        // Reports the background height plus 50 as the panel height.
        return spr_background.height + 50;
    }

    private void OnAuctionBtnClick(GameObject go)
    {
        // Opens the auction sell tips with the config id, the instance id and the record, in the
        // On operation.
        Singleton<AuctionSellTipsView>.Instance.Open(this._pGoodsInfo.goodsId, this._pGoodsInfo.id, this._pGoodsInfo, AuctionMode.Opr.On);
    }

    private void OnEquipUnDressBtnClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            // Asks to take the item off the player's current equipment set and then closes the
            // tip.
            Singleton<Equip1Control>.Instance.requestTakeOffEquip(_pGoodsInfo.id, Singleton<RoleMode>.Instance.curSet);
            CloseView();
        }
    }
    /// <summary>
    /// Time of the last countdown refresh in Update.
    /// </summary>
    private float timer;
    private void OnEquipBtnClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            // Items that pass BindTipsShow go through a confirm dialog that shows the cost from
            // price record 4906. On OK, a smelt-appraise request is sent. The id is copied first
            // because closing runs ClearData and sets _pGoodsInfo to null.
            if (GoodsConst.BindTipsShow(_pGoodsInfo))
            {
                uint id = _pGoodsInfo.id;
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("EquiptTipsView_6400"), GoodsConst.GetCostType(BaseDataMgr.instance.GetDataById<SysPriceVo>(4906))), "OK_CANCEL",
                    delegate()
                    {
                        Singleton<Equip1Control>.Instance.requestSmeltAppraise(id, Singleton<GoodsMode>.Instance.GOODS_REPOS);
                        CloseView();
                    });
            }
            else
            {
                // All other items are sent straight to be put on from the bag, in the current
                // equipment set.
                Singleton<Equip1Control>.Instance.requestTakeOnEquip(_pGoodsInfo, Singleton<GoodsMode>.Instance.GOODS_REPOS, Singleton<RoleMode>.Instance.curSet);
                CloseView();
            }
        }
    }

    private void OnStrengBtnClick(GameObject go)
    {
        ViewManager.CloseAllView();
        // Closes every view, preselects this item's pos in the simple equipment list and then
        // opens guide 2 with the equipment config.
        Singleton<SimpleEquipList>.Instance.preSelectPos = this._equipVo.pos;
        UIGuideConst.openByUIGuideID(2, this._equipVo);
    }

    private void OnTrain(GameObject go)
    {
    }

    /// <summary>
    /// 显示装备
    /// </summary>
    /// <param name="go"></param>
    private void OnShowEquip(GameObject go)
    {
        // Members of a guild choose between world and guild chat in a dialog. Everyone else shows
        // the item in world chat straight away.
        var goodsId = _pGoodsInfo.id;
        var unionId = MeVo.instance.guildId;
        if (unionId > 0)
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), "SELECT_ONE",
                delegate { Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World); },
                LanguageManager.GetWord("TrumpInfoView_1900"),
                delegate { Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.Guild); },
                LanguageManager.GetWord("TrumpInfoView_1800"));
        }
        else
        {
            Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World);
        }
    }

    /// <summary>
    /// 点赞
    /// </summary>
    /// <param name="go"></param>
    private void OnPraiseClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            // A tip opened with no role id is treated as the player's own, and the filled id stays
            // until ClearData.
            if (roleId == 0)
            {
                roleId = MeVo.instance.Id;
            }
            Singleton<ChatControl>.Instance.ReqParise(roleId, 1, _pGoodsInfo.id);
        }
    }

    public override void CancelUpdateHandler()
    {
        // Removes exactly the two handlers that RegisterUpdateHandler adds.
        Singleton<ChatMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        Singleton<GoodsMode>.Instance.dataUpdated -= GoodsUpdate;
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<ChatMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        Singleton<GoodsMode>.Instance.dataUpdated += GoodsUpdate;
    }


    private void GoodsUpdate(object sender, int code)
    {
        // Reacts only to the equip fight update and refreshes the score label.
        if (code == Singleton<GoodsMode>.Instance.UPDATE_EQUIP_FIGHT)
            UpdateFightInfo();
    }

    private void DataHandlerParm(object sender, int code, object param)
    {
        // For the two praise codes, param must be a uint[] with at least two entries. Only entries
        // whose first element is 1 are handled.
        uint[] data = param as uint[];
        if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE2 && data[0] == 1)
        {
            // UPDATE_PRAISE2 shows the record's cached praise plus one, while UPDATE_PRAISE reads
            // a fresh record for that id. Both apply only when the id matches the shown item.
            if (_pGoodsInfo.id == data[1])
            {
                lab_Prasie.text = (_pGoodsInfo.praise + 1) + "";
            }
        }
        else if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE && data[0] == 1)
        {
            PGoods pGoodsInfo = GoodsConst.GetEquipPGoodsInfoById(data[1]);
            if (_pGoodsInfo.id == data[1])
            {
                lab_Prasie.text = (pGoodsInfo.praise) + "";
            }
        }
    }

    /// <summary>
    /// Optional hook that HandleAfterOpenView runs once per open and then clears.
    /// </summary>
    public System.Action openCallBack;
    private EffectControler TipsEffect;

    /// <summary>
    /// Called after Destroy on a private instance: the tips effect went with the object, so its
    /// reference and colour are forgotten and a later open builds it again.
    /// </summary>
    public void DestoryHelp()
    {
        TipsEffect = null;
        curEquipColor = -1;
    }

    protected override void HandleBeforeCloseView()
    {
        // Close resets the source flag and the per-open fields. _equipVo, _equipPos and attrDic
        // stay until the next open replaces them.
        isSource = false;
        ClearData();
    }

    private void ClearData()
    {
        openCallBack = null;
        isChatShow = false;
        roleId = 0;
        _goodsId = 0;
        _pGoodsInfo = null;
        State = EquiptTipsState.NoBtns;
    }

    private void InitRefineStar()
    {
        // Applies only to common, non-wing items with pos above 0 and known slot info.
        bool isRefine = (_pGoodsInfo.equip[0].pos > 0 && GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0]) && _equipVo.type != (int)GoodsConst.EquipType.Wing);
        if (!isRefine) return;

        if (_equipPos == null) return;
        // Lit stars are the refine count modulo 12. For example, refine 15 lights 3, and index i
        // shows "star02" when it is below that count and "star01" otherwise.
        int shine = _equipPos.refine % 12;
        if (shine == 0 && _equipPos.refine * 12 < _equipPos.refine)
        {
            shine = 12;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            if (shine <= i)
            {
                Stars[i].spriteName = "star01";
            }
            else
            {
                Stars[i].spriteName = "star02";
            }
        }
    }

    /// <summary>
    /// Set by OpenViewById and cleared before close. SelfAdaptive reads it.
    /// </summary>
    private bool isSource = false;

    /// <summary>
    /// Polish slot cursor, moved by AddSlot and clamped in InitAttachMagic.
    /// </summary>
    int xilianindex = 1;

    /// <summary>
    /// Set by InitAttachMagic and cleared on the ring path. InitAttr reads it to decide whether to
    /// reopen the polish section.
    /// </summary>
    bool xilian = true;

    void moveUIlabel(bool isMove)
    {
        // true lifts each label to 10 units above the recorded lab_lv height, and false puts it
        // back at that height. x is kept and z is set to 0.
        if (isMove == true)
        {
            for (int i = 0; i < needMoveLableArray.Length; i++)
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(needMoveLableArray[i].transform.localPosition.x, needMovePiont.y + 10f, 0);
            }
        }
        else
        {
            for (int i = 0; i < needMoveLableArray.Length; i++)
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(needMoveLableArray[i].transform.localPosition.x, needMovePiont.y, 0);
            }
        }
    }

    private ulong roleId;
    private bool isChatShow;

    protected override void AddOpenTween()
    {
        // The open tween is the alpha tween CommonMode builds for this view's object.
        showTween = Singleton<CommonMode>.Instance.GetOpenViewAlphaTween(gameObject);
    }

    #region 关闭按钮

    public override void CloseView()
    {
        // In the bag compare layout, closing goes through the compare view. BaseCloseView skips
        // that routing.
        if (this.State == EquiptTipsState.BagShowCompare)
        {
            Singleton<EquiptTipsCompareView>.Instance.CloseView();
        }
        else
        { 
            base.CloseView();
        }
    }

    public void OnCloseView(GameObject go)
    {
        // The close button follows the same routing as CloseView.
        if (this.State == EquiptTipsState.BagShowCompare)
        {
            Singleton<EquiptTipsCompareView>.Instance.CloseView();
        }
        else
        { 
            base.CloseView();
        }
    }

    public void BaseCloseView()
    {
        // Closes this tip directly, whatever the state is.
        base.CloseView();
    }

    #endregion

    protected virtual void SetToLayerTopUI()
    {
        // Moves this view and its children onto the "TopUI" layer. SetToLayerViewport moves them
        // onto "Viewport".
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
    }

    public void SetToLayerViewport()
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
    }

}
