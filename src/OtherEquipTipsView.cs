/*
 * Shows a tip panel for one wing or blood equipment item, picked by casting the item's config type
 * to TipsType. OpenView stores the item, button state and auction flag and then opens the view.
 * HandleAfterOpenView fills the header, base attributes, suit section, special attributes and
 * auction countdown, then styles the background by item colour. The buttons send put-on or
 * take-off requests to the wing or blood controller, chosen by TipsType, or open the auction sell
 * panel. A global click handler closes the panel when a click lands outside it, and Update
 * refreshes the auction countdown about once a second.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.Blood;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Guide;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// XLua hotfix attribute in stateless mode, so the class's methods can be patched from Lua at
/// runtime.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class OtherEquipTipsView : BaseView<OtherEquipTipsView>
{
    private Button btn_close;
    private Button btn_use;
    private Button btn_unUse;
    private Button btn_auction;
    private UILabel name;
    private UILabel pos;
    private UILabel grade;
    private UILabel lvl;
    private UILabel fightPoint;
    private UILabel equipNeed;
    private UILabel baseattr;
    /// <summary>
    /// Each special attribute slot is a container plus a title label and a value label; ShowSpeAttr
    /// hides the container when that slot has no attributes.
    /// </summary>
    private GameObject go_spe_attr_1;
    private UILabel lab_title_spe_1;
    private UILabel lab_attr_spe_1;
    private GameObject go_spe_attr_2;
    private UILabel lab_title_spe_2;
    private UILabel lab_attr_spe_2;

    private GameObject go_spe_attr_3;
    private UILabel lab_title_spe_3;
    private UILabel lab_attr_spe_3;

    private UISprite touxiang;

    /// <summary>
    /// Reset to its top position every time the view opens.
    /// </summary>
    public UIScrollView scrollView;

    private UITable table;

    /// <summary>
    /// The item instance being shown; every Init step reads it, so OpenView must set it before the
    /// view opens.
    /// </summary>
    private PGoods pgoods;
    /// <summary>
    /// Static config for pgoods, loaded in InitInfo; InitSuitAttr, the suit methods and
    /// UpdateItemFloorAndBox read it afterwards.
    /// </summary>
    private SysEquipVo Equipvo;

    private GameObject ForgeGo;
    /// <summary>
    /// True only for the BagShow and BagShowCompare states; together with canAuction it decides
    /// whether the use and auction buttons are shown.
    /// </summary>
    private bool IsButtonTrue;

    private EquiptTipsState CurState;

    /// <summary>
    /// True while the item's auction timestamp is still in the future. It hides the use and
    /// take-off buttons and shows the auction button, and UpdateAuctionTime clears it once the time
    /// has run out.
    /// </summary>
    private bool canAuction;

    /// <summary>
    /// These values match the equipment config's type field, so OpenView casts that field straight
    /// to this enum; any other type matches no case in the switches below.
    /// </summary>
    public enum TipsType
    {
        Wing = 7,
        Blood = 8
    }
    private TipsType CurTipsType = TipsType.Wing;

    /// <summary>
    /// Number of attribute rows written by the latest suit-attribute fill; ShowWingSuit uses it to
    /// push later suit blocks further down.
    /// </summary>
    private int previous;

    /// <summary>
    /// Cached by updateNeed; ShowWingSuit reads it to count active suit pieces, so updateNeed has
    /// to run first.
    /// </summary>
    private WingInfoMsg_51_1 winginfo;

    private GameObject AuctionDescGo;
    private UILabel AuctionTime;

    public override bool isDestroy { get { return true; } }
    public override string url { get { return "UI/Tips/OtherEquipTipsView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
    public override bool IsAdaptive { get { return true; } }

    /// <summary>
    /// When set, the panel sits 200 units left and has no close button; it is reset on close so the
    /// next open defaults to centred.
    /// </summary>
    private bool isSource;
    private UISprite Bg_Floor;
    private UISprite Bg_Box;

    /// <summary>
    /// Every field is set before base.OpenView, because the opening steps read them. Example:
    /// canAuction 1000 and a server timestamp of 900 leave 100 &gt; 0, so the auction flag is true.
    /// </summary>
    public void OpenView(PGoods pgoods, EquiptTipsState state = EquiptTipsState.NoBtns, bool isSource = false)
    {
        this.isSource = isSource;
        IsButtonTrue = state == EquiptTipsState.BagShow || state == EquiptTipsState.BagShowCompare;
        CurState = state;
        this.pgoods = pgoods;
        CurTipsType = (TipsType)VoUtils.GetEquiptVo(pgoods).type;
        canAuction = (pgoods.canAuction - ServerTime.Instance.Timestamp) > 0;
        base.OpenView();
    }
    /// <summary>
    /// Resolves child widgets by hierarchy path and wires the button callbacks; a renamed prefab
    /// node would break the matching lookup.
    /// </summary>
    protected override void Init()
    {
        Bg_Floor = FindInChild<UISprite>("Floor");
        Bg_Box = FindInChild<UISprite>("Box");
        btn_close = FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;

        name = FindInChild<UILabel>("touxiang/skillname");
        touxiang = FindInChild<UISprite>("touxiang");
        fightPoint = FindInChild<UILabel>("touxiang/fightPoint");

        //操作按钮
        btn_use = FindInChild<Button>("Grid/use");
        btn_use.onClick = OnUseClick;
        btn_unUse = FindInChild<Button>("Grid/unUse");
        btn_unUse.onClick = OnUnUseBtnClick;
        btn_auction = FindInChild<Button>("Grid/auction");
        btn_auction.onClick = OnAuctionClick;

        scrollView = FindInChild<UIScrollView>("panel");
        table = FindInChild<UITable>("panel/table");
        pos = FindInChild<UILabel>("panel/table/info/pos");
        grade = FindInChild<UILabel>("panel/table/info/grade");
        lvl = FindInChild<UILabel>("panel/table/info/lvl");
        equipNeed = FindInChild<UILabel>("panel/table/info/EquipNeed");
        baseattr = FindInChild<UILabel>("panel/table/baseattr/lab_value");

        go_spe_attr_1 = FindChild("panel/table/go_spe_attr_1");
        lab_title_spe_1 = FindInChild<UILabel>("panel/table/go_spe_attr_1/lab_title");
        lab_attr_spe_1 = FindInChild<UILabel>("panel/table/go_spe_attr_1/lab_value");

        go_spe_attr_2 = FindChild("panel/table/go_spe_attr_2");
        lab_title_spe_2 = FindInChild<UILabel>("panel/table/go_spe_attr_2/lab_title");
        lab_attr_spe_2 = FindInChild<UILabel>("panel/table/go_spe_attr_2/lab_value");

        go_spe_attr_3 = FindChild("panel/table/go_spe_attr_3");
        lab_title_spe_3 = FindInChild<UILabel>("panel/table/go_spe_attr_3/lab_title");
        lab_attr_spe_3 = FindInChild<UILabel>("panel/table/go_spe_attr_3/lab_value");

        ForgeGo = FindChild("panel/table/forgeAttr");

        AuctionDescGo = FindChild("panel/table/AuctionDesc");
        // Kept hidden until UpdateAuctionTime finds time left on the auction lock.
        AuctionDescGo.SetActive(false);
        AuctionTime = AuctionDescGo.FindInChild<UILabel>("time");

        // Template and table used by ShowBloodSuit, and the wing suit container used by
        // InitSuitAttr.
        temp_suit = FindChild("panel/table/forgeAttr/temp_suit");
        tab_suit = FindInChild<UITable>("panel/table/forgeAttr/bloodsuit");
        lab_suitPos = FindInChild<UILabel>("panel/table/forgeAttr/bloodsuit/lab_pos");

        go_suit = FindChild("panel/table/forgeAttr/suit");
        
    }

    /// <summary>
    /// Picks floor and box sprites by item colour and loads a colour-based effect asynchronously.
    /// The callback parents the effect under the floor sprite at a fixed offset.
    /// </summary>
    private void UpdateItemFloorAndBox()
    {
        Bg_Floor.spriteName = GoodsConst.GetTipsFloor(Equipvo.color);
        Bg_Box.spriteName = GoodsConst.GetTipsBox(Equipvo.color);
        EffectMgr.Instance.CreateUIEffect(GoodsConst.GetTipsEffectId(Equipvo.color).ToString(), Vector3.zero, null, false, delegate (GameObject obj)
        {
            Assets.Scripts.com.game.module.effect.EffectDepth depth = obj.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>();
            tipsEffect = obj.GetComponent<EffectControler>();
            // The view may have been destroyed before the effect finished loading; Unity's null
            // test on the destroyed sprite catches this, and the effect is cleared instead of
            // attached.
            if (!Bg_Floor)
            {
                tipsEffect.Clear(true);
                return;
            }
            depth.AddLayer(Bg_Floor, "TopUI");
            tipsEffect.gameObject.transform.parent = Bg_Floor.transform;
            tipsEffect.gameObject.transform.localPosition = new Vector3(-120f, -37f, 0f);
            tipsEffect.gameObject.transform.localScale = Vector3.one;
        });            
    }

    /// <summary>
    /// A source-mode panel is shifted 200 units left with its close button hidden; otherwise it is
    /// centred.
    /// </summary>
    public override void SelfAdaptive()
    {
        if (isSource)
        {
            transform.localPosition = Vector3.left * 200;
            btn_close.gameObject.SetActive(false);
        }
        else
        {
            transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// InitInfo must run before the other steps because it loads Equipvo, which the suit section
    /// and background styling read.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        btn_close.gameObject.SetActive_EX(true);
        // Registration happens inside a coroutine that yields once, so the global click handler
        // only takes effect from a later frame.
        CoroutineManager.StartCoroutine(AddGlobalClick());
        scrollView.ResetPosition();
        InitInfo();
        InitBaseAttr();
        InitSuitAttr();
        ShowSpeAttr();
        UpdateAuctionTime();
        // A zero-delay timer repositions the table after the content is filled; the IsOpened check
        // skips this if the view closed in the meantime.
        vp_Timer.In(0f, () => { if (IsOpened) { table.Reposition(); } }, null);
        UpdateItemFloorAndBox();

    }

    protected override void HandleBeforeCloseView()
    {
        isSource = false;
        base.HandleBeforeCloseView();
    }

    /// <summary>
    /// Fills the name, grade, position, icon and button visibility; the use button needs a bag
    /// state and no active auction lock.
    /// </summary>
    private void InitInfo() 
    {
        btn_use.SetActive(IsButtonTrue && !canAuction);

        Equipvo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);
        // Prefixes the name with the colour tag for the item's quality.
        string quilty = GoodsConst.ConvertColorFormat(Equipvo.color, true);
        name.text = quilty + Equipvo.name;

        grade.text = string.Format("阶位：{0}阶", Equipvo.grade);

        
        // Cleared here so an earlier item's text does not remain; updateNeed refills it for wing
        // items.
        equipNeed.text = string.Empty;
        equipNeed.color = Color.white;

        // Shown only in a bag state while the item is still auction-locked, the opposite of the
        // use button.
        btn_auction.SetActive(IsButtonTrue && canAuction);

        // Wing items show no position or level; blood items show their slot name. In both cases
        // the take-off button needs the item to be equipped in its module and not auction-locked.
        switch (CurTipsType)
        {
            case TipsType.Wing:
                pos.text = string.Empty;
                lvl.text = string.Empty;
		        btn_unUse.gameObject.SetActive_EX(Singleton<WingMode>.Instance.IsEquiped(pgoods.id) && !canAuction);
                break;
            case TipsType.Blood:
                lvl.text = string.Empty;
                pos.text = "部位：" + VoUtils.GetEquipPosName(Equipvo.pos);
                btn_unUse.gameObject.SetActive_EX(Singleton<BloodMode>.Instance.IsEquiped(pgoods.id) && !canAuction);
                break;
        }

        touxiang.SetEquiptIcon(Equipvo.icon);
    }

    /// <summary>
    /// Builds one line per attribute with a positive value, with a white name followed by the
    /// formatted value, then trims the last newline. Example: two attributes give "A v1\nB v2\n",
    /// which trims to "A v1\nB v2". With no positive values the string stays empty, LastIndexOf
    /// returns -1, and nothing is cut.
    /// </summary>
    private void InitBaseAttr() 
    {
        var attrs = GoodsConst.GetEquipProperty(pgoods);
        string atrName = null;
        baseattr.text = string.Empty;
        string tStr = string.Empty;
        foreach (var item in attrs)
        {
            if (item.Value > 0)
            {
                atrName = PlayerConst.getPropertyNameById(item.Key);
                tStr += "[FFFFFF]" + atrName + " [-]    " + VoUtils.GetAttr((uint)item.Value, (uint)item.Key) + "\n";
            }
        }
        int index = tStr.LastIndexOf("\n");
        if (index > 0)
            tStr = tStr.Substring(0, index);
        baseattr.text = tStr;
    }

    /// <summary>
    /// Fills up to three special attribute slots, where slot n takes its attribute set from index n
    /// and its title from name1[n-1]; unlike the base block, trailing newlines are kept. It also
    /// sets the fight point.
    /// </summary>
    private void ShowSpeAttr()
    {
        string atrName = null;
        SysEquipVo sysEquipVo = BaseDataMgr.instance.getEquipVo(pgoods.goodsId);
        //第1个特殊属性
        Dictionary<PropertyConst, int> dic_Spe_Attr_1 = GoodsConst.GetEquipPropertySpe1(pgoods.goodsId, 1);
        if (dic_Spe_Attr_1 == null || dic_Spe_Attr_1.Count == 0)
        {
            go_spe_attr_1.SetActive_EX(false);
        }
        else
        {
            go_spe_attr_1.SetActive_EX(true);
            lab_title_spe_1.text = sysEquipVo.name1[0];
            lab_attr_spe_1.text = string.Empty;
            foreach (var item in dic_Spe_Attr_1)
            {
                if (item.Value > 0)
                {
                    atrName = PlayerConst.getPropertyNameById(item.Key);
                    lab_attr_spe_1.text += "[FFFFFF]" + atrName + " [-]    " + VoUtils.GetAttr((uint)item.Value, (uint)item.Key) + "\n";
                }
            }
        }

        //第2个特殊属性
        Dictionary<PropertyConst, int> dic_Spe_Attr_2 = GoodsConst.GetEquipPropertySpe1(pgoods.goodsId, 2);
        if (dic_Spe_Attr_2 == null || dic_Spe_Attr_2.Count == 0)
        {
            go_spe_attr_2.SetActive_EX(false);
        }
        else
        {
            go_spe_attr_2.SetActive_EX(true);
            lab_title_spe_2.text = sysEquipVo.name1[1];
            lab_attr_spe_2.text = string.Empty;
            foreach (var item in dic_Spe_Attr_2)
            {
                if (item.Value > 0)
                {
                    atrName = PlayerConst.getPropertyNameById(item.Key);
                    lab_attr_spe_2.text += "[FFFFFF]" + atrName + " [-]    " + VoUtils.GetAttr((uint)item.Value, (uint)item.Key) + "\n";
                }
            }
        }

        //第3个特殊属性
        Dictionary<PropertyConst, int> dic_Spe_Attr_3 = GoodsConst.GetEquipPropertySpe1(pgoods.goodsId, 3);
        if (dic_Spe_Attr_3 == null || dic_Spe_Attr_3.Count == 0)
        {
            go_spe_attr_3.SetActive_EX(false);
        }
        else
        {
            go_spe_attr_3.SetActive_EX(true);
            lab_title_spe_3.text = sysEquipVo.name1[2];
            lab_attr_spe_3.text = string.Empty;
            foreach (var item in dic_Spe_Attr_3)
            {
                if (item.Value > 0)
                {
                    atrName = PlayerConst.getPropertyNameById(item.Key);
                    lab_attr_spe_3.text += "[FFFFFF]" + atrName + " [-]    " + VoUtils.GetAttr((uint)item.Value, (uint)item.Key) + "\n";
                }
            }
        }

        // The instance's own fight point is used when it is non-zero; a zero falls back to a value
        // computed from the config id.
        uint point = 0;
        point = pgoods.equip[0].fightPoint;
        if (point == 0)
        {
            point = GoodsConst.CalcEquipFightPoint(pgoods.goodsId); 
        }
        fightPoint.text = LanguageManager.GetWord("EquiptTipsView_3900") + point;
    }

    /// <summary>
    /// Runs on open and then about once a second from Update. When the lock expires it clears
    /// canAuction and hides the countdown, so later calls do nothing. The countdown text is the
    /// remaining seconds formatted as days and time.
    /// </summary>
    private void UpdateAuctionTime()
    {
        if (canAuction)
        {
            if (pgoods.canAuction - ServerTime.Instance.Timestamp > 0)
            {
                AuctionDescGo.SetActive(true);
                AuctionTime.text = TimeUtil.GetTimeDdHhmmss(pgoods.canAuction - ServerTime.Instance.Timestamp) + "\n";
            }
            else
            {
                canAuction = false;
                AuctionDescGo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An item with suit_id 0 hides the forge and suit section; a wing item still gets its wear
    /// requirement. Otherwise the wing layout (go_suit) or the blood layout (tab_suit) is shown by
    /// type.
    /// </summary>
    private void InitSuitAttr()
    {
        if (Equipvo.suit_id == 0)
        {
            ForgeGo.SetActive(false);
            switch (CurTipsType)
            {
                case TipsType.Wing:
                    updateNeed();
                    break;
                case TipsType.Blood:
                    break;
            }
            return;
        }
        else
        {
            ForgeGo.SetActive(true);
        }
        //根据类型显示不同界面
        switch (CurTipsType)
        {
            case TipsType.Wing:
                tab_suit.SetActive(false);
                go_suit.SetActive_EX(true);
                // updateNeed must come before ShowWingSuit, because it refreshes winginfo, which
                // the suit count reads.
                updateNeed();
                ShowWingSuit();
                break;
            case TipsType.Blood:
                tab_suit.SetActive(true);
                go_suit.SetActive_EX(false);
                ShowBloodSuit();
                break;
        }
    }

    /// <summary>
    /// Writes the wing-grade requirement, green when the player's wing grade is at least the item's
    /// level, and red when it is lower or when no wing info is loaded yet.
    /// </summary>
    private void updateNeed()
    {
        winginfo = Singleton<WingMode>.Instance.winginfo;
        if (winginfo == null)
        {
            equipNeed.text = "[F0CD66]穿戴条件：[-][ff0000]羽翼达到" + Equipvo.lvl + "阶";
            return;
        }
        if (winginfo.grade >= Equipvo.lvl)
        {
            equipNeed.text = "[F0CD66]穿戴条件：[-][507314]羽翼达到" + Equipvo.lvl + "阶";
        }
        else
        {
            equipNeed.text = "[F0CD66]穿戴条件：[-][ff0000]羽翼达到" + Equipvo.lvl + "阶";
        }
    } 

    #region wing
    /// <summary>
    /// Reads up to ten suit attribute rows with ids suit_id*1000 + grade*100 + 2 + i and stops at
    /// the first missing id. Example: suit 3 at grade 2 tries 3202, 3203 and so on.
    /// </summary>
    private void ShowWingSuit()
    {
        GameObject temp = ForgeGo.FindChild("suit/0");
        GameObject go_suit = ForgeGo.FindChild("suit");
        go_suit.transform.localPosition = new Vector3(-75, -45, 0);
        for (int i = 0; i < 10; i++)
        {
            int attr_id = Equipvo.suit_id * 1000 + Equipvo.grade * 100 + 2 + i;
            SysSuitAttVo attrVo = BaseDataMgr.instance.GetDataById<SysSuitAttVo>((uint)attr_id);
            if (attrVo != null)
            {
                // A row whose child already exists is reused where it stands. A new row is cloned
                // from "suit/0" and placed at -30*i - previous*30*i; for i = 1 with previous = 2
                // that is -30 - 60 = -90.
                GameObject suiitGo = ForgeGo.FindChild("suit/" + i);
                if (suiitGo == null)
                {
                    suiitGo = NGUITools.AddChild(go_suit, temp);
                    suiitGo.name = i.ToString();
                    suiitGo.transform.localPosition = new Vector3(0, (-30) * i - (previous * 30 * i), 0);
                }
                ShowWingSuitArrt(suiitGo, attrVo, GetWingSuitNum(winginfo) ,attrVo.num);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Writes the header as name and "count/needed", then one row per attribute, white once count
    /// &gt;= needed and grey otherwise. Rows are reused by index name or cloned from "attr_list/0"
    /// at 17 units apart; previous records the row count, and the template is hidden when there are
    /// no rows.
    /// </summary>
    private void ShowWingSuitArrt(GameObject go, SysSuitAttVo suitVo, int suitNum, uint MaxNum)
    {
        bool available = suitNum >= MaxNum;
        string colorFormat = available ? "[FFFFFF]{0}[-]" : "[8e8e8e]{0}[-]";
        go.FindInChild<UILabel>("forgeName").text = string.Format("[ff8400]{0}[-][f78964]（{1}）[-]",suitVo.name, suitNum + "/" + MaxNum);

        int i = 0;
        GameObject temp = go.FindChild("attr_list/0");
        GameObject attrlist = go.FindChild("attr_list");
        Dictionary<string, string> dics = PlayerConst.GetAttrByPKeyValue(PlayerConst.GetPKeyValueBySysVo(suitVo.attribute));
        foreach (var kv in dics)
        {
            GameObject item = go.FindChild("attr_list/" + i);
            if (item == null)
            {
                item = NGUITools.AddChild(attrlist, temp);
                item.name = i.ToString();
                item.transform.localPosition = new Vector3(0, (-17) * i, 0);
            }
            item.SetActive(true);

            item.FindInChild<UILabel>("name").text = string.Format(colorFormat,kv.Key);
            item.FindInChild<UILabel>("value").text = string.Format(colorFormat, "+" + kv.Value);
            ++i;
        }

        previous = i;
        if (i == 0)
        {
            temp.SetActive(false);
        }
    }

    /// <summary>
    /// Returns 0 unless this item is among the equipped wing items. Otherwise it counts the
    /// equipped wing items that belong to a suit and have a grade at or above this item's grade.
    /// </summary>
    private int GetWingSuitNum(WingInfoMsg_51_1 winginfo)
    {
        int num = 0;
        if (winginfo != null && winginfo.wingEquips.Find((PGoods o) => { return o.id == pgoods.id; }) != null)
        {
            for (int i = 0; i < winginfo.wingEquips.Count; i++)
            {
                SysEquipVo vo = VoUtils.GetEquiptVo(winginfo.wingEquips[i]);
                if (vo.suit_id != 0 && vo.grade >= Equipvo.grade)
                    ++num;
            }
        }
        return num;
    }
    #endregion

    #region blood
    /// <summary>
    /// Linear membership test; a null array counts as not containing the value.
    /// </summary>
    private bool IsIn(uint[] arr, uint pos)
    {
        if (arr != null)
        {
            foreach (uint i in arr)
            {
                if (i == pos) return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Copies the array into a new list; a null array makes the foreach throw
    /// NullReferenceException.
    /// </summary>
    public List<uint> To(uint[] arr)
    {
        List<uint> list = new List<uint>();
        foreach (uint i in arr) list.Add(i);
        return list;
    }
    private UITable tab_suit;
    private UILabel lab_suitPos;
    private GameObject temp_suit;
    private GameObject go_suit;
    /// <summary>
    /// Gets the suit rows that match this item's suit, grade and slot. If there are none, the forge
    /// section is hidden. Otherwise the slot line comes from the last row's slot list, with green
    /// for each slot where the player has equipment of this grade.
    /// </summary>
    private void ShowBloodSuit()
    {
        List<SysSuitAttVo> list = BaseDataMgr.instance.GetItems<SysSuitAttVo>(
                                                                x =>
                                                                x.suit == Equipvo.suit_id &&
                                                                x.grade == Equipvo.grade &&
                                                                IsIn(x.pos, (uint)Equipvo.pos));
        if (list == null || list.Count == 0)
        {
            ForgeGo.SetActive_EX(false);
        }
        else
        {
            ForgeGo.SetActive_EX(true);
            uint[] pos = list[list.Count - 1].pos;
            lab_suitPos.text = string.Empty;
            foreach (uint i in pos)
            {
                lab_suitPos.text += string.Format("[{0}]{1}阶{2}  ",
                                                Singleton<BloodMode>.Instance.HasEquip(i, Equipvo.grade) ? "60E263" : "C0AB95",
                                                Equipvo.grade,
                                                GoodsConst.GetEquipNameByPos((int)i)
                                                );
            }
            // Rows start at child index 1, so child 0 of the table is left as it is. Each row
            // reuses an existing child or instantiates temp_suit.
            int ji = 1;
            foreach (SysSuitAttVo suit in list)
            {
                Transform tran_suit;
                if (ji < tab_suit.transform.childCount)
                {
                    tran_suit = tab_suit.transform.GetChild(ji);
                    tran_suit.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject obj = GameObject.Instantiate(temp_suit);
                    tran_suit = obj.transform;
                    UtilsHelper.AddChild(tab_suit.transform, tran_suit);
                }
                ji++;
                // A row is active once the equipped count for its slots at this grade reaches the
                // row's required count; its key and attribute text turn green, and grey otherwise.
                int num = Singleton<BloodMode>.Instance.GetSuitNum(Equipvo.grade, To(suit.pos));//已激活的套装数量
                bool av = num >= suit.num;//是否激活
                tran_suit.gameObject.FindInChild<UILabel>("lab_k").text = string.Format("[{0}][{1}]件激活", av ? "60E263" : "C0AB95", suit.num);
                UILabel tab_v = tran_suit.gameObject.FindInChild<UILabel>("lab_v");
                tab_v.text = av ? "[60E263]" : "[C0AB95]";
                Dictionary<string, string> dics = PlayerConst.GetAttrByPKeyValue(PlayerConst.GetPKeyValueBySysVo(suit.attribute));
                if (dics != null)
                {
                    int max = dics.Count;//属性总数
                    int index = 0;
                    foreach (var kv in dics)
                    {
                        index++;
                        // Attribute lines are joined with newlines, with none after the last line.
                        tab_v.text += string.Format("{0}:{1}", kv.Key, kv.Value) + (index < max ? "\n" : string.Empty);
                    }
                }
            }
            // Hides leftover children from the end back to ji. Example: with 5 children and 2 rows
            // ji is 3, so children 4 and 3 are hidden.
            int count = tab_suit.transform.childCount;
            while (ji < count)
            {
                tab_suit.transform.GetChild(--count).gameObject.SetActive_EX(false);
            }
            tab_suit.Reposition();
        }
    }

    /// <summary>
    /// Writes one row per suit slot, then one row per suit attribute. If this item is equipped, a
    /// slot counts when any equipped blood item has that config id; if it is not equipped, only
    /// this item's own config counts. Slot names are joined with "与" into the header, which is
    /// written only when at least one row exists.
    /// </summary>
    private void ShowBloonSuitArrt(GameObject go, SysSuitAttVo suitVo, List<SysEquipVo> list, uint MaxNum)
    {
        int num = 0;
        int i = 0;
        string name = string.Empty;

        GameObject temp = go.FindChild("attr_list/0");
        GameObject go_list = go.FindChild("attr_list");
        bool bo = Singleton<BloodMode>.Instance.equipList.Exists(o => { return o.id == pgoods.id; });
        for (int ii = 0; ii < list.Count; ii++)
        {
            GameObject item = go.FindChild("attr_list/" + i);
            if (item == null)
            {
                item = NGUITools.AddChild(go_list, temp);
                item.name = i.ToString();
                item.transform.localPosition = new Vector3(0, (-17) * i, 0);
            }
            item.SetActive(true);
            bool b = false;
            if (bo)
            {
                b = Singleton<BloodMode>.Instance.equipList.Exists(o => { return o.goodsId == list[ii].id; });
            }
            else
            {
                b = (list[ii].id == pgoods.goodsId);
            }
            if (b)
            {
                num++;
            }
            item.FindInChild<UILabel>("name").text = string.Format(b ? "[129F31]{0}[-]" : "[8e8e8e]{0}[-]", VoUtils.GetEquipPosName(list[ii].pos));
            item.FindInChild<UILabel>("value").text = string.Empty;
            if (ii == list.Count - 1)
            {
                name += VoUtils.GetEquipPosName(list[ii].pos);
            }
            else
            {
                name += (VoUtils.GetEquipPosName(list[ii].pos) + "与");
            }
            ++i;
        }
        bool available = num >= MaxNum;
        string colorFormat = available ? "[FFFFFF]{0}[-]" : "[8e8e8e]{0}[-]";
        Dictionary<string, string> dics = PlayerConst.GetAttrByPKeyValue(PlayerConst.GetPKeyValueBySysVo(suitVo.attribute));
        foreach (var kv in dics)
        {
            GameObject item = go.FindChild("attr_list/" + i);
            if (item == null)
            {
                item = NGUITools.AddChild(go_list, temp);
                item.name = i.ToString();
                item.transform.localPosition = new Vector3(0, (-17) * i, 0);
            }
            item.SetActive(true);
            item.FindInChild<UILabel>("name").text = string.Format(colorFormat, kv.Key);
            item.FindInChild<UILabel>("value").text = string.Format(colorFormat, "+" + kv.Value);
            ++i;
        }

        previous = i;
        if (i == 0)
        {
            temp.SetActive(false);
        }
        else
        {
            go.FindInChild<UILabel>("forgeName").text = string.Format("[ff8400]{0}[-][f78964]（{1}）[-]", name, num + "/" + MaxNum);
        }
    }

    private void ShowBloonSuitArrt(GameObject go, SysSuitAttVo suitVo)
    {
    }

    /// <summary>
    /// Returns every equipment config that shares this item's suit_id.
    /// </summary>
    private List<SysEquipVo> GetBloodSuit()
    {
        return BaseDataMgr.instance.GetDataListByType<SysEquipVo>().FindAll((o) => { return o.suit_id == Equipvo.suit_id; });
    }
    #endregion

    private void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    /// <summary>
    /// Sends a take-off request to the module that matches the item type, then closes the panel.
    /// </summary>
    private void OnUnUseBtnClick(GameObject go)
    {
        if (pgoods != null)
        {
            switch (CurTipsType)
            {
                case TipsType.Wing:
                    Singleton<WingControl>.Instance.request11(0, pgoods.id);
                    break;
                case TipsType.Blood:
                    Singleton<BloodControl>.Instance.BloodEquipTakeoff(pgoods.id);
                    break;
            }
            CloseView();
        }
    }

    /// <summary>
    /// Sends a put-on request to the module that matches the item type, then closes the panel.
    /// </summary>
    private void OnUseClick(GameObject obj)
    {
        switch (CurTipsType)
        {
            case TipsType.Wing:
                Singleton<WingControl>.Instance.request10(0u, pgoods.id);
                break;
            case TipsType.Blood:
                Singleton<BloodControl>.Instance.BloodEquipPuton(pgoods.id);
                break;
        }
        CloseView();
    }

    /// <summary>
    /// Opens the auction sell panel for this item; this tip panel stays open.
    /// </summary>
    private void OnAuctionClick(GameObject obj)
    {
        Singleton<AuctionSellTipsView>.Instance.Open(pgoods.goodsId, pgoods.id, pgoods, AuctionMode.Opr.On);
    }

    private void OnShowClick(GameObject obj)
    {

    }

    private void OnRLClick(GameObject obj)
    {

    }

    private IEnumerator AddGlobalClick()
    {
        yield return 1;
        UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler);
    }

    /// <summary>
    /// Ignores clicks after close and null targets. A click outside the panel closes it unless a
    /// guide is showing; otherwise the handler registers itself again through AddGlobalClick so
    /// that later clicks are still checked.
    /// </summary>
    private void OnGlobalClickHandler(GameObject e)
    {
        if (!IsOpened || e == null)
            return;
        if (!CommonMode.IsChild(gameObject, e) && !Singleton<GuideModel>.Instance.IsShowGuide)
        {
            CloseView();
        }
        else
        {
            CoroutineManager.StartCoroutine(AddGlobalClick());
        }
    }

    /// <summary>
    /// Effect attached under the floor sprite by UpdateItemFloorAndBox.
    /// </summary>
    private EffectControler tipsEffect;

    private float timer;

    /// <summary>
    /// Refreshes the auction countdown once at least a second has passed since the last refresh.
    /// </summary>
    public override void Update()
    {
        if (Time.time - timer >= 1.0f)
        {
            timer = Time.time;
            UpdateAuctionTime();
        }
    }
}
