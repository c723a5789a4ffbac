/*
 * Drives one NGUI item slot. Given a goods id and an optional instance id, it loads the item's
 * config record and server goods record, then updates the child widgets: bind, sale and equipment
 * marks, a strengthening label, the count text, a cooldown mask and an asynchronously loaded
 * particle effect. initContainer must run before the other methods. Start calls it, but slots
 * built from Lua must call it by hand, because it moves the template's children under this object
 * and caches the widget references that most other methods use. setGoods and the GoodsInfo setter
 * form the main path: setGoods resets state and classifies the id, and the setter refreshes the
 * overlays.
 */
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.module.SystemData;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;

/// <summary>
/// Lets XLua hotfix patches replace this class's methods at run time, using the Stateless flag.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ItemContainer : Button
{
    /// <summary>
    /// Child object names. initContainer looks up each child by these names: the right icon, right
    /// value and transfer label through NGUITools.FindInChild, the rest through transform.Find.
    /// SetCD gives its lazily built mask the IC_CD name.
    /// </summary>
    public static string IC_BACKGROUND = "background";
    public static string IC_EFFECT_BACKGROUND = "effect_background";
    public static string IC_COLOR_BORDER = "color_border";
    public static string IC_COLOR_EFFECT = "color_effect";
    public static string IC_ICON = "icon";
    public static string IC_LV_TAG = "lv_tag";
    public static string IC_HIGHTLIGHT = "hightlight";
    public static string IC_NUM = "num";
    public static string IC_Right_ICon = "r_icon";
    public static string IC_Right_Value = "r_value";
    public static string IC_TRANS = "stren";
    public static string IC_BIND = "bind";
    public static string IC_EQUIPNOBIND = "EquipNobind";
    public static string IC_OTHEREQUIPTIPS = "OtherEquipTips";
    public static string IC_MALLTIPS = "mallTips";
    public static string IC_CD = "spr_cd";
    public static string IC_STAR = "stars";

    /// <summary>
    /// Cached server goods record. ClearData resets it, and the GoodsInfo getter rebuilds it on
    /// demand.
    /// </summary>
    private PGoods _goodsInfo = null;
    public uint AddtionalId;
    private SysItemVo _itemVo;
    private SysMount _mountVo;
    private SysEquipVo _equipVo;
    private SysEleSoul _yulingVo;
    /// <summary>
    /// Last byte passed to SetBind(byte). Only the value 1 shows the bind mark.
    /// </summary>
    public byte isBind;
    bool _isEquip;
    public PEquipPos equipPos;


    /// <summary>
    /// Instance id. setGoods sets it from its second argument, and the GoodsInfo setter copies it
    /// from the record.
    /// </summary>
    [HideInInspector]
    private uint _id = 0;
    /// <summary>
    /// Config goods id. It drives every type check (IsEquip, IsYuLing) and every config lookup.
    /// </summary>
    [HideInInspector]
    private uint _goodsId = 0;

    private GameObject effect;

    /// <summary>
    /// Color from the equip config, stored by the GoodsInfo setter when the record's first equip
    /// entry exists; otherwise 0.
    /// </summary>
    private int _oringinalColor = 0;

    private bool _showEffect = false;
    /// <summary>
    /// Id of the most recently requested strengthening effect, whether loaded or still pending. The
    /// load callback compares against it, and empty means no effect.
    /// </summary>
    private string strenEffectId = string.Empty;
    private Color _effectColor = Color.black;
    /// <summary>
    /// Stored so that initContainer can apply a stroke style requested before the label existed.
    /// </summary>
    private UILabel.Effect _numEffectStyle;
    /// <summary>
    /// ClearData does not reset this, so the level set by SetGuard survives the setGoods call it
    /// makes.
    /// </summary>
    private uint guarderLvl;
    private PopupRule _popupRule;
    /// <summary>
    /// Set when tips are actually shown; SetTipsClose reads it and clears it.
    /// </summary>
    public bool isShowTipNow;
    public bool isShowTipsForLongPress;
    public bool showAccess = true;
    public bool isCanShowTips = true;
    /// <summary>
    /// Style value forwarded to TipsManager.ShowGoodsTips.
    /// </summary>
    private int i_TipsStyle = 0;
    public UnityEngine.Rect size = new UnityEngine.Rect(0, 0, 96f, 96f);

    //CD
    public UISprite spr_CD;

    [HideInInspector] public UISprite spriteBackground;
    [HideInInspector] public UISprite spriteEffectBackground;
    [HideInInspector] public UISprite spriteColorBorder;
    [HideInInspector] public UISprite spriteColorEffect;
    [HideInInspector] public UISprite spriteIcon;
    [HideInInspector] public UISprite spriteLevelTag;
    [HideInInspector] public UISprite spriteHightlight;
    [HideInInspector] public UILabel labelNumber;
    [HideInInspector] public UILabel labelBroken;
    [HideInInspector] public UISprite spriteBind;
    [HideInInspector] public UISprite equipNoBind;
    [HideInInspector] public UISprite OtherEquipTips;
    [HideInInspector] public UISprite MallTips;
    [HideInInspector] public UISprite spriteRIcon;
    [HideInInspector] public UILabel labelRLab;
    [HideInInspector] public UIGrid gridStars;
    public UILabel labelTrans;
    /// <summary>
    /// Guards initContainer so the template merge runs once. Clear and updateGoodsSprite return
    /// early while it is false.
    /// </summary>
    protected bool _isInit;
    /// <summary>
    /// When false, setGoods, SetClickEventViable and the GoodsInfo setter skip registering with
    /// TipsManager.
    /// </summary>
    bool _tipsActive = true;
    /// <summary>
    /// Passing true repeats the TipsManager registration that ends setGoods, with the same
    /// tips-active and empty-icon checks. Passing false clears onClick.
    /// </summary>
    public void SetClickEventViable(bool state)
    {
        if (state)
        {
            if (_tipsActive && _goodsId != ItemManager.Instance.EMPTY_ICON)
            {
                _popupRule = PopupRule.A_AutoRule;
                TipsManager.Instance.openTipsByGoodsId(_goodsId, this, _popupRule);
            }
        }
        else
        {
            onClick = null;
        }
    }

    public uint Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public uint GoodsId
    {
        get { return _goodsId; }
        set { _goodsId = value; }
    }

    /// <summary>
    /// 获取物品配置的颜色(装备为0)
    /// </summary>
    public int MyColor
    {
        get
        {
            // Picks the record by type: equip, then element soul, then plain item. The matching
            // record must have been loaded by setGoods, otherwise the access fails on null.
            return IsEquip ? _equipVo.color : (IsYuLing ? (int)_yulingVo.color : _itemVo.color);
        }
    }

    public string MyDesc
    {
        get
        {
            return IsEquip ? _equipVo.desc : (IsYuLing ? _yulingVo.name : _itemVo.desc);
        }
    }

    public string MyName
    {
        get
        {
            return IsEquip ? _equipVo.name : (IsYuLing ? _yulingVo.name : _itemVo.name);
        }
    }

    public void SetGuard(uint goodsId, uint lvl)
    {
        // The level is stored before setGoods because setGoods resets other state but leaves this
        // field alone.
        guarderLvl = lvl;
        setGoods(goodsId);
    }

    public uint GetGuarderLvl()
    {
        return guarderLvl;
    }

    /// <summary>
    /// 设置物品(goodsId) 和 装备id
    /// </summary>
    public ItemContainer setGoods(uint goodsId, uint id = 0, bool showEffect = true)
    {
        // ClearData zeroes both ids and drops every cached record, so nothing from the previous
        // item leaks into the checks below.
        ClearData();
        _showEffect = showEffect;

        _id = id;
        _goodsId = goodsId;

        //清除装备特效
        setEquipEffect(null);

        // The marks are hidden first. SetEquipNoBind with a record only ever switches its mark on,
        // so without this a mark left from the previous item would stay visible.
        SetOtherEquipTips(null);

        SetEquipNoBind(null);

        if (GoodsConst.IsEquip(_goodsId))
        {
            // Instance id 0 means there is no owned copy, so a template record is built from the
            // config id. Otherwise the owned record is fetched by instance id.
            if (_id == 0)
                _goodsInfo = GoodsConst.BuildEquipPGoodsInfo(_goodsId);
            else
            {
                _goodsInfo = GoodsConst.GetEquipPGoodsInfoById(_id);
            }
            // Going through the setter refreshes the mall mark, bind mark, equip marks and
            // strengthening label, and copies GoodsId and Id back from the record.
            GoodsInfo = _goodsInfo;
            _equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(_goodsId);

        }
        else if (GoodsConst.IsBaseGoods(_goodsId))
        {
            _itemVo = BaseDataMgr.instance.getGoodsVo(_goodsId);
        }
        else if (GoodsConst.IsYuLing(_goodsId))
        {
            _yulingVo = BaseDataMgr.instance.GetDataById<SysEleSoul>(_goodsId);
        }
        else
        {
            // Ids of unknown type get a null record, and the setter then hides every equip overlay
            // and the strengthening label.
            GoodsInfo = null;
        }
        if (_tipsActive && goodsId != ItemManager.Instance.EMPTY_ICON)
        {
            // This overwrites any rule set earlier through PopupRole, so a custom rule has to be
            // set after setGoods.
            _popupRule = PopupRule.A_AutoRule;
            TipsManager.Instance.openTipsByGoodsId(_goodsId, this, _popupRule);
        }
        // Returns the slot so calls can be chained, as the static SetItem does after
        // initContainer.
        return this;
    }
    public PopupRule PopupRole
    {
        set { _popupRule = value; }
    }

    void ShowGoodsTipsNow()
    {
        isShowTipNow = true;
        // Uses the current popup rule, record, style and showAccess flag, so any of these must be
        // set before tips open.
        TipsManager.Instance.ShowGoodsTips(_goodsId, this, _popupRule, _goodsInfo, i_TipsStyle, false, showAccess);
    }

    public void TryOpenTips()
    {
        if (!isCanShowTips)
        {
            return;
        }
        if (isShowTipsForLongPress)
        {
            // Invoke works by method name, so renaming ShowGoodsTipsNow breaks the long-press
            // path. A release within 0.35 s is cancelled by SetTipsClose.
            Invoke("ShowGoodsTipsNow", 0.35f);
        }
        else
        {
            ShowGoodsTipsNow();
        }
    }
    public bool equipTipsModeClick = true;
    /// <summary>
    /// 关闭Tips时候调用
    /// </summary>
    /// <returns></returns>
    public bool SetTipsClose()
    {

        // Cancels a pending long-press open. The method returns true only if ShowGoodsTipsNow ran
        // since the last call, then resets the flag.
        CancelInvoke("ShowGoodsTipsNow");
        bool re = isShowTipNow;
        isShowTipNow = false;
        return re;
    }

    /// <summary>
    /// goodsInfo 为null时需调用
    /// </summary>
    /// <param name="equipPos"></param>
    public void setEquipPos(PEquipPos equipPos)
    {
        // Only stores the position. The GoodsInfo setter uses it for the "+N" label, and looks a
        // position up itself when this is null.
        this.equipPos = equipPos;
    }

    /// <summary>
    /// 设置数量描边效果
    /// </summary>
    /// <param name="effectStyle"></param>
    /// <param name="effectColor"></param>
    public void SetNumStroke(UILabel.Effect effectStyle, Color effectColor)
    {
        _numEffectStyle = effectStyle;

        _effectColor = effectColor;

        // The label is null before initContainer. After init only the color is pushed here; the
        // style reaches the label only through initContainer.
        if (labelNumber != null)
        {
            labelNumber.effectColor = _effectColor;
        }
    }

    private void setEffect(string effectId)
    {

        // A null or empty id removes the current effect.
        if (!string.IsNullOrEmpty(effectId))
        {
            // A repeated request for the loaded or pending id does nothing, so rapid refreshes do
            // not reload the prefab.
            if (effectId == strenEffectId)
            {
                return;
            }
            else
            {
                // The old effect is removed before the new id is recorded, so the old load's
                // callback sees a mismatched id and exits.
                clearStrenEffect();

                strenEffectId = effectId;

                string url = UrlUtils.GetUIEffectUrl(effectId);
                // The load is asynchronous. By the time the callback runs, setEffect or
                // clearStrenEffect may have been called again.
                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    if (prefab != null)
                    {
                        // A newer request or a clear has replaced this load, or its object already exists.
                        if (effectId != strenEffectId || effect != null)
                        {
                            return;
                        }
                        // fix bug 2014929
                        if (isDestroy || _goodsId == 0)
                        {
                            // The slot was destroyed or emptied while loading. The id is forgotten
                            // so that a later request for the same id loads again.
                            strenEffectId = string.Empty;
                            return;
                        }

                        effect = UnityEngine.Object.Instantiate(prefab);
                        // Hands the new instance and its asset url to
                        // CommonEffectControler.DoGameObject.
                        com.game.module.effect.CommonEffectControler.DoGameObject(effect, url);

                        // fix bug because it might be defind as layer "Default" in asset pack
                        switch (LayerMask.LayerToName(gameObject.layer))
                        {
                            // The effect goes to Viewport when the slot is on the NGUI layer and
                            // to TopUI otherwise, whatever layer the prefab carries.
                            case "NGUI":
                                NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                                break;
                            default:
                                NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                                break;
                        }
                        //这里面做层级处理 不 设置层 预制体层级会出问题
                        effect.SetActive(false);
                        effect.name = "effect";
                        // Setting transform.parent keeps world scale, so the prefab's own local
                        // scale is saved and restored after reparenting.
                        Vector3 scale = effect.transform.localScale;
                        effect.transform.parent = this.transform;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localScale = scale;
                        effect.transform.localEulerAngles = Vector3.zero;
                        // Reactivated only after layer, parent and transform are final.
                        effect.SetActive(true);

                        UISprite effectsprite = effect.GetComponentInChildren<UISprite>();
                        if (effectsprite != null)
                        {
                            int topmax = 0;
                            // GetComponentsInChildren skips inactive objects, so hidden widgets do
                            // not raise the depth.
                            UISprite[] widgets = GetComponentsInChildren<UISprite>();
                            foreach (UISprite widget in widgets)
                            {
                                if (topmax <= widget.depth)
                                {
                                    // The effect's depth ends one above the highest active sprite,
                                    // including its own. For example, depths 0, 3 and 5 give 6.
                                    topmax = widget.depth + 1;
                                }
                            }
                            effectsprite.depth = topmax;
                        }


                    }

                }, null, true, true);
            }
        }
        else
        {
            clearStrenEffect();
        }
    }
    public void SetBind(byte isbind)
    {
        isBind = isbind;
        // Only the byte 1 shows the mark; 0 and any other value hide it.
        SetBind(isbind == 1);
    }
    public void SetTipsStyle(int v)
    {
        i_TipsStyle = v;
    }

    public void SetCD(float v)
    {
        // A zero fill when no mask exists returns at once, so slots without a cooldown never build
        // the sprite.
        if (v == 0f && spr_CD == null)
        {
            return;
        }

        if (spr_CD == null)
        {
            var cd = new GameObject(IC_CD);
            cd.transform.parent = gameObject.transform;
            cd.transform.localPosition = Vector3.zero;
            cd.transform.localScale = new Vector3(1f, 1f, 1f);
            spr_CD = cd.AddComponent<UISprite>();
            spr_CD.atlas = AtlasManager.Instance.GetAtlas("common");
            // Reads spriteBind, so this requires initContainer to have run.
            spr_CD.depth = spriteBind.depth + 100;
            spr_CD.SetDimensions(97, 97);
            spr_CD.spriteName = "CD_shade";
            // A radial filled sprite: fillAmount v controls how much of the circle is shaded.
            spr_CD.type = UISprite.Type.Filled;
            spr_CD.fillDirection = UISprite.FillDirection.Radial360;
        }

        spr_CD.fillAmount = v;
    }

    void SetBind(bool isbind)
    {
        if (spriteBind != null)
        {
            spriteBind.gameObject.SetActive(isbind);
        }

    }

    void SetEquipNoBind(SysEquipVo vo)
    {
        // The mark needs an owned instance (id not 0), an unbound record (bind 0) and a record.
        // Otherwise it is hidden.
        if (_id != 0 && vo != null && equipNoBind != null && _goodsInfo != null && _goodsInfo.bind == 0)
        {
            // Row 1009 of the client misc table supplies the thresholds: num[0][0] is compared
            // with grade and num[0][1] with color.
            SysMiscClient item = BaseDataMgr.instance.GetDataById<SysMiscClient>(1009u);

            // For example, with num[0] = {5, 3}, a type 1 equip of grade 6 and color 4 shows the
            // mark. Grade 4 leaves it as it was, which is why setGoods hides it first.
            if (vo.grade >= item.num[0][0] && vo.color >= item.num[0][1] && vo.type == 1)
            {
                equipNoBind.gameObject.SetActive(true);
            }
        }
        else
        {
            equipNoBind.gameObject.SetActive(false);
        }
    }

    void SetOtherEquipTips(SysEquipVo vo)
    {
        // Type 1 equips never get this mark; any other type shows it.
        if (vo != null && OtherEquipTips != null && vo.type != 1)
        {
            OtherEquipTips.gameObject.SetActive(true);
            if (vo.type == (int)GoodsConst.EquipType.WingEquip)
            {
                OtherEquipTips.spriteName = "yu";
                OtherEquipTips.SetDimensions(30, 30);
            }
            else if (vo.type == (int)GoodsConst.EquipType.BloodEquip)
            {
                OtherEquipTips.spriteName = "xue";
                OtherEquipTips.SetDimensions(39, 39);
                // The blood type sets its sprite and size but ends inactive, so of the two named
                // types only the wing type remains visible.
                NGUITools.SetActive(OtherEquipTips, false);

            }

        }
        else
        {
            OtherEquipTips.gameObject.SetActive(false);
        }

    }

    private void SetMallTips(PGoods _goodsInfo)
    {
        if (_goodsInfo == null)
        {
            NGUITools.SetActive(MallTips, false);
        }
        else
        {
            // Visibility follows whether canAuction minus the server timestamp is above zero. For
            // example, 1000 against 900 gives 100 and the mark is shown.
            NGUITools.SetActive(MallTips, _goodsInfo.canAuction - ServerTime.Instance.Timestamp > 0);
        }
    }





    public void setGemEffect(uint goodsId)
    {
        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        // Only items of type 3 are handled. A missing record or any other type leaves the current
        // effect untouched.
        if (vo != null && vo.type == 3)
        { //如果是宝石的的话 直接向父级提升一格特效
            if (vo.goods_price > 0)
            {
                string effectId;
                // goods_price picks the effect id. For example, 3 gives "30047", and values above
                // 4 fall back to "30045". A value of 0 clears the effect instead.
                switch (vo.goods_price)
                {
                    case 1:
                        effectId = "30045";
                        break;
                    case 2:
                        effectId = "30046";
                        break;
                    case 3:
                        effectId = "30047";
                        break;
                    case 4:
                        effectId = "30048";
                        break;
                    default:
                        effectId = "30045";
                        break;
                }
                setEffect(effectId);
            }
            else
            {
                clearStrenEffect();
            }
        }
    }

    public void setGemEffect(PGoods goods)
    {
        if (goods != null)
        {
            // Uses only the config id; a null record clears the effect.
            setGemEffect(goods.goodsId);
        }
        else
        {
            clearStrenEffect();
        }
    }

    /// <summary>
    /// 设置装备特效
    /// </summary>
    /// <param name="equipPos"></param>
    public void setEquipEffect(PEquipPos equipPos)
    {
        if (equipPos != null)
        {
            // 强化等级
            int stren = equipPos.grade;

            string effect = string.Empty;

            // Thresholds run every two grades from 4. For example, grade 11 passes 10 but not 12,
            // so it gives "30048".
            if (stren >= 14)
            {
                effect = "30050";
            }
            else if (stren >= 12)
            {
                effect = "30049";
            }
            else if (stren >= 10)
            {
                effect = "30048";
            }
            else if (stren >= 8)
            {
                effect = "30047";
            }
            else if (stren >= 6)
            {
                effect = "30046";
            }
            else if (stren >= 4)
            {
                effect = "30045";
            }

            // Grades below 4 leave the id empty, which setEffect treats as a request to clear.
            setEffect(effect);
        }
        else
        {
            clearStrenEffect();
        }
    }

    private void clearStrenEffect()
    {
        // The stored id is reset even while a load is pending, when the object is still null.
        if (effect != null)
        {
            // Unity destroys the object at the end of the frame, but the field is nulled at once
            // so that a new load can instantiate.
            Destroy(effect);
            effect = null;
        }
        strenEffectId = string.Empty;
    }

    void Start()
    {
        // 2014.5.20 luaGUI 初始化走的不是Start，所以不在这里做初始化
        // 注意: 通过luaGui生成的不走Start方法，需要手动调用initContainer方法
        initContainer();
    }

    /// <summary>
    /// item的初始化
    /// 这样设计是为了不走start方法，lua那边达到马上调用的效果
    /// </summary>
    public ItemContainer initContainer()
    {
        // Later calls return at once, so calling this from both Start and Lua is harmless.
        if (!_isInit)
        {
            // sprite的位置有调整，所以要放到item的最顶层
            GameObject go = ItemManager.Instance.GetItemContainer();
            // Iterating backwards is needed because reparenting removes each child from the
            // template's list.
            for (int i = go.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = go.transform.GetChild(i);
                // A child whose name already exists under this slot is kept, and the template's
                // copy is destroyed with the template.
                var hasComponent = gameObject.transform.Find(child.name);
                if (hasComponent == null)
                {
                    var localPos = child.localPosition;
                    var localScale = child.localScale;
                    // Local position and scale are saved and restored because reparenting this way
                    // keeps the world transform.
                    child.parent = gameObject.transform;
                    child.localPosition = localPos;
                    child.localScale = localScale;
                }

            }
            // Destroy is deferred to the end of the frame, so the template is detached first to
            // take it out of its hierarchy at once.
            go.transform.parent = null;
            Destroy(go);


            // Each Find(...).gameObject throws if the named child is missing, so the merged
            // hierarchy must contain every IC_ child.
            GameObject effectgo = gameObject.transform.Find(IC_EFFECT_BACKGROUND).gameObject;
            GameObject colorborder = gameObject.transform.Find(IC_COLOR_BORDER).gameObject;
            GameObject coloreffectgo = gameObject.transform.Find(IC_COLOR_EFFECT).gameObject;
            // With its atlas cleared, the color effect sprite draws nothing until a later call
            // assigns one.
            coloreffectgo.GetComponent<UISprite>().atlas = null;
            GameObject bggo = gameObject.transform.Find(IC_BACKGROUND).gameObject;

            spriteBackground = bggo.GetComponent<UISprite>();
            // Default sizes are applied only when the sprite has no name, so sizes authored in a
            // prefab are kept.
            if (string.IsNullOrEmpty(spriteBackground.spriteName))
                spriteBackground.SetDimensions(94, 94);
            spriteEffectBackground = effectgo.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteEffectBackground.spriteName))
                spriteEffectBackground.SetDimensions(88, 88);

            GameObject icongo = gameObject.transform.Find(IC_ICON).gameObject;
            spriteIcon = icongo.GetComponent<UISprite>();
            spriteIcon.SetDimensions(96, 96);
            spriteColorBorder = colorborder.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteColorBorder.spriteName))
                spriteColorBorder.SetDimensions(96, 96);
            spriteColorEffect = coloreffectgo.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteColorEffect.spriteName))
                spriteColorEffect.SetDimensions(96, 96);

            GameObject bindgo = gameObject.transform.Find(IC_BIND).gameObject;
            spriteBind = bindgo.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(spriteBind.spriteName))
                spriteBind.SetDimensions(27, 33);
            bindgo.SetActive(false);
            //装备的非绑定提示UI
            GameObject equipnobind = gameObject.transform.Find(IC_EQUIPNOBIND).gameObject;
            equipNoBind = equipnobind.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(equipNoBind.spriteName))
                equipNoBind.SetDimensions(48, 39);
            equipnobind.SetActive(false);
            GameObject OtherEquipTipsGo = gameObject.transform.Find(IC_OTHEREQUIPTIPS).gameObject;
            OtherEquipTips = OtherEquipTipsGo.GetComponent<UISprite>();
            OtherEquipTipsGo.SetActive(false);

            GameObject mallTipsGo = gameObject.transform.Find(IC_MALLTIPS).gameObject;
            MallTips = mallTipsGo.GetComponent<UISprite>();
            mallTipsGo.SetActive(false);

            GameObject datagofifth = gameObject.transform.Find(IC_LV_TAG).gameObject;
            spriteLevelTag = datagofifth.GetComponent<UISprite>();

            GameObject starsGo = gameObject.transform.Find(IC_STAR).gameObject;
            gridStars = starsGo.GetComponent<UIGrid>();
            gridStars.SetActive(false);

            GameObject hightlightgo = gameObject.transform.Find(IC_HIGHTLIGHT).gameObject;
            spriteHightlight = hightlightgo.GetComponent<UISprite>();
            // The inherited highLight gets the highlight sprite; SetBgVisible later sets it to
            // null or back to this sprite.
            highLight = spriteHightlight;
            spriteHightlight.SetActive(false);

            spriteRIcon = NGUITools.FindInChild<UISprite>(gameObject, IC_Right_ICon);
            spriteRIcon.SetActive(false);
            labelRLab = NGUITools.FindInChild<UILabel>(gameObject, IC_Right_Value);

            GameObject datagofourth = gameObject.transform.Find(IC_NUM).gameObject;
            labelNumber = datagofourth.GetComponent<UILabel>();
            // Applies a stroke requested through SetNumStroke before init.
            if (_numEffectStyle != UILabel.Effect.None)
            {
                labelNumber.effectStyle = _numEffectStyle;
                labelNumber.effectColor = _effectColor;
            }

            labelBroken = NGUITools.FindInChild<UILabel>(gameObject, "broken");
            labelBroken.SetActive(false);

            labelTrans = NGUITools.FindInChild<UILabel>(gameObject, IC_TRANS);

            // fix on 128777
            labelTrans.pivot = UIWidget.Pivot.BottomLeft;
            // Places the strengthening label at (-42, -33), anchored at its bottom-left corner.
            labelTrans.transform.localPosition = new Vector3(-28, -22, 0) * 1.5f;

            labelTrans.SetActive(false);

            //临时背景
            bggo.SetActive(true);
            //临时 图标
            icongo.SetActive(true);

            //数量
            datagofourth.SetActive(true);

            //吧等级隐藏
            datagofifth.SetActive(false);

            // A collider is added with a 96 x 96 size only when none exists; an existing one keeps
            // its size.
            BoxCollider bc = gameObject.GetComponent<BoxCollider>();
            if (bc == null)
            {
                bc = NGUITools.AddMissingComponent<BoxCollider>(this.gameObject);
                bc.center = Vector3.zero;
                bc.size = new Vector3(96, 96);
            }


            _isInit = true;
        }

        return this;
    }

    public void HideBg()
    {
        // Requires initContainer, since both sprites are set there.
        spriteBackground.SetActive(false);
        spriteEffectBackground.SetActive(false);
    }

    /// <summary>
    /// 显示销毁特效
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="time">飞行时间</param>
    public void ShowDestoryItemEffect(Transform target, float time = 0.5f)
    {
        Transform eff = this.transform.Find("go_effect");
        if (eff != null)
        {
            // Turning the effect off and on again restarts it even if it is already playing.
            ExtendUtils.SetActive_EX(eff.gameObject, false);
            ExtendUtils.SetActive_EX(eff.gameObject, true);
        }
        // After the flight time the first effect is hidden again.
        vp_Timer.In(time, delegate ()
        {
            if (eff != null)
            {
                ExtendUtils.SetActive_EX(eff.gameObject, false);
            }

        });
        Transform eff1 = this.transform.Find("go_effect_2");
        if (eff1 != null)
        {
            ExtendUtils.SetActive_EX(eff1.gameObject, false);
            ExtendUtils.SetActive_EX(eff1.gameObject, true);
            // The second effect is moved under the target and never returned, so later calls no
            // longer find it under this slot.
            eff1.SetParent(target);
            MoveTo mv = NGUITools.AddMissingComponent<MoveTo>(eff1.gameObject);
            mv.Set(this.transform, target.transform.position, time);
        }

    }

    /// <summary>
    /// 清理容器
    /// </summary>
    public void Clear()
    {
        // Before init the widget fields are null, so nothing is done.
        if (!_isInit)
            return;
        ClearData();
        SetEquipNoBind(null);
        SetOtherEquipTips(null);
        SetMallTips(null);
        labelBroken.SetActive(false);
        labelTrans.SetActive(false);
        // Redraws the slot with the empty icon through ItemManager.
        ItemManager.Instance.InitItem(this.gameObject, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
        labelRLab.text = string.Empty;
        spriteRIcon.SetActive(false);
        // A count of 0 with checkEmpty takes the empty branch of setItemCount.
        setItemCount(0, true);
        clearStrenEffect();
        // The byte overload with 0 hides the bind mark and records isBind as 0.
        SetBind(0);
        // Drops any press handler that callers attached.
        onPress = null;
    }

    public void SetBgVisible(bool visible)
    {
        // Unity's bool conversion also treats destroyed widgets as missing.
        if (spriteBackground)
            spriteBackground.SetActive(visible);
        if (spriteEffectBackground)
            spriteEffectBackground.SetActive(visible);
        // Clearing highLight while hidden keeps the button from showing the highlight sprite.
        if (spriteHightlight)
            highLight = visible ? spriteHightlight : null;
    }

    /// <summary>
    /// 设置蒙版颜色
    /// </summary>
    /// <param name="color"></param>
    public void setMaskColor(Color color)
    {
        // Tints the main icon and the right icon only; borders and backgrounds keep their color.
        if (spriteIcon != null)
        {
            spriteIcon.color = color;
        }
        if (spriteRIcon != null)
        {
            spriteRIcon.color = color;
        }
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    void ClearData()
    {
        // Resets ids and cached records; callers set any new ids after this.
        _goodsId = 0;
        _id = 0;
        _goodsInfo = null;
        _itemVo = null;
        _equipVo = null;
        _mountVo = null;
        setEquipPos(null);
    }

    /// <summary>
    /// Read by the effect load callback so that a destroyed slot does not instantiate.
    /// </summary>
    bool isDestroy = false;

    void OnDestroy()
    {
        isDestroy = true;
    }

    /// <summary>
    /// 是否可以为空
    /// </summary>
    /// <returns>true： 为空，false：非空</returns>
    public bool isEmpty()
    {
        // Equips check the equip record; every other type checks only the item record.
        return IsEquip ? _equipVo == null : _itemVo == null;
    }

    public void setTipsActive(bool value = true)
    {
        _tipsActive = value;
    }

    public void updateGoodsSprite()
    {
        if (!_isInit)
            return;
        // Redraws icon and frames for the current id, and takes the item type from GoodsConst.
        ItemManager.Instance.InitItem(this.gameObject, GoodsId, GoodsConst.getItemType(GoodsId));
        // Reading GoodsInfo here may build and cache the record lazily.
        if (GoodsInfo != null)
            setItemCount(GoodsInfo.count, true);
    }


    /// <summary>
    /// 是否损坏状态
    /// </summary>
    public bool IsBroken
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 设置物品数量
    /// showBagGoodsNum 正在使用背包里物品总数
    /// </summary>
    public void setItemCount(ulong count, bool checkEmpty = true, bool forceShow = false, bool ShowWithBagNum = false, uint color = 1)
    {
        // For this one goods id, the count is first passed through RoleMode.GetWorldExpAdd.
        if(_goodsId == 900000u)
            count = RoleMode.Instance.GetWorldExpAdd(count);
        // Stored before the empty check, so itemCount() also reports 0 on the empty path.
        _itemCount = count;
        // count is unsigned, so this branch means exactly zero.
        if (count <= 0 && checkEmpty)
        {
            //全部都使用背包格子
            ItemManager.Instance.InitItem(this, ItemManager.Instance.EMPTY_ICON, ItemType.BaseGoods);
            return;
        }
        else
        {

            if (!ShowWithBagNum)
            {
               
                if (forceShow)
                {
                    labelNumber.text = VoUtils.GetStringValue(count);
                }
                else
                {
                    // Without forceShow, counts 0 and 1 show no text; 5 shows the
                    // VoUtils.GetStringValue result.
                    labelNumber.text = count > 1 ? VoUtils.GetStringValue(count) : string.Empty;

                }
            }
            else
            {
                
                if (forceShow)
                {
                    // Shows bag count over required count. Counts of 1,000,000 or more are divided
                    // by 10000 with "万" appended; for example, 2,500,000 shows as "250万".
                    labelNumber.text = GoodsMode.Instance.getGoodsCountInBag(_goodsId) + "/" + (count >= 1000000 ? count / 10000 + "万" : count.ToString());

                }
                else
                {
                    labelNumber.text = count >= 1 ? GoodsMode.Instance.getGoodsCountInBag(_goodsId) + "/" + (count >= 1000000 ? count / 10000 + "万" : count.ToString()) : string.Empty;
                }
                if (color == 1)
                {
                    // The label turns red when the bag holds fewer than the count; otherwise it
                    // uses the color chosen by the color argument.
                    labelNumber.color = GoodsMode.Instance.getGoodsCountInBag(_goodsId) >= count ? ColorConst.Color1_color : ColorConst.red;
                }
                else
                {
                    labelNumber.color = GoodsMode.Instance.getGoodsCountInBag(_goodsId) >= count ? ColorConst.WHITE_COLOR : ColorConst.red;
                }
            }
            labelNumber.SetActive(true);
        }

    }

    /// <summary>
    /// 设置物品
    /// </summary>
    /// <param name="goodsId"></param>
    public static void SetItem(GameObject parent, string childName, uint goodsId, uint count)
    {
        // The component is added if missing and initialized before setGoods, because the count
        // label must already be cached.
        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(parent, childName)).initContainer();
        container.setGoods(goodsId, 0);
        container.setItemCount(count, true);
        container.updateGoodsSprite();
    }

    public void SetItem(uint goodsId, uint count, bool checkEmpty = true)
    {
        setGoods(goodsId);
        setItemCount(count, checkEmpty);
        updateGoodsSprite();
    }

    ulong _itemCount;
    /// <summary>
    /// The cast keeps only the low 32 bits of the stored count.
    /// </summary>
    public uint itemCount()
    {
        return (uint)_itemCount;
    }


    /// <summary>
    /// 获取物品的物品详细信息
    /// </summary>
    public PGoods GoodsInfo
    {
        get
        {
            // Lazily builds a template for equips or fetches the owned record by instance id, then
            // caches it until ClearData or the setter replaces it.
            if (_goodsInfo == null)
            {
                if (GoodsConst.IsEquip(GoodsId))
                    _goodsInfo = GoodsConst.BuildEquipPGoodsInfo(GoodsId);
                else
                    _goodsInfo = GoodsMode.Instance.GetPGoodsById(Id);
            }
            return _goodsInfo;
        }

        set
        {
            _goodsInfo = value;
            // The mall mark is updated for both null and non-null records.
            SetMallTips(_goodsInfo);

            if (_goodsInfo != null)
            {
                // The ids are copied from the record, so assigning a record also retargets the
                // slot.
                GoodsId = _goodsInfo.goodsId;
                Id = _goodsInfo.id;
                SetBind(_goodsInfo.bind);
            }
            // For null or non-equip records, every equip overlay is hidden and the method stops
            // here.
            if (_goodsInfo == null || !GoodsConst.IsEquip(_goodsInfo.goodsId))
            {
                _equipVo = null;
                setEquipEffect(null);
                SetOtherEquipTips(null);
                SetEquipNoBind(null);
                labelTrans.SetActive(false);
                return;
            }
            _equipVo = BaseDataMgr.instance.getEquipVo(_goodsInfo.goodsId);
            SetOtherEquipTips(_equipVo);
            SetEquipNoBind(_equipVo);
            //给背景颜色赋值
            if (_goodsInfo != null && _goodsInfo.equip[0] != null)
            {
                // The color is stored only when the record has a first equip entry.
                _oringinalColor = _equipVo.color;
            }
            else
            {
                _oringinalColor = 0;
            }
            labelTrans.SetActive(false);
            // With no stored position, one is fetched from RoleMode by the record's pos, but only
            // when the instance is in the role's equip list.
            if (equipPos == null && RoleMode.Instance.equipList.Find(e => e.id == _goodsInfo.id) != null  )
            {
                equipPos = RoleMode.Instance.GetEquipPos(_goodsInfo.pos);
            }

            if (equipPos != null)
            {
                // For example, stren 7 shows "+7"; stren 0 hides the label, though its text is
                // still set to "+0".
                labelTrans.SetActive(equipPos.stren > 0);
                labelTrans.text = "+" + equipPos.stren;
            }
            if (_tipsActive && _goodsInfo != null)
            {
                // Registers tips with the record itself, unlike setGoods, which passes only the
                // id.
                TipsManager.Instance.openTipsByGoodsId(_goodsId, this, PopupRule.A_AutoRule, _goodsInfo);
            }

        }
    }

    /// <summary>
    /// 物品表信息
    /// </summary>
    public SysItemVo ItemVo
    {
        get
        {
            // Loaded from GoodsInfo's goods id, which may trigger that getter's lazy build.
            if (_itemVo == null && GoodsInfo != null)
            {
                _itemVo = BaseDataMgr.instance.getGoodsVo(GoodsInfo.goodsId);
            }
            return _itemVo;
        }
    }

    public SysEquipVo EquipVo
    {
        get
        {
            if (_equipVo == null)
            {
                // Needs _goodsInfo to be set, since the lookup uses its instance id.
                _equipVo = GoodsConst.GetEquipVoById(_goodsInfo.id);
            }
            return _equipVo;
        }
    }

    public SysEleSoul YuLingVo
    {
        get
        {
            return _yulingVo;
        }
    }

    public SysMount MountVo
    {
        get
        {
            if (_mountVo == null)
            {
                // Lazily loaded by config id and cached until ClearData.
                _mountVo = BaseDataMgr.instance.GetDataById<SysMount>(_goodsId);
            }
            return _mountVo;
        }
    }

    public bool IsEquip
    {
        get
        {
            return GoodsConst.IsEquip(_goodsId);
        }
    }

    public bool IsYuLing
    {
        get
        {
            return GoodsConst.IsYuLing(_goodsId);
        }
    }

    bool _IsGray = false;
    public bool IsGray
    {
        get { return _IsGray; }
        set
        {
            // Only six sprites are grayed: background, effect background, color border, icon,
            // level tag and highlight. Sprites without an atlas are skipped.
            _IsGray = value;

            if (spriteBackground && spriteBackground.atlas)
            {
                spriteBackground.IsGray = _IsGray;
            }

            if (spriteEffectBackground && spriteEffectBackground.atlas)
            {
                spriteEffectBackground.IsGray = _IsGray;
            }

            if (spriteColorBorder && spriteColorBorder.atlas)
            {
                spriteColorBorder.IsGray = _IsGray;
            }

            if (spriteIcon && spriteIcon.atlas)
            {
                spriteIcon.IsGray = _IsGray;
            }


            if (spriteLevelTag && spriteLevelTag.atlas)
            {
                spriteLevelTag.IsGray = _IsGray;
            }
            if (spriteHightlight && spriteHightlight.atlas)
            {
                spriteHightlight.IsGray = _IsGray;
            }
        }
    }



    public enum ItemBorderType
    {
        BorderTypeNone = 0,

        BorderDefault = 1,

        BorderSpecial = 2,
    }
    //图标显示提示更新的器件
    public EquiptTipsState equiptTipsState;
}
