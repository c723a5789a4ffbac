/*
 * Drives an equipment polishing panel with a list of equipment slots for one of two equipment
 * sets, up to five polish attributes for the selected item, and a material cost with a polish
 * button. Switching sets rebuilds the list and auto-selects the first slot. Selecting a slot sets
 * currentPos, resets curAttrPos, and redraws the attributes, the large item icon and the cost, in
 * that order. Picking an attribute sets the 1-based curAttrPos and re-reads the cost. The polish
 * button checks the bag, asks for confirmation when that attribute is already at its cap, then
 * sends the item id and slot, and a successful polish re-fetches the item and redraws everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.module.effect;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.vo;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

public class AttachMagicView : BaseView<AttachMagicView>
{
    UIGrid gri_equip;

    /// <summary>
    /// Equipment set being shown: 2 for the first toggle, 24 for the second. It is passed to
    /// GetCurEquipSetList and to IsOpen, which treats 2 as always unlocked.
    /// </summary>
    byte curPos = 2;
    /// <summary>
    /// Selected equipped item, or null when the chosen slot is empty; every refresh method branches
    /// on it.
    /// </summary>
    PCustomDataType.PGoods currentPos;
    PCustomDataType.PGoods curItem;
    SysItemVo curItemVo;
    /// <summary>
    /// 1-based index of the chosen polish attribute, 0 when none is chosen. It picks the price
    /// column in GetConst and is sent as the slot in the polish request.
    /// </summary>
    int curAttrPos;

    UILabel lab_value;
    UISprite sp_icon;
    ItemContainer equip;
    UISprite curequipPos;
    GameObject temp_const;
    GameObject go_const;
    UILabel lab_constTitle;
    UILabel lab_attrTitle;
    UILabel lab_xing;

    UIToggle tog_second;
    UIToggle tog_first;
    UIScrollView sc_equipList;

    GameObject go_tips;
    UILabel lab_tips;
    Button btn_show;
    UILabel lab_power;
    Button btn_polish;
    UISprite sp_second_lock;



    GameObject go_markRoot;
    GameObject go_equipMark;
    GameObject PowerEffect;
    /// <summary>
    /// Polish term table reloaded on each open; GetShow filters it per equipment position.
    /// </summary>
    List<SysPolishTerm> termList = new List<SysPolishTerm>();

    public override bool IsLazyUI { get { return true; } }

    #region 加载界面
    public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }//对应到UI根节点下的分节点

    public override int panelID { get { return 500; } }

    protected override void Init()
    {
        lab_power = FindInChild<UILabel>("zhanli/zhanli");
        gri_equip = FindInChild<UIGrid>("left/scrollview/grid");
        go_const = FindChild("go_const");
        temp_const = go_const.FindChild("temp_const");
        lab_constTitle = go_const.FindInChild<UILabel>("lab_constTitle");
        lab_attrTitle = FindInChild<UILabel>("lab_attrTitle");
        lab_xing = FindInChild<UILabel>("lab_xing");
        lab_value = FindInChild<UILabel>("cost/num");
        sp_icon = FindInChild<UISprite>("cost/icon");
        equip = FindChild("equip").AddMissingComponent<ItemContainer>();
        curequipPos = FindInChild<UISprite>("pos");
        tog_second = FindInChild<UIToggle>("second");
        sp_second_lock = tog_second.FindInChild<UISprite>("sp_lock");
        sp_second_lock.IsGray = true;
        tog_first = FindInChild<UIToggle>("first");
        sc_equipList = FindInChild<UIScrollView>("left/scrollview");
        go_tips = FindChild("tips");
        lab_tips = FindInChild<UILabel>("tips/pro");
        // Both toggles share one handler, which acts only for the toggle that turns on.
        tog_first.onStateChange = tog_second.onStateChange = OnStateChange;
        btn_show = FindInChild<Button>("btn_show");
        // The tips popup is opened by this button and closed by clicking the popup area itself.
        btn_show.onClick = delegate { go_tips.SetActive(true); };
        FindInChild<UIWidgetContainer>("tips").onClick = delegate { go_tips.SetActive(false); };
        btn_polish = FindInChild<Button>("btn_polish");
        btn_polish.onClick = delegate
        {
            if (currentPos == null)
            {
                MessageManager.Show("当前没有可附魔的位置", MessageManager.ShowType.NORMAL);
                return;
            }
            // A zero cost skips the bag check. With too few materials, the acquisition guide opens
            // instead of sending the request.
            if (costId != 0 && costNum > 0)
            {
                if (GoodsMode.Instance.getGoodsCountInBag(costId) < costNum)
                {
                    GoodsGuideToGetView.Instance.OpenTheView(costId);
                    return;
                }
            }
            //检查洗练属性是否满了
            int index = curAttrPos - 1;
            SysEquipVo equipData = BaseDataMgr.instance.getEquipVo(currentPos.goodsId);
            uint max = AttachMagicMode.Instance.GetMax(currentPos.equip[0].polishAttrs[index].attrId, equipData.grade);
            // True here means the attribute value is at or above its cap for this grade. That
            // triggers a confirmation dialog before the same request is sent.
            bool isCanPolish = currentPos.equip[0].polishAttrs[index].attrVal >= max;
            if (isCanPolish)
            {
                ConfirmMgr.Instance.ShowCommonAlert("当前洗练的属性已满，是否继续洗练？", "OK_CANCEL",
                    delegate () {
                        PolishControl.Instance.Request_14_11(currentPos.id, new List<uint>() { (uint)curAttrPos });
                    }
                    );
                return;
            }

            PolishControl.Instance.Request_14_11(currentPos.id, new List<uint>() { (uint)curAttrPos });
        };
        // The selection mark is moved under whichever slot is clicked; go_markRoot holds it while
        // nothing is selected.
        go_markRoot = FindChild("go_markRoot");
        go_equipMark = go_markRoot.FindChild("go_equipMark");
    }

    void OnStateChange(bool b)
    {
        // Turning one toggle on turns its partner off, which also calls this handler; only the
        // call for the toggle turning on acts.
        if (b)
        {
            if (UIToggle.current == tog_first)
            {
                curPos = 2;
            }
            else
            {
                // The second set is gated by an open check. If it fails, the first toggle is
                // forced back on and curPos stays unchanged.
                if (!OpenLevelLimitManager.CheckOpenState(530, true))
                {
                    tog_first.ForceSetValueTrue();
                    return;
                }
                curPos = 24;
            }

            // Clearing the selection makes UpdateEquipList auto-select the first slot of the newly
            // shown set.
            currentPos = null;
            UtilsHelper.AddChild(go_markRoot.transform, go_equipMark.transform, false);
            UpdateEquipList();
            sc_equipList.ResetPosition();
        }
    }
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        btn_polish.label.text = "洗炼";
        lab_attrTitle.text = "请勾选 需要洗炼的属性";
        lab_xing.text = string.Empty;
        lab_constTitle.text = "消耗材料";
    }


    #endregion

    /// <summary>
    /// Handles a click on a list slot, and is also called directly by UpdateEquipList to
    /// auto-select the first slot.
    /// </summary>
    void OnEquipItemBtnClick(GameObject go)
    {
        ItemContainer con = go.FindChild("icon").GetComponent<ItemContainer>();
        UIWidget frame = go.FindInChild<UIWidget>("bg");
        // Moves the mark onto the clicked slot at its bg frame's position; UpdateInfo later reads
        // the mark's parent name.
        UtilsHelper.AddChild(go.transform, go_equipMark.transform, true, Vector3.one, frame.transform.localPosition);
        // Resetting the attribute lets UpdateAttrPos pick attribute 1 again for the newly selected
        // item.
        curAttrPos = 0;
        // An inactive icon marks an empty slot, so the container's goods info is not used there.
        if (go.FindChild("icon").activeSelf)
        {
            currentPos = con.GoodsInfo;
        }
        else
        {
            currentPos = null;
        }
        if (currentPos != null && IsOpen(curPos, (byte)VoUtils.GetEquiptVo(currentPos).pos))
        {
            go_const.SetActive_EX(true);
            UpdateAttrPos();
            UpdateInfo();
            UpdateItem();
        }
        else
        {
            // The cost panel and button are hidden after the refreshes, because UpdateAttrPos
            // turns them on when the item has five stars.
            UpdateAttrPos();
            UpdateInfo();
            UpdateItem();
            go_const.SetActive_EX(false);
            btn_polish.gameObject.SetActive_EX(false);
        }
    }

    /// <summary>
    /// Set type 2 is always open. For other sets, a SysEquipOpenTwo row whose id equals the slot
    /// position requires the player level to reach its lvl, and a position with no row counts as
    /// open. E.g. type 24, pos 3, row lvl 60, player level 55 gives locked.
    /// </summary>
    bool IsOpen(byte type, byte pos)
    {
        if (type == 2)
        {
            return true;
        }
        SysEquipOpenTwo equip2Open = BaseDataMgr.instance.GetItem<SysEquipOpenTwo>(x => x.id == pos);
        if (equip2Open != null)
        {
            if (MeVo.instance.Level >= equip2Open.lvl)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    void UpdateEquipList()
    {
        // Items are matched to slots by equip[0].pos, not by their order in this list.
        List<PCustomDataType.PGoods> equipList = RoleMode.Instance.GetCurEquipSetList(curPos, true);
        List<GameObject> conList = VoUtils.GetGameObjList(gri_equip, 10);
        for (int i = 0; i < conList.Count; i++)//0-9共10件装备
        {

            // Loop index 0 maps to equipment position 1, index 9 to position 10.
            int pos = i + 1;//装备位置索引从1开始
            PCustomDataType.PGoods goods = equipList.Find(o => o.equip[0].pos == pos);
            SysEquipVo equipVo = null;
            // An empty position shows its name and placeholder sprite "pos" plus the number, with
            // the icon hidden.
            if (goods == null)
            {
                conList[i].FindInChild<UILabel>("bg/name").text = VoUtils.GetEquipPosName(pos);
                conList[i].FindInChild<UISprite>("pos").SetActive(true);
                conList[i].FindInChild<UISprite>("pos").spriteName = "pos" + (pos);
                conList[i].FindChild("icon").SetActive(false);
                conList[i].FindChild("hhhd").SetActive_EX(false);
            }
            else
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
                conList[i].FindInChild<UISprite>("pos").SetActive(false);
                conList[i].FindChild("icon").SetActive(true);
                conList[i].FindInChild<UILabel>("bg/name").text = equipVo.name;
                ItemContainer con = conList[i].FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
                con.setGoods(goods.goodsId, goods.id, true);
                con.updateGoodsSprite();
            }
            // Filled and empty slots get the same click handler, so an empty slot can be selected
            // too.
            conList[i].FindInChild<Button>((null)).onClick = OnEquipItemBtnClick;

            var go_lock = conList[i].FindChild("sp_lock");
            if (IsOpen(curPos, (byte)pos))
            {
                go_lock.SetActive_EX(false);
            }
            else
            {
                // Locked slots show the required level from the same SysEquipOpenTwo row that
                // IsOpen checked, or no text when no row exists.
                go_lock.SetActive_EX(true);
                UILabel lab_lock = go_lock.FindInChild<UILabel>("lab_");
                SysEquipOpenTwo equip2Open = BaseDataMgr.instance.GetItem<SysEquipOpenTwo>(x => x.id == pos);
                if (equip2Open != null)
                {
                    lab_lock.text = string.Format("{0}级开启", equip2Open.lvl);
                }
                else
                {
                    lab_lock.text = string.Empty;
                }

            }
        }
        // Only with no selection is the first slot auto-clicked. After a successful polish
        // currentPos is already set, so the selection is kept.
        if (currentPos == null)
        {
            if (conList.Count > 0)
            {
                GameObject go = conList[0];
                OnEquipItemBtnClick(go);
            }
            else
            {
                // With no slots at all, the detail area is drawn in its empty state.
                curAttrPos = 0;
                currentPos = null;
                UpdateAttrPos();
                UpdateInfo();
                UpdateItem();
            }
        }
        gri_equip.Reposition();
    }
    protected override void HandleAfterOpenView()
    {
        SetEquip2OpenState();

        // The term table is loaded before the first toggle is forced on, so GetShow has data when
        // the resulting refresh reaches it.
        termList = BaseDataMgr.instance.GetDataListByType<SysPolishTerm>();
        tog_first.ForceSetValueTrue();
        UpdateItem();
        // If no selection came out of the toggle, the attribute area is still drawn in its locked,
        // empty state.
        if (currentPos == null)
        {
            UpdateAttrPos();
        }
        LoadEffect();
    }
    protected override void HandleBeforeCloseView()
    {
        // Parks the mark under its root and clears state, so the next open starts with no
        // selection and no cost.
        UtilsHelper.AddChild(go_markRoot.transform, go_equipMark.transform, false);
        ClearData();

    }
    void ClearData()
    {
        curAttrPos = 0;
        curItemVo = null;
        currentPos = null;
        curItem = null;
        costId = 0;
        costNum = 0;

    }


    /// <summary>
    /// Builds the tips text for an equipment position 1 to 10. It lists every team-3 term whose
    /// matching posN is non-zero, each with the cap taken from element 1 of the valueN array for
    /// the grade. E.g. pos 3, grade 5 gives one line per term with pos3 != 0, formatted from
    /// value5[1] and ending "(MAX)". Positions outside 1 to 10 or grades outside 4 to 10 return an
    /// empty string.
    /// </summary>
    string GetShow(int pos, int grade)
    {
        // This local holds the filtered result, while this.termList below refers to the loaded
        // table.
        List<SysPolishTerm> termList = new List<SysPolishTerm>();
        string str = string.Empty;
        switch (pos)
        {
            case 1://武器
                termList = this.termList.FindAll(o => o.pos1 != 0 && o.team == 3u);
                break;

            case 2:
                termList = this.termList.FindAll(o => o.pos2 != 0 && o.team == 3u);
                break;
            case 3:
                termList = this.termList.FindAll(o => o.pos3 != 0 && o.team == 3u);
                break;
            case 4:
                termList = this.termList.FindAll(o => o.pos4 != 0 && o.team == 3u);
                break;
            case 5:
                termList = this.termList.FindAll(o => o.pos5 != 0 && o.team == 3u);
                break;
            case 6:
                termList = this.termList.FindAll(o => o.pos6 != 0 && o.team == 3u);
                break;
            case 7:
                termList = this.termList.FindAll(o => o.pos7 != 0 && o.team == 3u);
                break;
            case 8:
                termList = this.termList.FindAll(o => o.pos8 != 0 && o.team == 3u);
                break;
            case 9:
                termList = this.termList.FindAll(o => o.pos9 != 0 && o.team == 3u);
                break;
            case 10:
                termList = this.termList.FindAll(o => o.pos10 != 0 && o.team == 3u);
                break;
        }

        for (int i = 0; i < termList.Count; i++)
        {
            if (grade == 4)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value4[1]) + "(MAX)" + "\n"; ;
            }
            else if (grade == 5)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value5[1]) + "(MAX)" + "\n"; ;
            }
            else if (grade == 6)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value6[1]) + "(MAX)" + "\n"; ;
            }
            else if (grade == 7)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value7[1]) + "(MAX)" + "\n"; ;
            }
            else if (grade == 8)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value8[1]) + "(MAX)" + "\n"; ;
            }
            else if (grade == 9)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value9[1]) + "(MAX)" + "\n"; ;
            }
            else if (grade == 10)
            {
                str += termList[i].name + "  " + VoUtils.GetAttrValue(termList[i].attr, 0, termList[i].value10[1]) + "(MAX)" + "\n"; ;
            }
        }

        return str;
    }

    /// <summary>
    /// Loads the power effect only while none is attached. The callback re-checks lab_power and
    /// PowerEffect, so a load that finishes after the label is gone or after an effect is already
    /// attached adds nothing.
    /// </summary>
    void LoadEffect()
    {
        if (!PowerEffect)
        {
            AssetManager.Instance.LoadAsset<GameObject>(
                "Effect/UI/10457.assetbundle",
                (obj) =>
                {
                    if (obj != null && this.lab_power != null && PowerEffect == null)
                    {
                        obj.name = "effect";
                        PowerEffect = NGUITools.AddChild(lab_power.gameObject, obj);
                        EffectDepth depth = PowerEffect.AddMissingComponent<EffectDepth>();
                        depth.AddLayer(lab_power, "NGUI");
                                                
                    }
                });
        }
    }

    #region 界面显示相关
    /// <summary>
    /// Redraws the power value, the tips button, the five attribute slots and the polish controls
    /// for currentPos. With no selection, every slot is locked and unclickable, the power shows 0
    /// and the unlock prompt is shown.
    /// </summary>
    void UpdateAttrPos()
    {
        if (currentPos == null)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject go = FindChild("pos/" + i);
                go.FindInChild<UISprite>("lock").spriteName = "suo2";
                go.FindChild("none").SetActive(true);
                go.FindChild("hl").SetActive(false);
                go.FindInChild<UILabel>("label").text = string.Empty;

                go.FindInChild<BoxCollider>(null).enabled = false;
            }
            go_const.SetActive_EX(false);
            btn_polish.gameObject.SetActive_EX(false);
            lab_attrTitle.text = "装备解锁洗炼功能";
            lab_xing.text = "[ffe400]黄金5星[-]";
            lab_power.text = "0";
            return;
        }
        lab_power.text = AttachMagicMode.Instance.GetFight(currentPos.equip[0].polishAttrs).ToString();
        // The in-place sort by slot fixes the mapping from toggle i to polishAttrs[i], which the
        // attribute toggles and the polish button both rely on.
        currentPos.equip[0].polishAttrs.Sort((a, b) => { return a.slot - b.slot; });
        SysEquipVo equipData = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentPos.goodsId);
        // isJW marks a position-1 item of grade 10. Its attributes are listed but cannot be
        // selected or polished, its frames are hidden and the desc node is shown.
        bool isJW = currentPos.pos == 1 && equipData.grade == 10;
        // The cap tips button appears only for grade 4 or higher with color 6 or higher; GetShow
        // fills text for grades 4 to 10.
        if (equipData.grade >= 4 && equipData.color >= 6)
        {
            btn_show.SetActive(true);
            lab_tips.text = GetShow(currentPos.pos, equipData.grade);
        }
        else
        {
            btn_show.SetActive(false);
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject go = FindChild("pos/" + i);
            UILabel label = FindInChild<UILabel>(i + "/label");
            // Copies the loop counter so each toggle's closure captures its own slot number rather
            // than the shared loop variable.
            int index = i;
            go.FindInChild<UISprite>("lock").spriteName = "star02";
            go.FindChild("none").SetActive(false);
            go.FindChild("hl").SetActive(true);
            go.FindChild("bg/frame").SetActive(!isJW);
            go.FindInChild<BoxCollider>(null).enabled = true;
            // Slots beyond the item's attribute count are drawn locked and unclickable.
            if (i < currentPos.equip[0].polishAttrs.Count)
            {
                SysEquipVo equip = BaseDataMgr.instance.getEquipVo(currentPos.goodsId);
                uint max = AttachMagicMode.Instance.GetMax(currentPos.equip[0].polishAttrs[i].attrId, equip.grade);
                string maxStr = max.ToString();
                bool isFull = currentPos.equip[0].polishAttrs[i].attrVal >= max;

                string str = string.Empty;

                // Percent attributes format both value and cap through VoUtils.GetAttr; other
                // attributes show raw numbers. GetAttrColor's result is used as the format string
                // that wraps the name:value text.
                if (VoUtils.IsPercent((PropertyConst)currentPos.equip[0].polishAttrs[i].attrKey))
                {
                    maxStr = VoUtils.GetAttr((ulong)max);
                    str = string.Format(AttachMagicMode.Instance.GetAttrColor(currentPos.equip[0].polishAttrs[i].attrId, currentPos.equip[0].polishAttrs[i].attrKey, currentPos.equip[0].polishAttrs[i].attrVal, equipData.grade), PlayerConst.getPropertyNameById((PropertyConst)currentPos.equip[0].polishAttrs[i].attrKey, false) + ":" + VoUtils.GetAttr(currentPos.equip[0].polishAttrs[i].attrVal));
                }
                else
                {
                    str = string.Format(AttachMagicMode.Instance.GetAttrColor(currentPos.equip[0].polishAttrs[i].attrId, currentPos.equip[0].polishAttrs[i].attrKey, currentPos.equip[0].polishAttrs[i].attrVal, equipData.grade), PlayerConst.getPropertyNameById((PropertyConst)currentPos.equip[0].polishAttrs[i].attrKey, false) + ":" + currentPos.equip[0].polishAttrs[i].attrVal);
                }


                // A full attribute gets a red "(MAX)"; otherwise the cap is shown, e.g. value 80
                // with cap 120 appends "(MAX:120)".
                str += isFull ? "[fe0000](MAX)" : "(MAX:" + maxStr + ")";
                // Removing the NGUI [-] closing tags keeps the opening color in effect over the
                // appended suffix, unless the red tag overrides it.
                str = str.Replace("[-]", string.Empty);
                go.FindInChild<UILabel>("label").text = str;

                if (isJW)
                {
                    go.FindChild("hl").SetActive(false);
                    go.FindInChild<BoxCollider>(null).enabled = false;
                }
                else
                {
                    go.FindInChild<UIToggle>(null).onStateChange =
                        o =>
                        {
                            if (o)
                            {
                                // Selecting an attribute stores its 1-based slot and re-reads the
                                // material cost for it.
                                curAttrPos = index + 1;
                                UpdateItem();
                            }
                        };
                }
            }
            else
            {
                go.FindInChild<UISprite>("lock").spriteName = "suo2";
                go.FindChild("none").SetActive(true);
                go.FindChild("hl").SetActive(false);
                go.FindInChild<UILabel>("label").text = string.Empty;
                go.FindInChild<BoxCollider>(null).enabled = false;
            }
        }

        // When no attribute is chosen and star[0] is at least 5, the first attribute is selected
        // by default.
        if (curAttrPos == 0)
        {
            if (equipData.star[0] >= 5u)
            {
                curAttrPos = 1;
                FindChild("pos/0").FindInChild<UIToggle>((null)).ForceSetValueTrue();
            }
        }
        // There are three outcomes: polishable (five stars, not isJW), isJW with controls hidden
        // and blank titles, or the unlock prompt shown for items under five stars.
        if (equipData.star[0] >= 5u && !isJW)
        {
            go_const.SetActive_EX(true);
            btn_polish.gameObject.SetActive_EX(true);
            lab_attrTitle.text = "请勾选 需要洗炼的属性";
            lab_xing.text = string.Empty;
        }
        else if(isJW)
        {
            go_const.SetActive_EX(false);
            btn_polish.gameObject.SetActive_EX(false);

            lab_attrTitle.text = string.Empty;
            lab_xing.text = string.Empty;
        }
        else
        {
            go_const.SetActive_EX(false);
            btn_polish.gameObject.SetActive_EX(false);
            lab_attrTitle.text = "装备解锁洗炼功能";
            lab_xing.text = "[ffe400]黄金5星[-]";
        }

        FindChild("desc").SetActive(isJW);
    }



    /// <summary>
    /// Shows the selected item in the large container. For an empty slot it shows a placeholder
    /// named from the mark's parent, e.g. a parent named "3" gives sprite "pos4".
    /// </summary>
    void UpdateInfo()
    {
        if (currentPos != null)
        {
            curequipPos.SetActive(false);
            equip.SetActive(true);
            equip.initContainer();
            equip.setGoods(currentPos.goodsId, currentPos.id, true);
            equip.updateGoodsSprite();

        }
        else
        {
            curequipPos.SetActive(true);
            equip.SetActive(false);
            curequipPos.spriteName = "pos" + (uint.Parse(go_equipMark.transform.parent.name) + 1);
        }
    }

    /// <summary>
    /// Reads the material id and count for an attribute slot from the SysPolishPrice row keyed by
    /// equipment position. A missing row, or an attrPos outside 1 to 7 (including 0), leaves the
    /// ref values untouched, so callers must preset them; UpdateItem zeroes them first.
    /// </summary>
    void GetConst(byte pos, int attrPos, ref uint goodsId, ref uint goodsNum)
    {
        SysPolishPrice price = BaseDataMgr.instance.GetDataById<SysPolishPrice>(pos);
        if (price == null)
            return;
        switch (attrPos)
        {
            case 1:
                goodsId = price.goods1;
                goodsNum = price.goodsnum1;
                break;
            case 2:
                goodsId = price.goods2;
                goodsNum = price.goodsnum2;
                break;
            case 3:
                goodsId = price.goods3;
                goodsNum = price.goodsnum3;
                break;
            case 4:
                goodsId = price.goods4;
                goodsNum = price.goodsnum4;
                break;
            case 5:
                goodsId = price.goods5;
                goodsNum = price.goodsnum5;
                break;
            case 6:
                goodsId = price.goods6;
                goodsNum = price.goodsnum6;
                break;
            case 7:
                goodsId = price.goods7;
                goodsNum = price.goodsnum7;
                break;
        }
    }
    /// <summary>
    /// Material cost for the current item and attribute, recomputed by UpdateItem. 0 means no cost,
    /// and both click handlers then skip the bag check.
    /// </summary>
    uint costId;
    uint costNum;

    /// <summary>
    /// Clicking the material opens the acquisition guide when the bag is short, otherwise the item
    /// tips.
    /// </summary>
    void OnMatBtnClick(GameObject go)
    {
        if (costId != 0 && costNum > 0)
        {
            if (GoodsMode.Instance.getGoodsCountInBag(costId) < costNum)
            {
                GoodsGuideToGetView.Instance.OpenTheView(costId);
                return;
            }
            TipsManager.Instance.openTipsByGoodsId(costId, go.GetComponent<ItemContainer>(), PopupRule.B_ManualRule);
        }
    }
    void UpdateItem()
    {
        // Zeroed first so an empty selection or a missing price row leaves no cost behind.
        costId = 0;
        costNum = 0;
        if (currentPos != null)
        {
            GetConst(currentPos.pos, curAttrPos, ref costId, ref costNum);
        }

        if (costId != 0)
        {
            var itemCon = temp_const.gameObject.AddMissingComponent<ItemContainer>();
            itemCon.initContainer();
            itemCon.setGoods(costId, 0u, true);
            itemCon.SetBind(0);
            itemCon.updateGoodsSprite();
            itemCon.setTipsActive(true);
            // Raises the icon one depth above its effect background so the icon draws on top.
            itemCon.spriteIcon.depth = itemCon.spriteEffectBackground.depth + 1;
            itemCon.setItemCount(costNum, true, false, true, 1);
            int num = GoodsMode.Instance.GetGoodsNum(costId);
            // The count is drawn with a gold gradient when enough is held, or in plain red when
            // short.
            if (num >= costNum)
            {
                itemCon.labelNumber.color = Color.white;
                itemCon.labelNumber.applyGradient = true;
                itemCon.labelNumber.gradientTop = new Color32(255, 219, 126, 255);
                itemCon.labelNumber.gradientBottom = new Color32(249, 118, 33, 255);
            }
            else
            {
                itemCon.labelNumber.applyGradient = false;
                itemCon.labelNumber.color = Color.red;
            }
            itemCon.onClick = OnMatBtnClick;
        }
    }
    #endregion

    /// <summary>
    /// Both sources feed one handler, which tells them apart by sender; CancelUpdateHandler removes
    /// the same pair.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        GoodsMode.Instance.dataUpdated += GoodsDataUpdated;
        AttachMagicMode.Instance.dataUpdated += GoodsDataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        GoodsMode.Instance.dataUpdated -= GoodsDataUpdated;
        AttachMagicMode.Instance.dataUpdated -= GoodsDataUpdated;
    }

    void GoodsDataUpdated(object sender, int code)
    {
        // A bag change only affects material counts, so only the cost item is redrawn.
        if (sender == GoodsMode.Instance)
        {
            UpdateItem();
        }
        else if (code == AttachMagicMode.UPDATE_SUCCESS)
        {
            // Replaces the selected item with the fresh copy, matched by id, so the redraws show
            // the new values. It is set before UpdateEquipList so the list keeps this selection
            // instead of auto-selecting the first slot.
            currentPos = RoleMode.Instance.GetCurEquipSetList(curPos, true).Find(o => o.id == currentPos.id);

            UpdateItem();
            UpdateEquipList();
            UpdateAttrPos();
            UpdateInfo();
        }
    }

    /// <summary>
    /// Only hides the second set's lock sprite; the open check itself runs in OnStateChange.
    /// </summary>
    void SetEquip2OpenState()
    {
        sp_second_lock.gameObject.SetActive_EX(false);
    }
}
