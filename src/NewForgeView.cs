/*
 * Drives a forging panel in which the player picks a suit, then an equipment position within it,
 * then sees what forging that piece to its next grade costs and grants. HandleAfterOpenView builds
 * one button per suit and selects a default suit. A suit click fills the position slots, and a
 * position toggle loads the matching SysSuit entry into curId, curGrade, curPos and nextVo. Those
 * fields then feed ShowPosInfo, the forge request and the refresh in DataUpdated. Suit buttons,
 * attribute rows and grouped attribute blocks all reuse pooled children: they reactivate existing
 * ones, clone a template for the rest and hide the surplus.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.effect;
using com.game.Public.Rules;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.effect;

public class NewForgeView : BaseView<NewForgeView>
{
    /// <summary>
    /// Returning true marks the panel as lazily built; the base class acts on this flag.
    /// </summary>
    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// The same id keys the help window in OnHelpBtnClick, so both refer to one entry.
    /// </summary>
    public override int panelID
    {
        get
        {
            return 435;
        }
    }

    /// <summary>
    /// These widget references are resolved once in Init by child path and kept for the panel's
    /// lifetime.
    /// </summary>
    private UILabel lab_noneTips;
    private GameObject go_info;
    private UILabel lab_title;
    private GameObject go_posItem;
    private UITexture tex_posBg;
    private UITextureLoader sp_pos;
    private GameObject go_const;
    private GameObject go_attrList;
    private GameObject temp_Attr;
    private GameObject temp_titleAttr;
    private UIScrollView sv_attr;
    private UITable tab_attr;
    private UILabel lab_suitInfo_title;
    private Button btn_forge;
    private GameObject go_none;

    private Button btn_help;

    private GameObject go_suitBtn;
    private UIGrid grid_suitBtn;
    private GameObject temp_suitBtn;
    private GameObject go_Pos;

    private GameObject go_markRoot;
    private GameObject go_suitBtnMark;
    private BoxCollider box_container;
    private UIToggle tog_wepon;
    private UITextureLoader bg_loader;
    private UILabel lab_fight;
    private GameObject go_attr;
    private UIGrid gri_attr;
    private UIGrid gri_baseAttr;
    protected override void Init()
    {
        base.Init();
        lab_noneTips = FindInChild<UILabel>("lab_noneTips");
        go_info = FindChild("go_info");
        lab_title = FindInChild<UILabel>("go_info/title/lab_title");
        go_posItem = FindChild("go_info/go_posItem");
        tex_posBg = FindInChild<UITexture>("go_info/go_posItem/tex_posBg");
        sp_pos = FindInChild<UITextureLoader>("go_info/go_posItem/sp_pos");
        go_const = FindChild("go_info/item");
        go_attrList = FindChild("go_info/go_attrList");
        temp_Attr = FindChild("go_info/go_attrList/temp_Attr");
        temp_titleAttr = FindChild("go_info/go_attrList/temp_titleAttr");
        sv_attr = FindInChild<UIScrollView>("go_info/go_attrList/sv_attr");
        tab_attr = FindInChild<UITable>("go_info/go_attrList/sv_attr/tab_attr");
        lab_suitInfo_title = FindInChild<UILabel>("go_info/go_attrList/lab_suitInfo_title");
        btn_forge = FindInChild<Button>("btn_forge");
        // Handlers are attached here once, so reopening the panel does not stack duplicate click
        // callbacks.
        btn_forge.onClick = OnForgeBtnClick;
        btn_help = FindInChild<Button>("btn_help");
        btn_help.onClick = OnHelpBtnClick;
        go_suitBtn = FindChild("go_suitBtn");
        grid_suitBtn = FindInChild<UIGrid>("go_suitBtn/grid_suitBtn");
        temp_suitBtn = FindChild("go_suitBtn/temp_suitBtn");
        go_Pos = FindChild("go_Pos");
        go_markRoot = FindChild("go_markRoot");
        go_suitBtnMark = FindChild("go_markRoot/go_suitBtnMark");
        // The tips label is hidden at start and is not turned on again anywhere in this class.
        lab_noneTips.gameObject.SetActive(false);
        box_container = FindInChild<BoxCollider>("go_info/go_attrList/Container");
        bg_loader = FindInChild<UITextureLoader>("bg/leftbg");
        lab_fight = FindInChild<UILabel>("rate/value");
        go_none = FindChild("none");
        go_attr = FindChild("addition");
        gri_attr = FindInChild<UIGrid>("addition/content/grid");
        gri_baseAttr = FindInChild<UIGrid>("go_info/gri_attr");
        // These two buttons only show and hide the extra-attribute popup. Reposition runs on open
        // because the grid may have been filled while it was inactive.
        FindInChild<Button>("addition/btn_close").onClick = delegate (GameObject o)
        {
            go_attr.SetActive(false);
        };
        FindInChild<Button>("btn_attr").onClick = delegate (GameObject o)
        {
            go_attr.SetActive(true);
            gri_attr.Reposition();
        };
    }
    /// <summary>
    /// Forging needs a selected config. Each missing material in nextVo opens the acquisition guide
    /// for that item and stops the request.
    /// </summary>
    private void OnForgeBtnClick(GameObject go)
    {
        SysSuit cfg = BaseDataMgr.instance.GetDataById<SysSuit>(curId);


        if (cfg != null)
        {
            // Materials 2 and 3 are checked only when material 1 is configured with a positive
            // amount. The first shortfall found wins.
            if (nextVo != null && nextVo.goods1 > 0 && nextVo.goodsnum1 > 0)
            {
                if (GoodsMode.instance.getGoodsCountInBag(nextVo.goods1) < nextVo.goodsnum1)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(nextVo.goods1);
                    return;
                }
                else if (GoodsMode.instance.getGoodsCountInBag(nextVo.goods2) < nextVo.goodsnum2)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(nextVo.goods2);
                    return;
                }
                else if (GoodsMode.instance.getGoodsCountInBag(nextVo.goods3) < nextVo.goodsnum3)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(nextVo.goods3);
                    return;
                }
            }

            // Position and suit are narrowed to byte, so only values up to 255 reach the server
            // unchanged. The view refreshes when ForgeMode raises UPDATE_FORGE_INFO.
            ForgeControl.Instance.Request_14_49((byte)cfg.pos, (byte)cfg.suit);
        }
    }
    private void OnHelpBtnClick(GameObject go)
    {
        RulesView.instance.ShowWindow(panelID);
    }
    /// <summary>
    /// Suit buttons are named by their suit id in ShowSuilBtns. Any child whose name does not parse
    /// as a number is skipped, and the rest get their "hhhd" marker set from ForgeMode.
    /// </summary>
    private void ShowSuitBtnHHHD()
    {
        foreach (Transform item in grid_suitBtn.transform)
        {
            uint sut = 0;
            if (uint.TryParse(item.name, out sut))
            {
                item.Find("hhhd").gameObject.SetActive_EX(ForgeMode.instance.GetSuitHHHD(sut));
            }
        }
    }
    /// <summary>
    /// Only the suggested suit is used here. If no button carries that suit's name, nothing is
    /// selected.
    /// </summary>
    private void ShowDefault()
    {
        uint suit = 0;
        uint pos = 0;
        ForgeMode.instance.GetDefaultCanForge(ref suit, ref pos);
        Transform tf = grid_suitBtn.transform.Find(suit.ToString());
        if (tf != null)
        {
            OnSuitBtnClick(tf.gameObject);
        }
    }

    /// <summary>
    /// The shared marker object is reparented under the clicked button, so only one button shows it
    /// at a time.
    /// </summary>
    private void OnSuitBtnClick(GameObject go)
    {
        if (go != null)
        {
            UtilsHelper.AddChild(go.transform, go_suitBtnMark.transform, true);
            uint suit = 0;
            if (uint.TryParse(go.name, out suit))
            {
                // curSuit is stored before the position list is rebuilt, because later refreshes
                // in DataUpdated reuse it.
                curSuit = suit;
                ShowSuilPosList(suit);

                uint canForgeID = 0;
                if (curId == 0)
                {
                    canForgeID = ForgeMode.instance.GetDefaultCanForgeWithSuit(suit);
                }
                else
                {
                    SysSuit data = BaseDataMgr.instance.GetDataById<SysSuit>(curId);
                    if (data != null)
                    {
                        SysSuit isCanForge = BaseDataMgr.instance.GetItem<SysSuit>((x) => { return x.suit == suit && x.pos == data.pos; });
                        if (isCanForge != null)
                        {
                            canForgeID = isCanForge.id;
                        }

                    }
                }

                // tog_wepon holds the position-1 toggle from the latest ShowSuilPosList call.
                // Forcing it on makes the weapon slot the visible choice after a suit switch.
                if (tog_wepon != null)
                {
                    tog_wepon.ForceSetValueTrue();
                }
            }
            // The background path ends in curSuit, so it changes only when the name parsed;
            // otherwise the previous suit's background is loaded again.
            bg_loader.Load("UI/Alchemy/texture/GZ_diwen0" + curSuit);
        }
    }


    /// <summary>
    /// One button is made per suit title entry, reusing existing grid children by index. New clones
    /// get the click handler and label binding only once, at creation.
    /// </summary>
    private void ShowSuilBtns()
    {
        List<SysSuit> allSuit = ForgeMode.instance.GetSuitTitleList();
        int index = 0;
        if (allSuit != null)
        {
            Transform tf;
            foreach (var item in allSuit)
            {

                if (index < grid_suitBtn.transform.childCount)
                {
                    tf = grid_suitBtn.transform.GetChild(index);
                    tf.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_suitBtn);
                    tf = go.transform;
                    UtilsHelper.AddChild(grid_suitBtn.transform, tf, true);
                    go.AddMissingComponent<Button>().onClick = OnSuitBtnClick;
                    go.AddMissingComponent<Button>().label = go.transform.GetComponentInChildren<UILabel>();
                }
                index++;
                // Button names must be the plain suit id, because ShowDefault, ShowSuitBtnHHHD and
                // OnSuitBtnClick all parse or look up children by that name.
                tf.name = item.suit.ToString();
                tf.gameObject.AddMissingComponent<Button>().label.text = item.name;
            }
        }


        // Children from index onward are hidden from the end backwards, so a shorter suit list
        // leaves no stale buttons visible.
        int pi = grid_suitBtn.transform.childCount;
        while (index < pi)
        {
            grid_suitBtn.transform.GetChild(--pi).gameObject.SetActive_EX(false);
        }
        grid_suitBtn.Reposition();
        ShowSuitBtnHHHD();
    }

    /// <summary>
    /// onStateChange fires on both check and uncheck. Only the newly checked toggle, read from
    /// UIToggle.current, updates the selection.
    /// </summary>
    private void OnPosItemBtnClick(bool b)
    {
        if (b)
        {
            // The toggle name is suit*1000 + val*10 + pos (set in ShowSuilPosList) and is parsed
            // directly as a SysSuit id.
            if (uint.TryParse(UIToggle.current.name, out curId))
            {
                SysSuit cfg = BaseDataMgr.instance.GetDataById<SysSuit>(curId);
                bool matEnough = ForgeMode.instance.CanForgeWithMat(curId);
                // No entry exists for val 0, meaning the position has not been forged. Adding 10
                // moves to the grade-1 entry and curGrade is marked 0. Example: suit 3, pos 2, val
                // 0 gives 3002, which becomes 3012.
                if (cfg == null)
                {
                    curId += 10;
                    cfg = BaseDataMgr.instance.GetDataById<SysSuit>(curId);
                    curGrade = 0;
                    matEnough = ForgeMode.instance.CanForgeWithMat(curId, false);
                }
                else
                {
                    curGrade = cfg.grade;
                }
                curPos = cfg.pos;
                bool canForge = ForgeMode.instance.CanForge(curId);
                // The cached attribute blocks are cleared before ShowPosInfo rebuilds them for the
                // new selection.
                oldList.Clear();
                pList.Clear();

                ShowPosInfo(curId, matEnough, canForge, false);
            }
        }
    }
    /// <summary>
    /// The grade-1 entries of the suit act as one row per position, sorted by ascending pos. They
    /// fill the fixed slots under go_Pos by index, so go_Pos needs at least as many children as
    /// there are positions.
    /// </summary>
    private void ShowSuilPosList(uint suit, bool restSV = true)
    {
        UIToggle tog_sellect = null;
        uint curGradSuit = 0;

        List<SysSuit> all = ForgeMode.instance.GetSuitList(suit);
        all = all.FindAll(delegate (SysSuit o)
        {
            return o.grade == 1;
        });
        int index = 0;
        if (all != null)
        {
            all.Sort(delegate (SysSuit x, SysSuit y)
            {
                if (x.pos < y.pos)
                {
                    return -1;
                }
                else if (x.pos > y.pos)
                {
                    return 1;
                }
                return 0;
            });
            foreach (var item in all)
            {
                Transform tf = go_Pos.transform.GetChild(index);
                tf.gameObject.SetActive_EX(true);
                index++;
                // val is the level the player holds for this suit at this position, read from the
                // equip-position prefix list. It stays 0 when no prefix matches.
                PCustomDataType.PEquipPos pp = ForgeMode.instance.GetEquipPos(item.pos);
                uint val = 0;
                if (pp != null)
                {
                    for (int j = 0; j < pp.prefix.Count; j++)
                    {
                        if (pp.prefix[j].key == item.suit)
                        {
                            val = pp.prefix[j].val;
                        }
                    }
                }

                SysSuit cfg = ForgeMode.instance.GetCurPosSuit(item.pos, item.suit);
                if (val == 0)
                {
                    tf.gameObject.FindInChild<UISprite>("grade").spriteName = string.Empty;
                }
                else
                {
                    tf.gameObject.FindInChild<UISprite>("grade").SetItemIcon("jb_" + val + "j");
                }

                // The name encodes the id later parsed by OnPosItemBtnClick. Example: suit 3, val
                // 2, pos 1 gives 3000 + 20 + 1 = 3021.
                tf.name = (item.suit * 1000 + val * 10 + item.pos).ToString();
                UIToggle tog = tf.gameObject.FindInChild<UIToggle>();
                tog.onStateChange = OnPosItemBtnClick;
                if (item.pos == 1)
                {
                    tog_wepon = tog;
                }

                // The slot with the lowest val is preselected, and the first one wins ties.
                // Example: vals 2, 0, 1 select the second slot.
                if (tog_sellect == null || val < curGradSuit)
                {
                    curGradSuit = val;
                    tog_sellect = tog;
                }

                if (ForgeMode.instance.CanForgeWithMat(item.suit * 1000 + val * 10 + item.pos))
                {
                    tf.Find("go_hhhd").gameObject.SetActive_EX(true);
                }
                else
                {
                    tf.Find("go_hhhd").gameObject.SetActive_EX(false);
                }
                UITextureLoader tex = tf.Find("icon_pos").GetComponent<UITextureLoader>();
                UITexture posbg = tf.Find("icon_pos").GetComponent<UITexture>();
                // An unforged position (val 0) draws its icon with the gray circle shader, while
                // forged ones use the normal colored shader.
                if (val == 0)
                {
                    posbg.shader = Shader.Find("Unlit/Sprite-CircleGray");
                }
                else
                {
                    posbg.shader = Shader.Find("Unlit/Transparent Colored");
                }
            }
        }

        if (tog_sellect != null)
        {
            // Selection is deferred through vp_Timer with zero delay, so the toggle is switched on
            // in a later timer update rather than in the middle of this rebuild.
            vp_Timer.In(0f, () =>
            {
                tog_sellect.ForceSetValueTrue();
            });
        }

        // The popup grid is sized to the suit's base attribute count, and the power label shows
        // the suit's total from ForgeMode.
        List<PCustomDataType.PKeyValue> atts = ForgeMode.instance.GetBaseAttr(suit);
        List<GameObject> list = VoUtils.GetGameObjList(gri_attr, atts.Count);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].FindInChild<UILabel>("name").text = PlayerConst.getPropertyNameById((PropertyConst)atts[i].key, false);
            list[i].FindInChild<UILabel>("num").text = VoUtils.GetAttr(atts[i].val, atts[i].key);
        }
        lab_fight.text = ForgeMode.instance.GetFight(suit).ToString();
    }
    /// <summary>
    /// pos is a SysSuit id here. When curGrade is 0 the entry itself is the next target; otherwise
    /// the target is id+10, one grade up.
    /// </summary>
    private void ShowPosInfo(uint pos, bool matEng, bool canForge, bool restSV = true)
    {
        nextVo = null;
        if (curGrade == 0)
        {
            nextVo = BaseDataMgr.instance.GetDataById<SysSuit>(pos);
        }
        else
        {
            nextVo = BaseDataMgr.instance.GetDataById<SysSuit>(pos + 10);
        }
        if (nextVo != null)
        {
            go_const.SetActive(true);
            lab_title.text = string.Format("{0}阶【{1}】{2}", nextVo.grade, nextVo.name, GoodsConst.GetEquipPosName((int)nextVo.pos));
            sp_pos.Load("UI/Alchemy/texture/YM_" + nextVo.pos);
            ShowConst(nextVo, canForge);
            btn_forge.gameObject.SetActive_EX(canForge);
            btn_forge.FindChild("hhhd").gameObject.SetActive_EX(matEng);

            // The "none" panel appears only when no further grade exists; then the title still
            // shows the current entry and the forge button and cost are hidden.
            go_none.SetActive(false);
        }
        else
        {
            nextVo = BaseDataMgr.instance.GetDataById<SysSuit>(pos);
            lab_title.text = string.Format("{0}阶【{1}】{2}", nextVo.grade, nextVo.name, GoodsConst.GetEquipPosName((int)nextVo.pos));
            sp_pos.Load("UI/Alchemy/texture/YM_" + nextVo.pos);
            btn_forge.gameObject.SetActive_EX(false);
            go_const.SetActive(false);
            go_none.SetActive(true);
        }
        // The attribute sections always describe the entry passed in, not nextVo.
        SysSuit data = BaseDataMgr.instance.GetDataById<SysSuit>(pos);
        SetSuitAttr(data);
        ShowBaseAttr(data);
    }
    /// <summary>
    /// Only the first material is displayed. Its count label uses one color tag when the bag holds
    /// enough and another when it does not.
    /// </summary>
    private void ShowConst(SysSuit cfg, bool show)
    {
        var ic = go_const.AddMissingComponent<ItemContainer>();

        ic.initContainer();

        ic.setGoods(cfg.goods1, 0, true);
        uint count = GoodsMode.instance.getGoodsCountInBag(cfg.goods1);
        ic.labelNumber.text = (count >= cfg.goodsnum1 ? "[25a750]" : "[ff0000]") + count + "/" + cfg.goodsnum1;
        ic.updateGoodsSprite();
    }

    /// <summary>
    /// Each attribute row pairs a key with its value. Rows with key 0 or no value are skipped.
    /// </summary>
    private void ShowBaseAttr(SysSuit cfg)
    {
        SysSuit next = BaseDataMgr.instance.GetDataById<SysSuit>(cfg.id + 10);
        List<PCustomDataType.PKvt> list = new List<PCustomDataType.PKvt>();
        if (cfg.attribute != null && cfg.attribute.Length > 0)
        {
            for (int i = 0; i < cfg.attribute.Length; i++)
            {
                if (cfg.attribute[i][0] == 0 || cfg.attribute[i].Length == 1)
                {
                    continue;
                }
                uint nextv = 0;
                if (next != null)
                {
                    // type holds the gain for display. Once the position is open it is the
                    // difference to the next grade, for example 150 - 100 = 50; before that it is
                    // the current value; at the top grade it is 0. The next entry must list its
                    // attributes in the same order.
                    if (ForgeMode.instance.HasPosOpend(cfg.id))
                    {
                        nextv = next.attribute[i][1] - cfg.attribute[i][1];
                    }
                    else
                    {
                        nextv = cfg.attribute[i][1];
                    }
                }
                else
                {
                    nextv = 0;
                }
                list.Add(new PCustomDataType.PKvt
                {
                    key = cfg.attribute[i][0],
                    val = cfg.attribute[i][1],
                    type = nextv
                });
            }
        }
        ShowSubAttr(gri_baseAttr, list, ForgeMode.instance.HasPosOpend(cfg.id));
    }
    /// <summary>
    /// One block is built per grade-1 suit bonus tier, which is then swapped for the highest-graded
    /// version the player has enough pieces for.
    /// </summary>
    private void SetSuitAttr(SysSuit vo)
    {
        sv_attr._Reset_(new Vector3());
        pList = new List<Propetry>();
        lab_suitInfo_title.text = string.Format("【{0}】套装", vo.name);
        // Each lvlList pair reads as a grade (key) and the number of pieces held at that grade
        // (val).
        List<PCustomDataType.PKeyValue> lvlList = ForgeMode.instance.GetSuitNum(vo.suit);

        List<SysSuitAttVo> list = BaseDataMgr.instance.GetItems<SysSuitAttVo>((x) => { return x.suit == vo.suit && x.grade == 1; });
        for (int i = 0; i < list.Count; i++)
        {
            SysSuitAttVo attVo = list[i];
            bool opend = false;
            // The scan runs from the end and takes the first pair whose count meets the tier.
            // Example: tier of 4 with pairs (1,6),(2,4),(3,2) skips (3,2) and picks grade 2.
            for (int j = lvlList.Count - 1; j >= 0; j--)
            {
                if (lvlList[j].val >= attVo.num)
                {
                    opend = true;
                    attVo = BaseDataMgr.instance.GetItem<SysSuitAttVo>((x) => { return x.suit == vo.suit && x.grade == lvlList[j].key && x.num == attVo.num; });
                    break;
                }
            }

            if (attVo.attribute != null && attVo.attribute.Length > 0)
            {
                List<PCustomDataType.PKvt> attr = new List<PCustomDataType.PKvt>();
                for (int j = 0; j < attVo.attribute.Length; j++)
                {
                    if (attVo.attribute[j][0] == 0 || attVo.attribute[j].Length == 1)
                    {
                        continue;
                    }
                    attr.Add(new PCustomDataType.PKvt
                    {
                        key = attVo.attribute[j][0],
                        val = attVo.attribute[j][1]
                    });

                }
                // Tiers without attributes are left out. The opend flag later chooses between
                // active and grayed colors.
                pList.Add(new Propetry { title = string.Format("【{0}件】属性加成:({1}阶)", attVo.num, attVo.grade), opend = opend, list = attr });
            }
        }

        ShowSttr(pList);
    }
    private void ShowAttr(SysSuit cfg, bool restSV = true)
    {
        if (restSV)
        {
            sv_attr._Reset_(new Vector3());
        }
        oldList = pList;
        pList = new List<Propetry>();
        oldPos = curPos;
        ShowSttr(oldList);
    }
    private List<Propetry> oldList = new List<Propetry>();
    private List<Propetry> pList = new List<Propetry>();


    private void AttrMove(int attrNum)
    {
        orgPos = tab_attr.transform.localPosition;
        tab_attr.transform.localPosition = new Vector3(tab_attr.transform.localPosition.x, 0, 0);
        tp = TweenPosition.Begin(tab_attr.gameObject, 0.5f, new Vector3(tab_attr.transform.localPosition.x, 153 + attrNum * 22, 0));
        box_container.enabled = false;
        EffectMgr.Instance.CreateUIEffect("10036", Vector3.zero, null, false, (obj) =>
        {
            if (obj != null)
            {
                TrailRenderer[] trs = obj.GetComponentsInChildren<TrailRenderer>(true);
                foreach (var item in trs)
                {
                    item.Clear();
                }

                obj.FindInChild<EffectControler>().SetLoop(true);
                obj.transform.parent = btn_forge.label.transform;
                obj.transform.localPosition = Vector3.zero;

                obj.transform.parent = sp_pos.transform;
                EffectDepth effectDepth = obj.AddMissingComponent<EffectDepth>();
                TweenPosition objTween = TweenPosition.Begin(obj, 1f, Vector3.zero);
                EventDelegate.Add(objTween.OnEnd, () =>
                {
                    GameObject.Destroy(obj);
                });
            }
        }, priority: Priority.UIObj);
        EventDelegate.Add(tp.OnEnd, () =>
        {
            if (!IsOpened) return;
            ShowSttr(pList);
            box_container.enabled = true;
            tab_attr.transform.localPosition = orgPos;
            sv_attr._Reset_(new Vector3());
        });
    }

    private GameObject Effect;
    /// <summary>
    /// The effect is loaded only while none is attached. It is parented under the power label and
    /// layered above it through EffectDepth.
    /// </summary>
    private void LoadEffect()
    {
        if (!Effect)
        {
            AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", (obj) =>
            {
                if (obj != null && lab_fight != null)
                {
                    obj.name = "effect";
                    Effect = NGUITools.AddChild(lab_fight.gameObject, obj);
                    EffectDepth effectDepth = Effect.AddMissingComponent<EffectDepth>();
                    effectDepth.AddLayer(lab_fight, "NGUI", false, 1);
                }
            },priority:Priority.defalt);
        }
    }

    /// <summary>
    /// This runs on close, so the next open loads a fresh effect.
    /// </summary>
    private void DisposeEffect()
    {
        if (Effect)
        {
            GameObject.Destroy(Effect);
            Effect = null;
        }
    }

    private TweenPosition tp;

    /// <summary>
    /// Blocks come from tab_attr children or clones of temp_titleAttr. Entries with empty lists
    /// take no block, so the block index can fall behind the list index.
    /// </summary>
    private void ShowSttr(List<Propetry> list = null)
    {
        if (list == null)
        {
            list = pList;
        }
        int index = 0;
        foreach (var item in list)
        {
            if (item.list != null && item.list.Count > 0)
            {
                Transform tf;
                if (index < tab_attr.transform.childCount)
                {
                    tf = tab_attr.transform.GetChild(index);
                    tf.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_titleAttr);
                    tf = go.transform;
                    UtilsHelper.AddChild(tab_attr.transform, tf, true);
                }
                index++;

                tf.gameObject.FindInChild<UILabel>("lab_title").text = (item.opend ? "[402d27]" : "[7e7570]") + item.title; ;
                UIGrid grid = tf.gameObject.FindInChild<UIGrid>("grid_attr");

                ShowSubAttr(grid, item.list, item.opend);

                int temp = item.list != null ? item.list.Count : 0;
            }
        }
        int i = tab_attr.transform.childCount;
        while (index < i)
        {
            tab_attr.transform.GetChild(--i).gameObject.SetActive_EX(false);
        }
        tab_attr.Reposition();
    }

    /// <summary>
    /// The key/value pairs are first turned into display strings. Values containing "+" get a
    /// different color from the others, and every row is gray while the section is not opened.
    /// </summary>
    private void ShowSubAttr(UIGrid grid, List<PCustomDataType.PKvt> list, bool opend)
    {
        int index = 0;
        if (list != null)
        {
            Dictionary<string, string> attrDic = PlayerConst.GetAttrByPKeyValue(list, true);
            foreach (var item in attrDic)
            {
                Transform tf;
                if (index < grid.transform.childCount)
                {
                    tf = grid.transform.GetChild(index);
                    tf.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_Attr);
                    tf = go.transform;
                    UtilsHelper.AddChild(grid.transform, tf, true);
                }

                if (item.Value.Contains("+"))
                {
                    tf.gameObject.FindInChild<UILabel>("lab_k").text = (opend ? "[925d3c]" : "[7e7570]") + item.Key; ;
                    tf.gameObject.FindInChild<UILabel>("lab_v").text = (opend ? "[925d3c]" : "[7e7570]") + item.Value;
                }
                else
                {
                    tf.gameObject.FindInChild<UILabel>("lab_k").text = (opend ? "[129f31]" : "[7e7570]") + item.Key; ;
                    tf.gameObject.FindInChild<UILabel>("lab_v").text = (opend ? "[129f31]" : "[7e7570]") + item.Value;
                }
                index++;
            }
        }
        // Rows beyond the attribute count are hidden from the end, and the grid is then
        // repositioned so only the active rows are laid out.
        int i = grid.transform.childCount;
        while (index < i)
        {
            grid.transform.GetChild(--i).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
    }
    /// <summary>
    /// Suit buttons must exist before ShowDefault, because it finds the default suit's button by
    /// name.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        ShowSuilBtns();

        ShowDefault();
        LoadEffect();

    }
    protected override void HandleBeforeCloseView()
    {
        // The marker is returned to its root before state is reset, so it is not left inside a
        // pooled button. curId back at 0 sends the next suit click down the default-id branch.
        UtilsHelper.AddChild(go_markRoot.transform, go_suitBtnMark.transform, false);
        curId = 0;
        curPos = 0;
        curSuit = 0;
        nextVo = null;
        base.HandleBeforeCloseView();
        DisposeEffect();
    }
    /* 注册更新处理器 */
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        ForgeMode.instance.dataUpdated += DataUpdated;
    }

    /* 注销更新处理器 */
    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        ForgeMode.instance.dataUpdated -= DataUpdated;
    }
    private uint curSuit;
    private uint curId;
    private uint curPos;
    private uint curGrade;

    private SysSuit nextVo;

    /// <summary>
    /// On a forge update the markers and position list are refreshed, then the selection moves up
    /// one grade. Example: curId 3011 with grade 1 becomes 3021 with grade 2, showing 3031 as next.
    /// An unforged 3011 with grade 0 keeps its id and gets grade 1, showing 3021.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (code == ForgeMode.instance.UPDATE_FORGE_INFO)
        {
            ShowSuitBtnHHHD();
            ShowSuilPosList(curSuit, false);
            bool canForge = ForgeMode.instance.CanForge(curId);
            bool matEnough = ForgeMode.instance.CanForgeWithMat(curId);
            // canForge and matEnough are read for the id before it moves up, and that is what
            // ShowPosInfo receives.
            if (curGrade != 0)
            {
                curId += 10;
            }
            curGrade++;

            ShowPosInfo(curId, matEnough, canForge);
        }
        else if (code == ForgeMode.instance.UPDATE_FORGE_ERROR)
        {
        }
    }





    private uint oldPos;

    private Vector3 orgPos;
}
