/*
 * Drives the equipment star-up synthesis panel. The player picks an equipment slot from one of two
 * equipment sets, and the panel shows the equipped item, the item it would become and the
 * materials it needs. UpdatePosList builds the slot list and wires each slot's toggle to set
 * curMainEquip, equipPos and curCombineVo. UpdateEquipInfo then derives curTargetEquipVo and calls
 * UpdateMaterial to lay out six material cells. Extra equipment used as material is collected in
 * selectEquip, either by hand through the bag picker (UpateSelectEquip) or automatically by
 * OnOkAll, and OnOk sends the main item plus that selection to SynthesisControl. Model events
 * reach GoodsDataUpdated and refresh either the slots or the material cells.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.manager;
using com.game.module.Synthesis;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    class EquipSynthesisView : BaseView<EquipSynthesisView>
    {
        /// <summary>
        /// Bag equipment chosen as extra material; its size is capped at curTargetEquipVo.color - 6
        /// and it is emptied whenever UpdateEquipInfo runs.
        /// </summary>
        List<PGoods> selectEquip = new List<PGoods>();
        UIGrid gri_pos;
        UIGrid gri_equipList;
        UIGrid gri_material;
        UIScrollView sc_pos;
        GameObject equipListGo;
        GameObject go_none, go_synthesis;
        GameObject go_nowAttr, go_material;
        ItemContainer nextIcon, nowIcon;
        UILabel lab_nowName, lab_nextName, lab_none;
        Button btn_oneKey, btn_go;
        SysEquipVo curTargetEquipVo, curMainEquipVo;
        SysCombineVo curCombineVo;
        PGoods curMainEquip;
        UIToggle tog_first, tog_second;
        /// <summary>
        /// Combine entries for the main equipment's grade; the entry is picked by the main
        /// equipment's star count.
        /// </summary>
        List<SysCombineVo> mSubData = new List<SysCombineVo>();
        int type = 2;
        int Type = 1;
        /// <summary>
        /// curSet is the equipment set id passed to RoleMode and IsOpen: 2 for the first set, 24
        /// for the second.
        /// </summary>
        int curSet = 2; int subType;
        /// <summary>
        /// 1-based slot position of the selected slot; 0 means no slot is chosen yet, and
        /// UpdatePosList then selects the first slot.
        /// </summary>
        int equipPos;
        /// <summary>
        /// Six material cells, filled once in Init; material is a struct, so writes through
        /// materials[i] change the array element itself.
        /// </summary>
        material[] materials;
        GameObject go_equip2_lock;
        UITextureLoader ut;
        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Binds every widget once. The six material cells come from children named "0" to "5"
        /// under material/grid, and both set tabs share OnTogStateChange.
        /// </summary>
        protected override void Init()
        {
            // The tips view borrows this panel's child object and starts hidden.
            Singleton<SynthesisTips>.Instance.gameObject = FindChild("synthesisTips");
            Singleton<SynthesisTips>.Instance.CloseView();
            gri_pos = this.FindInChild<UIGrid>("scrollview/scrollview/grid");
            sc_pos = this.FindInChild<UIScrollView>("scrollview");
            gri_equipList = this.FindInChild<UIGrid>("equipList/scrollview/pos");
            equipListGo = FindChild("equipList");
            nextIcon = FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            nowIcon = FindChild("nowIcon").AddMissingComponent<ItemContainer>().initContainer();
            lab_nowName = this.FindInChild<UILabel>("nowIcon/name");
            lab_nextName = this.FindInChild<UILabel>("icon/name");
            go_none = FindChild("none");
            go_synthesis = FindChild("synthesis");
            lab_none = this.FindInChild<UILabel>("none/tip");
            btn_oneKey = this.FindInChild<Button>("synthesis/btn_ok_All");
            btn_go = this.FindInChild<Button>("synthesis/btn_ok");
            btn_go.onClick = OnOk;
            btn_oneKey.onClick = OnOkAll;

            gri_material = this.FindInChild<UIGrid>("material/grid");
            materials = new material[6];
            go_material = FindChild("material");
            go_nowAttr = FindChild("nowIcon/attr");
            ut = this.FindInChild<UITextureLoader>("nowIcon/diban");
            for (int i = 0; i < 6; i++)
            {
                ItemContainer ic = FindChild("material/grid/" + i.ToString()).AddComponent<ItemContainer>().initContainer();
                materials[i].ic = ic;
                materials[i].add = this.FindInChild<UISprite>("material/grid/" + i + "/add");
                materials[i].suo = this.FindInChild<UISprite>("material/grid/" + i + "/suo");
                materials[i].button = this.FindInChild<Button>("material/grid/" + i + "/add");
                materials[i].star = this.FindInChild<UIGrid>("material/grid/" + i + "/go_star");
            }

            tog_first = this.FindInChild<UIToggle>("tog/1");
            tog_second = this.FindInChild<UIToggle>("tog/2");
            go_equip2_lock = tog_second.FindChild("sp_lock");

            tog_second.onStateChange = tog_first.onStateChange = OnTogStateChange;
            this.FindInChild<UIWidgetContainer>("equipList/btn_close").onClick = (GameObject o)=>{ equipListGo.SetActive(false); };
        }

        /// <summary>
        /// Handles only the switched-on state. Whichever tab ends up on, the slot choice resets to
        /// 0 and the slot list is rebuilt for curSet.
        /// </summary>
        private void OnTogStateChange(bool b)
        {
            if (b)
            {
                if (UIToggle.current == tog_first)
                {
                    curSet = 2;
                }
                else
                {
                    //第二套装备开启关闭
                    if (Singleton<RoleMode>.Instance.Equip2OpenState(true))
                    {
                        curSet = 24;
                    }
                    else
                    {
                        // The second set is not open yet, so the first tab is turned back on and
                        // curSet keeps its previous value.
                        tog_first.ForceSetValueTrue();
                    }
                }
                equipPos = 0;
                UpdatePosList();
            }
        }

        /// <summary>
        /// Shows the red-dot marker on each set tab from the SynthesisMode flags.
        /// </summary>
        private void CheckTogHhhd()
        {
            tog_first.FindChild("hhhd").gameObject.SetActive_EX(Singleton<SynthesisMode>.Instance.showEquip1Tips);
            
            tog_second.FindChild("hhhd").gameObject.SetActive_EX(Singleton<SynthesisMode>.Instance.showEquip2Tips);

        }

        /// <summary>
        /// The first set (2) is never locked. For any other set, a slot is open when no
        /// SysEquipOpenTwo row matches its position, or when the player's level is at least that
        /// row's lvl. For example, with lvl 40, a level 39 player sees the slot locked.
        /// </summary>
        private bool IsOpen(byte type, byte pos)
        {
            //装备一套不控制 平表示为2
            if (type == 2)
                return true;
            SysEquipOpenTwo equipOpenTwoVo = BaseDataMgr.instance.GetItem<SysEquipOpenTwo>((x) => x.id == pos);
            if (equipOpenTwoVo != null)
            {
                if (MeVo.instance.Level >= equipOpenTwoVo.lvl)
                    return true;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds every slot of the current set: it shows either the position placeholder or the
        /// equipped item, a red dot, a lock label, and a toggle handler that recomputes the combine
        /// choice.
        /// </summary>
        private void UpdatePosList()
        {
            CheckTogHhhd();
            List<GameObject> objs = VoUtils.GetGameObjList(gri_pos, 10);
            List<PGoods> pgs = Singleton<RoleMode>.Instance.GetCurEquipSetList((byte)curSet);
            List<SynItem> sycList = Singleton<SynthesisMode>.Instance.GetEquipNum();
        
            for (int i = 0; i < objs.Count; i++)
            {
                int pos = i + 1;
                // Slot i holds the equipment whose first equip entry has position i + 1, so slot 0
                // is position 1.
                PGoods pg = pgs.Find(o => o.equip[0].pos == pos);
                SysEquipVo equipVo = null;

                bool isopen = IsOpen((byte)curSet, (byte)pos);

                if (pg == null)
                {
                    NGUITools.FindInChild<UILabel>(objs[i], "background/name").text = VoUtils.GetEquipPosName(pos);
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objs[i], "pos"), true);
                    NGUITools.FindInChild<UISprite>(objs[i], "pos").spriteName = "pos" + pos;
                    NGUITools.FindChild(objs[i], "icon").SetActive(false);
                    NGUITools.FindChild(objs[i], "hhhd").SetActive_EX(false);
                }
                else
                {
                    equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pg.goodsId);
                    NGUITools.FindInChild<UILabel>(objs[i], "background/name").text = equipVo.name;
                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objs[i], "pos"), false);
                    NGUITools.FindChild(objs[i], "icon").SetActive(true);
                    ItemContainer icon = NGUITools.FindChild(objs[i], "icon").AddMissingComponent<ItemContainer>().initContainer();
                    icon.setGoods((uint)equipVo.id, pg.id, true);
                    icon.updateGoodsSprite();

                    SynItem sy = sycList.Find(o => o.grade == equipVo.grade && equipVo.pos == o.pos);
                    // The red dot needs three things: the equipment can be composed, the slot is
                    // open, and the SynItem count for this grade and position exceeds color - 6.
                    // For color 8, num must be at least 3.
                    NGUITools.FindChild(objs[i], "hhhd").SetActive_EX(Singleton<SynthesisMode>.Instance.CheckEquipCanCompose(equipVo) && (sy != null && sy.num > equipVo.color - 6) && isopen);
                }

                GameObject sp_lock = NGUITools.FindChild(objs[i], "sp_lock");
                if (isopen)
                {
                    sp_lock.SetActive_EX(false);
                }
                else
                {
                    sp_lock.SetActive_EX(true);
                    UILabel lab_ = NGUITools.FindInChild<UILabel>(sp_lock, "lab_");
                    SysEquipOpenTwo equipOpenTwoVo = BaseDataMgr.instance.GetItem<SysEquipOpenTwo>((x) => x.id == pos);
                    if (equipOpenTwoVo != null)
                    {
                        // The label shows the unlock level from the same SysEquipOpenTwo row that
                        // IsOpen checks.
                        lab_.text = string.Format("{0}级开启", equipOpenTwoVo.lvl);
                    }
                    else
                    {
                        lab_.text = string.Empty;
                    }
                }

                // pg, equipVo and pos are declared inside the loop body, so each slot's handler
                // captures its own values.
                NGUITools.FindInChild<UIToggle>(objs[i]).onStateChange = (o) =>
                {
                    if (o)
                    {
                        curMainEquip = pg;
                        equipPos = pos;
                        if (pg == null)
                        {
                            UpdateEquipInfo();
                            return;
                        }
                        // The grade - 3 offset selects the combine submenu list. A null list
                        // leaves curCombineVo unchanged before UpdateEquipInfo runs.
                        mSubData = Singleton<SynthesisMode>.Instance.GetSubMenuList(type, equipVo.grade - 3);
                        curMainEquipVo = equipVo;
                        if (mSubData == null)
                        {
                            UpdateEquipInfo();
                            return;
                        }
                        // The entry index is star[0] - 2, so 2 stars maps to entry 0 and 3 stars
                        // to entry 1. If that index runs past the list, or the color is below 6,
                        // there is no next step, and UpdateEquipInfo shows the "none" state.
                        if (curMainEquipVo.star[0] - 2 >= mSubData.Count || curMainEquipVo.color < 6)
                        {
                            curCombineVo = null;
                        }
                        else
                        {
                            curCombineVo = mSubData[(int)curMainEquipVo.star[0] - 2];
                        }
                        UpdateEquipInfo();
                    }
                };
            }
            // Turns on the previously chosen slot again after a rebuild, or the first slot when
            // equipPos is 0. This fires the handler above and refreshes the detail panel.
            if (equipPos == 0)
            {
                NGUITools.FindInChild<UIToggle>(objs[0]).ForceSetValueTrue();
            }
            else
            {
                NGUITools.FindInChild<UIToggle>(objs[equipPos - 1]).ForceSetValueTrue();
            }
        }

        /// <summary>
        /// Auto-fills selectEquip from the bag, then checks the formula items and refreshes the
        /// material cells; it does not send a request.
        /// </summary>
        private void OnOkAll(GameObject go)
        {
            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"));
                return;
            }
            List<PGoods> pgs = Singleton<GoodsMode>.Instance.GetAllEquipsInBag();
            selectEquip.Clear();
            for (int i = 0; i < pgs.Count; i++)
            {
                SysEquipVo equipVo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgs[i].goodsId);
                // SelectEquip returns true for equipment that must be excluded, so only qualifying
                // items are added, and the loop stops once color - 6 items are chosen. For color
                // 8, that is two.
                if (!SelectEquip(equipVo1, false, pgs[i]))
                {
                    selectEquip.Add(pgs[i]);
                    if (selectEquip.Count == curTargetEquipVo.color - 6)
                    {
                        break;
                    }
                }
            }
            // Every formula item that is short opens the get-guide view; unlike OnOk, this loop
            // does not stop at the first shortage.
            for (int i = 0; i < curCombineVo.formula.Length; i++)
            {
                uint id = curCombineVo.formula[i][0];
                uint count = curCombineVo.formula[i][1];
                uint hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
                if (count > hasCount)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id);
                }
            }
            UpdateMaterial(curTargetEquipVo.color - 6, selectEquip, selectEquip.Count);
        }

        /// <summary>
        /// Sends the compose request only after three checks: every formula item is in the bag in
        /// full, a main equipment exists, and exactly color - 6 extra items are selected.
        /// </summary>
        private void OnOk(GameObject go)
        {

            if (curCombineVo == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisView_100"));
                return;
            }
            // The first short formula item opens its get-guide view and stops here.
            for (int i = 0; i < curCombineVo.formula.Length; i++)
            {
                uint id = curCombineVo.formula[i][0];
                uint count = curCombineVo.formula[i][1];
                uint hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
                if (count > hasCount)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id);
                    return;
                }
            }
            List<uint> ids = new List<uint>();
            // With no main equipment or an incomplete selection, it opens the same guide id that
            // GetEquipid computes. For grade 6, that is (6 - 4) * 100 + 170203 = 170403.
            if (curMainEquip == null || curTargetEquipVo.color - 6 != selectEquip.Count)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)((curTargetEquipVo.grade - 4) * 100 + 170203));
                return;
            }
            // The main equipment's id goes first in the request list, followed by the selected
            // materials in selection order.
            ids.Add(curMainEquip.id);
            bool flag = false;
            for (int i = 0; i < selectEquip.Count; i++)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(selectEquip[i].goodsId);
                // If any selected item has 3 stars, a confirmation dialog appears first and the
                // request is sent only from its OK callback.
                if (equipVo.star[0] == 3)
                {
                    flag = true;
                }
                ids.Add(selectEquip[i].id);
            }
            if (!flag)
            {
                Singleton<SynthesisControl>.Instance.RequestCompose(curCombineVo.id, ids);
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("材料中包含三星装备，确定要当做升星材料吗？", "OK_CANCEL",
                () =>
                {
                    Singleton<SynthesisControl>.Instance.RequestCompose(curCombineVo.id, ids);
                },
                0, NGUIText.Alignment.Automatic);
            }
        }

        /// <summary>
        /// Shows vo's icon, name and attribute rows in icon. It needs curMainEquip to be non-null,
        /// because the displayed goods is a deep copy of it with goodsId replaced by vo.id.
        /// </summary>
        private void UdpateIcon(ItemContainer icon, SysEquipVo vo)
        {

            // The copy is changed instead of curMainEquip, so the real goods record keeps its own
            // goodsId.
            PGoods tempGoods1 = curMainEquip.DeepCopy();
            tempGoods1.goodsId = (uint)vo.id;
            icon.setGoods((uint)vo.id, tempGoods1.id, true);
            icon.GoodsInfo = tempGoods1;
            icon.updateGoodsSprite();
            // The name color comes from ColorStrings[color - 1], so color 1 uses the first entry;
            // the star count follows.
            NGUITools.FindInChild<UILabel>(icon.gameObject, "name").text = ColorUtils.ColorStrings[vo.color - 1] + vo.star[0] + "星装备";
            UIGrid grid = NGUITools.FindInChild<UIGrid>(icon.gameObject, "attr/grid");
            // One attribute row is shown per vo.attribute entry; entry [0] is the property id and
            // [1] its value.
            List<GameObject> lbg = VoUtils.GetGameObjList(grid, vo.attribute.Length);
            for (int i = 0; i < lbg.Count; i++)
            {
                NGUITools.FindInChild<UILabel>(lbg[i]).text = "[e9c984]" + PlayerConst.getPropertyNameById((PropertyConst)vo.attribute[i][0]) + "    [5ed324]" + VoUtils.GetAttr(vo.attribute[i][1], vo.attribute[i][0]);
            }
            grid.Reposition();
        }

        /// <summary>
        /// Resets the selection and shows one of three states. With no equipment, it shows the
        /// position placeholder. With equipment but no combine entry, it shows the full-star or
        /// quality message. With a combine entry, it shows the current and target items, the
        /// materials and the compose buttons.
        /// </summary>
        private void UpdateEquipInfo()
        {
            selectEquip.Clear();
            if (curMainEquip != null)
            {
                UdpateIcon(nowIcon, curMainEquipVo);

                if (curCombineVo != null)
                {
                    nextIcon.SetActive(true);
                    // Target id arithmetic: target[0] + (equipPos - 1) * 1000000 + (job - 1) *
                    // 100000. For example, with equipPos 3 and job 2, 2100000 is added to
                    // target[0]. curTargetEquipVo is only recomputed on this path.
                    curTargetEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)(curCombineVo.target[0] + (equipPos - 1) * 1000000 + (MeVo.instance.job - 1) * 100000));
                    UdpateIcon(nextIcon, curTargetEquipVo);
                }
                else
                {
                    nextIcon.SetActive(false);
                }
            }
            else
            {
                nextIcon.SetActive(false);
                nowIcon.Clear();
                nowIcon.spriteIcon.SetCommon("pos" + equipPos);
                NGUITools.FindInChild<UILabel>(nowIcon.gameObject, "name").text = "暂无装备";
            }
            if ((curMainEquip == null) || (curCombineVo == null))
            {
                go_none.SetActive(true);
                go_nowAttr.SetActive(false);
                // The current icon moves to (75, 166.5) when there is no target and to (-135,
                // 166.5) beside the target icon.
                nowIcon.transform.localPosition = new Vector3(50f, 111f, 0f) * 1.5f;
                // Only a 5-star main equipment gets the full-star text and hides the materials;
                // every other case shows the first two placeholder cells.
                if (curMainEquip != null && curMainEquipVo.star[0] == 5)
                {
                    lab_none.text = "当前装备已经满星";
                    UpdateMaterial(true);
                }
                else
                {
                    UpdateMaterial(false);
                    lab_none.text = "只有橙色品质装备才可锻造";
                }
                go_synthesis.SetActive(false);
            }
            else
            {
                ut.Load("UI/Alchemy/texture/dz_hc_fq1");
                go_material.SetActive(true);
                go_none.SetActive(false);
                go_nowAttr.SetActive(true);
                NGUITools.FindInChild<UIGrid>(go_nowAttr, "grid").Reposition();
                nowIcon.transform.localPosition = new Vector3(-90f, 111f, 0f) * 1.5f;
                UpdateMaterial(curTargetEquipVo.color - 6, null, 0);
                // The compose buttons stay hidden for a locked slot of the second set, even when a
                // combine entry exists.
                bool isopen = IsOpen((byte)curSet, (byte)equipPos);
                go_synthesis.SetActive(isopen);
            }
        }

        /// <summary>
        /// Placeholder layout used when there is no combine entry. isMax hides the material grid
        /// and loads the fq2 background. Otherwise, cell 0 shows goods 100101, cell 1 shows the
        /// slot's position sprite, and cells 2 to 5 are hidden.
        /// </summary>
        private void UpdateMaterial(bool isMax)
        {
            if (isMax)
            {
                go_material.SetActive(false);
                ut.Load("UI/Alchemy/texture/dz_hc_fq2");
                return;
            }
            ut.Load("UI/Alchemy/texture/dz_hc_fq1");
            go_material.SetActive(true);
            for (int i = 0; i < materials.Length; i++)
            {
                if (i == 0 && !isMax)
                {
                    materials[i].Clear();
                    materials[i].ic.setGoods(100101, 0, true);
                    materials[i].ic.updateGoodsSprite();
                }
                else if (i == 1 && !isMax)
                {
                    materials[i].Clear();
                    materials[i].ic.spriteIcon.SetCommon("pos" + equipPos);
                }
                else
                {
                    materials[i].ic.SetActive(false);
                }
            }
            gri_material.Reposition();
        }

        /// <summary>
        /// Lays out the six cells in order: first the formula items, then equipCount cells from
        /// equipList, then gray target-icon placeholders until formula.Length + empty cells are
        /// used, and the rest hidden. For example, with a 1-item formula, empty 2 and one selected
        /// item, cell 0 is the formula item, cell 1 is the selection, cell 2 is a placeholder and
        /// cells 3 to 5 are hidden.
        /// </summary>
        private void UpdateMaterial(int empty = 0, List<PGoods> equipList = null, int equipCount = 0)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                ItemContainer ic = materials[i].ic;
                materials[i].ic.gameObject.SetActive(true);
                materials[i].star.gameObject.SetActive_EX(true);
                // equipList must hold at least equipCount items whenever curCombineVo is set,
                // because cells past the formula read it by index i - formula.Length.
                if (curCombineVo != null && i < curCombineVo.formula.Length + equipCount)
                {
                    uint goodsId;
                    // type is 2 in this class, so star grids are hidden on filled cells.
                    if (type == 2)
                    {
                        materials[i].star.gameObject.SetActive_EX(false);
                    }
                    uint count;
                    if (i < curCombineVo.formula.Length)
                    {
                        count = curCombineVo.formula[i][1];
                        goodsId = curCombineVo.formula[i][0];
                    }
                    else
                    {
                        count = 1;
                        goodsId = equipList[i - curCombineVo.formula.Length].goodsId;
                    }
                    materials[i].SetType(0);
                    materials[i].SetGoodsGuide(goodsId);
                    ic.spriteIcon.IsGray = false;
                    ic.setGoods(goodsId);
                    ic.updateGoodsSprite();
                    // Only cell 0 gets the bag/needed count label, colored by whether the bag
                    // holds enough.
                    if (i == 0)
                    {
                        uint bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                        ic.labelNumber.text = bagCount + "/" + count;
                        VoUtils.SetLabelColorByEnough(ic.labelNumber, count, bagCount);
                    }
                    // Clicking a selected-equipment cell reopens the bag picker.
                    if (i >= curCombineVo.formula.Length)
                    {
                        ic.onClick = (GameObject o) => { UpateSelectEquip(false); };
                        ic.onPress = null;
                    }
                    ic.IsGray = false;
                    ic.GetComponent<Collider>().enabled = true;
                    uint hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                    // A shortfall replaces the click handler set above with the get-guide view for
                    // that goods id.
                    if (count > hasCount)
                    {
                        materials[i].SetType(1);
                        ic.onClick = (GameObject o) => { Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId); };
                    }
                    else
                    {
                        materials[i].SetType(0);
                    }
                }
                else if (curCombineVo != null && i < curCombineVo.formula.Length + empty)
                {
                    ic.FindChild("go_star").SetActive_EX(true);
                    materials[i].SetType(1);
                    ic.initContainer();
                    ic.Clear();
                    ic.spriteIcon.SetItemIcon(curTargetEquipVo.icon);
                    ic.spriteIcon.IsGray = true;
                    ic.spriteIcon.SetDimensions(90, 90);
                    ic.GetComponent<Collider>().enabled = true;
                    ic.FindChild("go_num").SetActive(false);
                    // Clicking the placeholder's add button opens the picker. When SynthesisMode
                    // reports no usable material, it opens the get-guide view for the GetEquipid
                    // id instead.
                    materials[i].button.onClick = (GameObject o) =>
                    {
                        uint id_ = GetEquipid();
                        int num_ = Singleton<SynthesisMode>.Instance.GetMaterial(curMainEquipVo, null);
                        if (num_ <= 0)
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id_);
                            return;
                        }
                        UpateSelectEquip(false);
                    };
                }
                else
                {
                    ic.gameObject.SetActive_EX(false);
                }

            }
            gri_material.Reposition();
        }

        /// <summary>
        /// Guide goods id derived from the target grade: (grade - 4) * 100 + 170203. For grade 5,
        /// that gives 170303.
        /// </summary>
        private uint GetEquipid()
        {
            return (uint)((curTargetEquipVo.grade - 4) * 100 + 170203);
        }

        /// <summary>
        /// Returns true when the bag item must not be offered as material. That is the case if its
        /// grade or position differs from the target, its color is neither 6 nor 7, its job differs
        /// from the player's, there is no main equipment, or it is the main equipment itself.
        /// </summary>
        private bool SelectEquip(SysEquipVo vo, bool isMain, PGoods pg)
        {
            return vo.grade != curTargetEquipVo.grade || (vo.color != 6 && vo.color != 7) || (vo.job != MeVo.instance.job || vo.pos != curTargetEquipVo.pos || curMainEquip == null) || pg.id == curMainEquip.id;
        }

        /// <summary>
        /// Shows the bag picker with the equipment that passes the SelectEquip filter. Clicking an
        /// item toggles it in selectEquip up to the color - 6 cap, and every change refreshes the
        /// material cells.
        /// </summary>
        private void UpateSelectEquip(bool isMain)
        {
            List<PGoods> pgs = Singleton<GoodsMode>.Instance.GetAllEquipsInBag();
            // Items are removed from the list in place, and i steps back after each removal so the
            // item that moves into slot i is also checked.
            for (int i = 0; i < pgs.Count; i++)
            {
                SysEquipVo equipVo1 = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgs[i].goodsId);
                if (SelectEquip(equipVo1, isMain, pgs[i]))
                {
                    pgs.Remove(pgs[i]);
                    i = i - 1;
                }
            }
            // With nothing usable in the bag, the picker stays closed and the get-guide view opens
            // for the GetEquipid id.
            if (pgs.Count <= 0)
            {
                uint isOpneEquipVo1 = GetEquipid();
                uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(isOpneEquipVo1);
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(isOpneEquipVo1);
                return;
            }
            equipListGo.SetActive(true);
            // The grid always shows at least 16 cells; cells past the item count are cleared and
            // have no click handler.
            List<GameObject> objs = VoUtils.GetGameObjList(gri_equipList, Mathf.Max(pgs.Count, 16));
            for (int i = 0; i < objs.Count; i++)
            {
                ItemContainer ic = objs[i].AddMissingComponent<ItemContainer>().initContainer();
                if (i < pgs.Count)
                {
                    ic.setGoods(pgs[i].goodsId, pgs[i].id, true);
                    ic.updateGoodsSprite();
                    int index = i;
                    NGUITools.FindChild(objs[i], "select").SetActive(selectEquip.Contains(pgs[index]));
                    ic.onClick = (GameObject p) =>
                    {
                        if (selectEquip.Contains(pgs[index]))
                        {
                            selectEquip.Remove(pgs[index]);
                            NGUITools.FindChild(objs[index], "select").SetActive(false);
                        }
                        else
                        {
                            // Once the selection holds color - 6 items, further picks only show a
                            // message; deselecting stays possible.
                            if (selectEquip.Count == curTargetEquipVo.color - 6)
                            {
                                MessageManager.Show("材料已满", MessageManager.ShowType.NORMAL);
                                return;
                            }
                            selectEquip.Add(pgs[index]);
                            NGUITools.FindChild(objs[index], "select").SetActive(true);
                            // Filling the last free material place closes the picker
                            // automatically.
                            if (selectEquip.Count == curTargetEquipVo.color - 6)
                            {
                                equipListGo.SetActive(false);
                            }
                        }
                        UpdateMaterial(curTargetEquipVo.color - 6, selectEquip, selectEquip.Count);
                    };
                }
                else
                {
                    ic.Clear();
                    ic.onClick = null;
                    NGUITools.FindChild(objs[i], "select").SetActive(false);
                }
            }
        }

        /// <summary>
        /// Routes model events by sender. An equipment change in RoleMode rebuilds the slots;
        /// SynthesisMode code 10 shows the tips view and rebuilds the slots; a goods change in
        /// GoodsMode only refreshes the material cells when a target exists.
        /// </summary>
        private void GoodsDataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
                {
                    UpdatePosList();
                }
            }
            else if (sender == Singleton<SynthesisMode>.Instance)
            {
                if (code == 10)
                {
                    // The tips view gets the record whose id is 1000 below the current main
                    // equipment's id, together with the current one.
                    SysEquipVo oriEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)(curMainEquipVo.id - 1000));
                    Singleton<SynthesisTips>.Instance.OpenView(oriEquipVo, curMainEquipVo);
                    UpdatePosList();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && curTargetEquipVo != null)
                {
                    UpdateMaterial(curTargetEquipVo.color - 6, selectEquip, selectEquip.Count);
                }
            }
        }

        /// <summary>
        /// Hides the tips view, resets to the first set's tab and hides the second tab's lock
        /// sprite each time the view opens.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<SynthesisTips>.Instance.CloseView();
            tog_first.ForceSetValueTrue();
            go_equip2_lock.SetActive_EX(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SynthesisTips>.Instance.CloseView();
        }

        /// <summary>
        /// The same handler is added to three models; CancelUpdateHandler removes exactly these
        /// three, so the two lists must stay in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SynthesisMode>.Instance.dataUpdated += GoodsDataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += GoodsDataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += GoodsDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SynthesisMode>.Instance.dataUpdated -= GoodsDataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= GoodsDataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= GoodsDataUpdated;
        }
    }

    /// <summary>
    /// One material cell: the item container, its add and suo sprites, the add button, and a star
    /// grid.
    /// </summary>
    struct material
    {
        public ItemContainer ic;
        public UISprite add, suo;
        public Button button;
        public UIGrid star;
        /// <summary>
        /// Hides both sprites and the star grid and clears the container; click handlers are left
        /// unchanged.
        /// </summary>
        public void Clear()
        {
            NGUITools.SetActive(add, false);
            NGUITools.SetActive(suo, false);
            star.SetActive(false);
            ic.Clear();
        }
        public void SetType(int type)//1增加2不足
        {
            // SetType does nothing when either sprite was not found. Type 0 hides both sprites, 1
            // shows add only, 2 shows suo only, and any other value leaves them unchanged.
            if (add == null || suo == null)
                return;
            if (type == 0)
            {
                NGUITools.SetActive(add, false);
                NGUITools.SetActive(suo, false);
            }
            if (type == 1)
            {
                NGUITools.SetActive(add, true);
                NGUITools.SetActive(suo, false);
            }
            if (type == 2)
            {
                NGUITools.SetActive(add, false);
                NGUITools.SetActive(suo, true);
            }
        }
        /// <summary>
        /// An id of 0 leaves the button's previous click handler in place.
        /// </summary>
        public void SetGoodsGuide(uint id)
        {
            if (id != 0)
            {
                button.onClick = (GameObject o) => { Singleton<GoodsGuideToGetView>.Instance.OpenTheView(id); };
            }
        }
    }
}
