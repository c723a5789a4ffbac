/*
 * Shows another player's equipment panel: equipment slots, fight point, a rotatable character
 * model, and press-and-hold tooltips for flower and love bonuses. All of it is read from the
 * other-player fields of the RoleMode singleton. Init builds equipList from numbered slot objects
 * and wires the tab buttons. OpenView(parent) must be used so HandleAfterOpenView can reparent the
 * view, fill the panel, build the model and select the first tab. Each tab switch plays the slot
 * tweens forward, refills the slots when the shared VpTimeId timer fires, then plays the tweens
 * back. The timer is cancelled on close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.effect;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Tips;
using ShowEquiptType = Com.Game.Module.Role.Equip.EquipList.ShowEquiptType;

namespace Com.Game.Module.Role
{
    class OtherEquipList : BaseView<OtherEquipList>
    {
        // 左边人物面板
        private UILabel lab_rname;
        private UILabel labLvl;
        private UILabel zhanLi;
        private UILabel lab_jy;
        private UISlider sld_jy;
        /// <summary>
        /// Equipment slots keyed by the integer parsed from each slot object's name.
        /// GetLeftItemList and InitMarryRing fill it, and the Update methods, SetSelectItem and
        /// equipListState read it.
        /// </summary>
        private Dictionary<int, ItemContainer> equipList = new Dictionary<int, ItemContainer>();
        /// <summary>
        /// Slot whose highlight SetSelectItem shows. UpdateBloodEquipInfo re-applies it after a
        /// refill, and HandleBeforeCloseView clears it.
        /// </summary>
        public ItemContainer currentSelectedItem;

        private GameObject roleMode;
        private GameObject roleBust;
        private SpinWithMouse modelSpin;
        /// <summary>
        /// destoryModel disposes this and sets it to null when the view closes.
        /// </summary>
        public com.u3d.bases.display.character.RoleDisplay RoleModel;

       
        // 右边btn
        public Button btn1;
        public Button btn2;
        public Button btn3;
        public Button btn4;
        public Button btn5;

        //鲜花属性提示面板
        private GameObject flowerTips;

        private UILabel txtFlowerAttrList;
        private UILabel txtFlowerAttrTotal;
        private UILabel txtFlowerCharm;


        //玫瑰属性提示面板
        private GameObject loveTips;

        private UILabel txtLoverName;
        private UILabel txtLoveAttrTotal;
        private UILabel txtIntimate;
        private UILabel txtLoveAttrList;

        private UILabel txtFightNum; //ShowText 面板
        private UIToggle tog_Equipt;
        private UIToggle tog_Blood;
        private TweenRotation Tw_EquiptL;
        private TweenRotation Tw_EquiptR;
        private GameObject EquiptList;
        private Button btn_equip;
        private Button btn_blood;
        private Button btn_equip2;
        private GameObject go_markRoot;
        private GameObject go_funcMark;
        private GameObject go_typeTog;

        /// <summary>
        /// Id of the one pending vp_Timer callback in the tab-flip sequence, or 0 if there is none.
        /// Each scheduler cancels the old id before storing a new one, so only the latest callback
        /// fires.
        /// </summary>
        private int VpTimeId = 0;

        /// <summary>
        /// Decides which goods list UpdateEquipInfo shows. The tab handlers set it before their
        /// timer fires, so the refill reads the new value.
        /// </summary>
        private ShowEquiptType CurEquiptType = ShowEquiptType.RoleEquipt;

        /// <summary>
        /// Stored by OpenView(GameObject) and read by HandleAfterOpenView to reparent the view. It
        /// stays null if the base OpenView is called directly.
        /// </summary>
        private GameObject parent;

        public OtherEquipList()
        {
        }

        public override string url
        {
            get { return "UI/Role/EquipList.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            // Puts this panel one depth above the OtherInfoView panel so it draws on top. For
            // example, a depth of 5 there gives 6 here.
            gameObject.GetComponent<UIPanel>().depth = Singleton<OtherInfoView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;

            this.equipList = new Dictionary<int, ItemContainer>();

            zhanLi = this.FindInChild<UILabel>("Background/role/model/zhanli");
            txtFightNum = this.FindInChild<UILabel>("Background/role/fight_bg/Label");
            lab_rname = this.FindInChild<UILabel>("Background/rname");
            labLvl = this.FindInChild<UILabel>("Background/lvl");
            sld_jy = this.FindInChild<UISlider>("Background/sld_jy");
            lab_jy = this.FindInChild<UILabel>("Background/sld_jy/label");
            roleMode = FindChild("Background/modelContianer");
            // The offset is scaled by the same 1.5 factor as the other layout tweaks: Vector3.up *
            // 60 * 1.5 = (0, 90, 0).
            FindChild("Background/role").transform.localPosition = Vector3.up * 60f * 1.5f;
            modelSpin = this.FindInChild<SpinWithMouse>("Background/role/model");

            // Must run before any Update method, because those index equipList by key, including
            // 100 and 999.
            GetLeftItemList();

            // 装备界面
            this.go_typeTog = FindChild("Background/TypeTog");
            btn_equip = this.FindInChild<Button>("Background/TypeTog/btn_Equipt");
            btn_equip.onClick = OnEquipBtnClick;
            btn_blood = this.FindInChild<Button>("Background/TypeTog/btn_Blood");
            btn_blood.onClick = OnBloodEquipBtnClick;
            btn_equip2 = this.FindInChild<Button>("Background/TypeTog/btn_Equipt2");
            btn_equip2.onClick = OnEquip2BtnClick;

            //位置微调
            btn_equip.transform.localPosition = new Vector3(-239, 132, 0) * 1.5f;
            btn_equip2.transform.localPosition = new Vector3(-239, 65, 0) * 1.5f;
            btn_blood.transform.localPosition = new Vector3(-239, -2, 0) * 1.5f;

            this.go_markRoot = FindChild("Background/go_markRoot");
            this.go_funcMark = FindChild("Background/go_markRoot/go_funcMark");

            ExtendUtils.SetActive_EX(FindChild("BloodEquipView"), false);

            Tw_EquiptL = this.FindInChild<TweenRotation>("Background/left/L");
            Tw_EquiptR = this.FindInChild<TweenRotation>("Background/left/R");
            EquiptList = FindChild("Background/left");

            btn5 = this.FindInChild<Button>("Background/btns/btn_5");
            btn5.onPress = onLovePress;
            // Only the flower and love buttons get handlers. Buttons 1 to 3 are hidden right
            // after.
            btn5.SetActive(false);

            btn4 = this.FindInChild<Button>("Background/btns/btn_4");
            btn4.onPress = onFlowerPress;
            btn4.SetActive(false);

            this.FindInChild<Button>("Background/btns/btn_2").SetActive(false);
            this.FindInChild<Button>("Background/btns/btn_3").SetActive(false);
            this.FindInChild<Button>("Background/btns/btn_1").SetActive(false);

            //鲜花属性提示面板
            flowerTips = FindChild("flowerTips");
            txtFlowerAttrList = this.FindInChild<UILabel>("flowerTips/txt/attrList");
            txtFlowerAttrTotal = this.FindInChild<UILabel>("flowerTips/txt/totalAttr");
            txtFlowerCharm = this.FindInChild<UILabel>("flowerTips/txt/curCharm");
            // Both tooltip panels start hidden and are shown only while their button is held down.
            flowerTips.SetActive(false);

            //玫瑰属性提示面板
            loveTips = FindChild("loveTips");
            txtLoverName = this.FindInChild<UILabel>("loveTips/txt/loverName");
            txtLoveAttrTotal = this.FindInChild<UILabel>("loveTips/txt/totalAttr");
            txtIntimate = this.FindInChild<UILabel>("loveTips/txt/loveValue");
            txtLoveAttrList = this.FindInChild<UILabel>("loveTips/txt/attrList");
            loveTips.SetActive(false);
        }

        private void OnChildViewClosed(IView view)
        {
            // Switches back to the role equipment tab, running the full flip-and-refill sequence.
            OnEquipBtnClick(btn_equip.gameObject);
        }

        /// <summary>
        /// Marks the clicked button by moving go_funcMark under it. It then starts the flip and
        /// schedules OnOpenChangeEquiptViewFinished after Tw_EquiptR.duration, so the slots are
        /// refilled once the forward tween ends.
        /// </summary>
        private void OnEquipBtnClick(GameObject go)
        {
            CurEquiptType = ShowEquiptType.RoleEquipt;
            UtilsHelper.AddChild(go.transform, go_funcMark.transform, true);
            Tw_EquiptL.PlayForward();
            Tw_EquiptR.PlayForward();
            // Cancels any pending flip callback first, so quick repeated clicks leave only the
            // newest callback.
            if (VpTimeId != 0)
                vp_Timer.CancelById(VpTimeId);
            VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished);
        }

        /// <summary>
        /// Same sequence as OnEquipBtnClick, but shows the second goods list (otherList2) through
        /// UpdateRoleEquipInfo.
        /// </summary>
        private void OnEquip2BtnClick(GameObject go)
        {
            CurEquiptType = ShowEquiptType.RoleEquipt2;
            UtilsHelper.AddChild(go.transform, go_funcMark.transform, true);
            Tw_EquiptL.PlayForward();
            Tw_EquiptR.PlayForward();
            if (VpTimeId != 0)
                vp_Timer.CancelById(VpTimeId);
            VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished);
        }

        /// <summary>
        /// Same sequence as OnEquipBtnClick, but UpdateEquipInfo then takes the blood equipment
        /// path, which moves the slot group and hides the fixed slots.
        /// </summary>
        private void OnBloodEquipBtnClick(GameObject go)
        {
            CurEquiptType = ShowEquiptType.BloodEquipt;
            UtilsHelper.AddChild(go.transform, go_funcMark.transform, true);
            Tw_EquiptL.PlayForward();
            Tw_EquiptR.PlayForward();
            if (VpTimeId != 0)
                vp_Timer.CancelById(VpTimeId);
            VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished);
        }

        /// <summary>
        /// Toggle callback. It only reacts when a toggle turns on, and it returns early when the
        /// requested type is already shown, so no flip is replayed.
        /// </summary>
        private void OnChangeTog(bool state)
        {
            if (state)
            {
                if (UIToggle.current == tog_Equipt)
                {
                    if (CurEquiptType == ShowEquiptType.RoleEquipt)
                        return;
                    CurEquiptType = ShowEquiptType.RoleEquipt;
                }
                else if (UIToggle.current == tog_Blood)
                {
                    if (CurEquiptType == ShowEquiptType.BloodEquipt)
                        return;
                    CurEquiptType = ShowEquiptType.BloodEquipt;
                }

                // Both toggles are disabled while the flip runs.
                tog_Blood.enabled = tog_Equipt.enabled = false;
                Tw_EquiptL.PlayForward();
                Tw_EquiptR.PlayForward();
                if (VpTimeId != 0)
                    vp_Timer.CancelById(VpTimeId);
                VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewFinished);
            }
        }

        /// <summary>
        /// Runs at the end of the forward tween. It refills the slots for CurEquiptType, then plays
        /// both tweens back so the new content turns back into view.
        /// </summary>
        private void OnOpenChangeEquiptViewFinished()
        {
            UpdateEquipInfo();

            Tw_EquiptL.PlayReverse();
            Tw_EquiptR.PlayReverse();
            if (VpTimeId != 0)
                vp_Timer.CancelById(VpTimeId);
            VpTimeId = vp_Timer.In(Tw_EquiptR.duration, OnOpenChangeEquiptViewEnd);
        }

        private void OnOpenChangeEquiptViewEnd()
        {
        }

        /// <summary>
        /// Entry point for opening the view. It keeps the host object so HandleAfterOpenView can
        /// attach to it.
        /// </summary>
        public void OpenView(GameObject parent)
        {
            this.parent = parent;
            base.OpenView();
        }


        /// <summary>
        /// The order matters here: reparent and position first, then updatePanel (text and slots),
        /// then the model and effect, then the role tab. The tab click runs a second, timed refill
        /// after the flip.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<CMessageModel>.Instance.TriggerModelInUI();

            //没有玫瑰的 透明化 
            btn5.FindInChild<UISprite>("background").alpha = string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName) ? 0.2f : 1f;

            transform.parent = parent.transform;
            transform.localScale = Vector3.one;

            // The view sits at a different fixed offset depending on whether the host object's
            // name matches the instantiated OtherInfoView.
            if (parent.name == "OtherInfoView(Clone)")
            {
                gameObject.transform.localPosition = new Vector3(-335f, 18f, 0f);
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(-418f, 27f, 0f);
            }

            updatePanel();
            loadRoleMode();
            CreateEffect();
            OnEquipBtnClick(btn_equip.gameObject);
        }


        /// <summary>
        /// Press-and-hold handler: pressing shows the panel and fills it from the current charm,
        /// and releasing hides it.
        /// </summary>
        private void onFlowerPress(GameObject go, bool state)
        {
            flowerTips.SetActive(state);
            if (state)
                showFlowerTips(Singleton<RoleMode>.Instance.otherAttr[0].charm);
        }

        private void onLovePress(GameObject go, bool state)
        {
            loveTips.SetActive(state);
            if (state)
            {
                // Moves the tooltip to the TopUI layer before filling it, so it renders above the
                // panel.
                NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
                this.updateLoveTips();
            }
        }

        /// <summary>
        /// 更新 玫瑰 提示数据
        /// </summary>
        private void updateLoveTips()
        {
            bool isMarry = !string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName);
            // Default text for an unmarried player. In that case loveIntimate stays 0, so only
            // targets with an intimacy of 0 count as reached.
            string loverName = LanguageManager.GetWord("OtherInfoView_100");

            uint loveIntimate = 0;
            if (isMarry)
            {
                loverName = ColorUtils.GetColorText("[d248fa]", Singleton<RoleMode>.Instance.otherAttr[0].loveName) + LanguageManager.GetWord("OtherInfoView_200");
                loveIntimate = Singleton<RoleMode>.Instance.otherAttr[0].loveIntimate;
            }

            txtLoverName.text = loverName;

            Dictionary<UInt32, object> dictionary = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            Dictionary<UInt32, object>.ValueCollection dics = dictionary.Values;

            SysIntimateTargetVo targetVo = null;
            string attrStr = string.Empty;
            int[] shuxing;

            foreach (SysIntimateTargetVo vo in dics)
            {
                // The att string is parsed to ints. Index 0 is passed to VoUtils.GetRoleAttr and
                // index 1 is shown as the value, so at least two numbers are required.
                shuxing = StringUtils.GetStringToInt(vo.att);
                // Worked case: with intimacy 150 and targets at 100 and 200 in that order, the
                // first line is green and targetVo is the 100 target, while the second line is
                // grey.
                if (loveIntimate >= vo.intimate)
                {
                    targetVo = vo;
                    attrStr += ColorUtils.GetColorText("[00cc2d]", string.Format(LanguageManager.GetWord("OtherInfoView_300"), VoUtils.GetRoleAttr(shuxing[0]), shuxing[1]));
                }
                else
                {
                    attrStr += ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("OtherInfoView_400"), VoUtils.GetRoleAttr(shuxing[0]), shuxing[1], vo.intimate));

                }
            }

            txtLoveAttrList.text = attrStr;
            txtIntimate.text = string.Format(LanguageManager.GetWord("OtherInfoView_500"), ColorUtils.GetColorText("[00cc2d]", loveIntimate.ToString()));

            string sumStr;

            // When no target has been reached, a fixed message replaces the att_sum total.
            if (targetVo == null)
                sumStr = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_600"));
            else
            {
                shuxing = StringUtils.GetStringToInt(targetVo.att_sum);
                sumStr = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_700")), VoUtils.GetRoleAttr(shuxing[0]), shuxing[1]);
            }
            txtLoveAttrTotal.text = sumStr;
        }


        /// <summary>
        /// 显示鲜花属性提示
        /// </summary>
        /// <param name="curCharm"> 当前魅力值</param>
        private void showFlowerTips(uint curCharm)
        {
            // The layer is set here rather than in onFlowerPress, so every call through this
            // method renders on TopUI.
            NGUITools.SetLayer(flowerTips, LayerMask.NameToLayer("TopUI"));
            Dictionary<UInt32, object> dictionary = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();

            Dictionary<UInt32, object>.ValueCollection dics = dictionary.Values;

            SysFlowerTargetVo targetVo = null;
            string attrStr = string.Empty;
            int[] shuxing;

            foreach (SysFlowerTargetVo vo in dics)
            {
                if (curCharm >= vo.charm)
                    targetVo = vo;

                shuxing = StringUtils.GetStringToInt(vo.att);
                if (curCharm >= vo.charm)
                    attrStr = string.Format("{0}[00cc2d]{1}[-]", attrStr,
                                            string.Format(LanguageManager.GetWord("OtherEquipList_100"),
                                                          VoUtils.GetRoleAttr(shuxing[0]), shuxing[1]));
                else
                    attrStr = string.Format("{0}[7c7c7c]{1}[-]", attrStr,
                                            string.Format(LanguageManager.GetWord("OtherEquipList_200"),
                                                          VoUtils.GetRoleAttr(shuxing[0]), shuxing[1], vo.charm));
            }

            txtFlowerAttrList.text = attrStr;
            txtFlowerCharm.text = LanguageManager.GetWord("OtherEquipList_300") + string.Format("[00cc2d]{0}[-]", curCharm);

            // With charm below every threshold, targetVo stays null and the fixed text for that
            // case is shown.
            if (targetVo == null)
                attrStr = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("OtherEquipList_400"));
            else
            {
                shuxing = StringUtils.GetStringToInt(targetVo.att_sum);
                attrStr = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_500"), VoUtils.GetRoleAttr(shuxing[0]), shuxing[1]));
            }
            txtFlowerAttrTotal.text = attrStr;
        }



        /// <summary>
        /// Cancels the pending flip callback and resets the id so a later open starts clean. It
        /// also disposes the model, signals that the model has left the UI, and empties equipList
        /// and the selection.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (VpTimeId != 0)
            {
                vp_Timer.CancelById(VpTimeId);
                VpTimeId = 0;
            }
            destoryModel();
            Singleton<CMessageModel>.Instance.TriggerModelOutUI();
            this.equipList.Clear();
            currentSelectedItem = null;
        }

        /// <summary>
        /// Full refresh. It does nothing unless the view is open and otherAttr has been set. It
        /// clears every highlight, writes the fight point, then refills slots for the current tab.
        /// </summary>
        public void updatePanel()
        {
            if (!IsOpened || Singleton<RoleMode>.Instance.otherAttr == null)
                return;

            SetSelectItem(null);
            ShowText();
            UpdateEquipInfo();
        }

        public override void RegisterUpdateHandler()
        {
        }
        public override void CancelUpdateHandler()
        {
        }
        void UpdateInfoHander(object sender, int code)
        {

        }

        #region 战斗力表现

        /// <summary>
        /// Loads the fight point effect asynchronously, only while Effect is null. The callback
        /// attaches the effect under the zhanLi label and gives it an EffectDepth layer tied to
        /// that label so it draws relative to it.
        /// </summary>
        private void CreateEffect()
        {
            if (!Effect)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", obj =>
                {
                    if (obj != null)
                    {
                        obj.name = "effect";
                        // When the asset arrives but zhanLi is null, nothing is attached and
                        // Effect stays null, so a later call loads it again.
                        if (zhanLi != null)
                        {
                            Effect = NGUITools.AddChild(zhanLi.gameObject, obj);
                            var sd = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                            sd.AddLayer(zhanLi, "NGUI", false, 1, false);
                        }
                    }
                });
            }
        }

        private GameObject Effect;

        #endregion

        /// <summary>
        /// The same fightPoint of otherAttr[0] is written to both the model label and the fight
        /// background label.
        /// </summary>
        public void ShowText()
        {
            zhanLi.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.fightPoint + "";
            txtFightNum.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.fightPoint + "";
        }


        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Blanks every slot. It sets the empty icon, hides the icon and pzk sprites, disables the
        /// slot, resets goods to 0 and hides refine. It also fixes icon and pzk depths at 1003 and
        /// 1004 with a 70 x 70 pzk and hides the jiantou arrow if one exists.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            foreach (ItemContainer item in equipList.Values)
            {
                Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Equip);
                var labstren = item.FindInChild<UILabel>("stren");
                labstren.text = string.Empty;
                item.FindInChild<UISprite>("icon").alpha = 0f;
                item.FindInChild<UISprite>("pzk").alpha = 0f;
                item.isEnabled = false;
                item.setGoods(0, 0);
                item.FindChild("refine").SetActive(false);

                item.FindInChild<UISprite>("icon").depth = 1003;
                UISprite pzk = item.FindInChild<UISprite>("pzk");
                pzk.depth = 1004;
                pzk.SetDimensions(70, 70);

                UISprite arrow = NGUITools.FindInChild<UISprite>(item.gameObject, "jiantou");
                if (arrow != null)
                {
                    NGUITools.SetActive(arrow, false);
                }
            }
        }


        // 初始化左侧装备栏
        private void GetLeftItemList()
        {
            // Rebuilt from scratch, so calling this twice never hits a duplicate-key error from
            // the earlier contents.
            equipList.Clear();
            AddEquipList(FindChild("Background/left/L"));
            AddEquipList(FindChild("Background/left/R"));
            InitMarryRing();
            InitDefalutEquipItem();
        }

        // 初始化婚戒
        private void InitMarryRing()
        {
            // The slot object is named "99", so int.Parse(go.name) gives key 99. It is placed at
            // (-83, 106) * 1.5 = (-124.5, 159).
            var go = FindChild("Background/left/99");
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
            container.highLight = NGUITools.FindInChild<UISprite>(go, "hightlight");
            int key = int.Parse(go.name);
            equipList.Add(key, container);
            go.transform.localPosition = new Vector3(-83f, 106f, 0f) * 1.5f;
        }

        /// <summary>
        /// 添加装备
        /// </summary>
        /// <param name="parent"></param>
        private void AddEquipList(GameObject parent)
        {
            ItemContainer container = null;
            GameObject obj = null;
            var lenth = parent.transform.childCount;
            for (var i = 0; i < lenth; i++)
            {
                obj = parent.transform.GetChild(i).gameObject;
                container = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                container.highLight = NGUITools.FindInChild<UISprite>(obj, "hightlight");
                equipList.Add(int.Parse(obj.name), container);
            }
        }


        /// <summary>
        /// Returns the slot under key 0 when the dictionary has any entries, and null otherwise.
        /// </summary>
        public ItemContainer GetFirstEquip()
        {
            if (equipList != null && equipList.Count > 0)
                return equipList[0];
            return null;
        }

        /// <summary>
        /// Looks up key pos - 1 after comparing pos with the slot count. For example, pos 3 reads
        /// key 2.
        /// </summary>
        public ItemContainer GetEquipByPos(int pos)
        {
            if (equipList.Count < pos)
            {
                return null;
            }

            return equipList[pos - 1];
        }

        /// <summary>
        /// Opens the tooltip for the clicked slot's goods. The slot is highlighted only when its
        /// EquipVo.type is 1.
        /// </summary>
        private void onEquipClicked(GameObject go)
        {
            currentSelectedItem = go.GetComponent<ItemContainer>();
            handleEquipClicked(currentSelectedItem);
            var _scr = go.GetComponent<ItemContainer>();
            if (_scr.EquipVo.type == 1)
            {
                SetSelectItem(currentSelectedItem);
            }
        }

        /// <summary>
        /// 将装备设为选择状态
        /// </summary>
        /// <param name="selectItem"></param>
        public void SetSelectItem(ItemContainer selectItem)
        {
            foreach (ItemContainer item in equipList.Values)
            {
                if (item == selectItem)
                    NGUITools.SetActive(item.highLight, true);
                else
                    NGUITools.SetActive(item.highLight, false);
            }
        }

        /// <summary>
        /// Finds the goods by GoodsId, first in otherList and then in otherList2. A match in
        /// otherList2 replaces one from otherList. It opens a button-less tip at the slot's
        /// position, with the matching equip-position data. If neither list matches, nothing opens.
        /// </summary>
        private void handleEquipClicked(ItemContainer item)
        {
            PCustomDataType.PGoods vo = null;

            for (Int32 i = 0; i < Singleton<RoleMode>.Instance.otherList.Count; i++)
            {
                if (Singleton<RoleMode>.Instance.otherList[i].goodsId == item.GoodsId)
                {
                    vo = Singleton<RoleMode>.Instance.otherList[i];
                    break;
                }
            }
            for (Int32 i = 0; i < Singleton<RoleMode>.Instance.otherList2.Count; i++)
            {
                if (Singleton<RoleMode>.Instance.otherList2[i].goodsId == item.GoodsId)
                {
                    vo = Singleton<RoleMode>.Instance.otherList2[i];
                    break;
                }
            }

            if (vo != null)
            {
                // The position record is matched on the goods' pos and may be null when no record
                // exists.
                PCustomDataType.PEquipPos ep = Singleton<RoleMode>.Instance.otherEquipPos.Find(p => p.pos == vo.pos);
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(vo, EquiptTipsState.NoBtns, PopupRule.None, item.transform.position.x, item.transform.position.y, Singleton<RoleMode>.Instance.otherAttr[0].id, false, ep);
            }
        }

        /// <summary>
        /// 玩家装备总战力,不包括形象装备
        /// </summary>
        /// <returns></returns>
        public double getEquipmentsTotalPower()
        {
            double p = 0;

            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.otherList;

            foreach (PCustomDataType.PGoods v in list)
            {
                int pos = BaseDataMgr.instance.getEquipVo(v.goodsId).pos;
                if (GoodsConst.IsCommonEquip((Byte)pos))
                {
                    p += v.equip[0].fightPoint;
                }
            }
            return p;
        }


        /// <summary>
        /// Routes by tab. Both role tabs share UpdateRoleEquipInfo, which picks otherList or
        /// otherList2 from CurEquiptType.
        /// </summary>
        private void UpdateEquipInfo()
        {
            switch (CurEquiptType)
            {
                case ShowEquiptType.RoleEquipt:
                    UpdateRoleEquipInfo();
                    break;

                case ShowEquiptType.BloodEquipt:
                    UpdateBloodEquipInfo();
                    break;
                case ShowEquiptType.RoleEquipt2:
                    UpdateRoleEquipInfo();
                    break;
            }
        }

        // 角色装备信息
        private void UpdateRoleEquipInfo()
        {
            // Role tabs place the slot group at (0, -15) * 1.5 = (0, -22.5). The blood tab uses a
            // lower offset.
            EquiptList.transform.localPosition = new Vector3(0f, -15f, 0f) * 1.5f;
            List<PCustomDataType.PGoods> list;
            if (CurEquiptType == ShowEquiptType.RoleEquipt)
            {
                list = Singleton<RoleMode>.Instance.otherList;
            }
            else
            {
                list = Singleton<RoleMode>.Instance.otherList2;
            }

            List<PCustomDataType.PEquipPos> eqpList = Singleton<RoleMode>.Instance.otherEquipPos;
           

            // Every slot is reset before refilling, so slots the chosen list doesn't cover are
            // left blank.
            RestEquipList();

            foreach (PCustomDataType.PGoods vo in list)
            {
                var infoVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);
                // Goods missing from SysEquipVo config, and goods of type 4 or 9, are skipped and
                // never fill a slot.
                if (infoVo == null || infoVo.type == 4 || infoVo.type == 9)
                {
                    continue;
                }

                var ep = eqpList.Find(p => p.pos == vo.pos);

                ItemContainer container;

                // Slots are matched by the goods' own pos. Goods whose pos has no slot are
                // skipped.
                if (equipList.ContainsKey(vo.pos))
                {
                    container = equipList[vo.pos];
                }
                else
                {
                    continue;
                }

                container.setGoods(vo.goodsId, vo.id);
                container.SetBind(vo.bind);
                container.updateGoodsSprite();

                // Refine and strengthen levels come from the position record, not from the goods.
                // For example, refine 3 shows "×3" and stren 5 shows "+5". Zero or a missing
                // record hides refine and leaves stren blank.
                if (ep != null && ep.refine > 0)
                {

                    container.FindChild("refine").SetActive(true);
                    container.FindInChild<UILabel>("refine").text = "×" + ep.refine;
                }
                else
                    container.FindChild("refine").SetActive(false);

                container.setEquipEffect(ep);

                Singleton<ItemManager>.Instance.InitItem(container, vo.goodsId, ItemType.Equip);
                var labstren = container.FindInChild<UILabel>("stren");
                labstren.text = ep != null && ep.stren > 0 ? "+" + ep.stren : string.Empty;
                container.FindInChild<UISprite>("icon").alpha = 1f;
                container.FindInChild<UISprite>("pzk").alpha = 1f;
                container.FindInChild<UISprite>("icon").MakePixelPerfect();
                container.FindInChild<UISprite>("pzk").MakePixelPerfect();
                container.isEnabled = true;

                // The mask is reset to white only for slots that are not broken, so broken slots
                // keep their existing mask color.
                if (!container.IsBroken)
                    container.setMaskColor(Color.white);

            }

            // Slot key 100 must exist, or the indexer throws KeyNotFoundException. Its lab_time
            // text is cleared on every role refill.
            var item7 = equipList[100];
            item7.FindInChild<UILabel>("lab_time").text = string.Empty;

            // Shows the fixed slots 7, 9, 100 and 999, which the blood tab hides.
            equipListState(true);
        }

        // 历练装备(炼血)
        private void UpdateBloodEquipInfo()
        {
            EquiptList.transform.localPosition = new Vector3(0f, -83.5f, 0f) * 1.5f;
            List<PCustomDataType.PGoods> list = Singleton<RoleMode>.Instance.otherBloodList;
            RestEquipList();

            foreach (PCustomDataType.PGoods vo in list)
            {
                SysEquipVo infoVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(vo.goodsId);
                if (infoVo == null)
                {
                    continue;
                }

                ItemContainer container;
                equipList.TryGetValue(infoVo.pos, out container);
                if (container == null)
                {
                    continue;
                }

                container = equipList[infoVo.pos];
                container.setGoods(vo.goodsId, vo.id);
                container.GoodsInfo = vo;
                container.SetBind(vo.bind);
                container.updateGoodsSprite();
                // This swaps the depth order set by InitDefalutEquipItem: the icon here is 1004,
                // above pzk at 1003.
                container.FindInChild<UISprite>("icon").depth = 1004;
                UISprite pzk = container.FindInChild<UISprite>("pzk");
                pzk.depth = 1003;
                pzk.SetDimensions(70, 70);
                container.FindChild("refine").SetActive(false);
                container.isEnabled = true;

                if (!container.IsBroken)
                    container.setMaskColor(Color.white);
            }

            equipListState(false);
            // Re-applies the remembered selection, because the refill does not change highlights.
            SetSelectItem(currentSelectedItem);
        }

        /// <summary>
        /// Resets every slot with setGoods(1, 0). It hides go_lock, plus lock, hhhd and lab_limit
        /// where those children exist, and clears lab_name. The go_lock child must exist on every
        /// slot.
        /// </summary>
        private void RestEquipList()
        {
            foreach (ItemContainer item in equipList.Values)
            {
                item.setGoods(1, 0);
                item.updateGoodsSprite();
                item.FindChild("go_lock").gameObject.SetActive(false);
                if (item.FindChild("lock") != null)
                    item.FindChild("lock").gameObject.SetActive(false);
                item.FindInChild<UILabel>("lab_name").text = string.Empty;
                if (item.FindChild("hhhd"))
                {
                    ExtendUtils.SetActive_EX(item.FindChild("hhhd"), false);
                }
                var lab_limitGo = item.FindChild("lab_limit");
                if (lab_limitGo != null)
                {
                    ExtendUtils.SetActive_EX(lab_limitGo, false);
                }
            }
        }

        /// <summary>
        /// Shows or hides slot keys 7, 9, 100 and 999 together. All four keys must be in equipList,
        /// or the indexer throws.
        /// </summary>
        private void equipListState(bool state)
        {
            equipList[7].SetActive(state);
            equipList[9].SetActive(state);
            equipList[100].SetActive(state);
            equipList[999].SetActive(state);
        }

        // 人物模型
        private void loadRoleMode()
        {
            PCustomDataType.PRoleAttr attr = Singleton<RoleMode>.Instance.otherAttr[0];
            com.game.vo.PlayerVo playerVo = new com.game.vo.PlayerVo(attr);
            SetModel(playerVo);
        }

        private void SetModel(com.game.vo.PlayerVo playVo)
        {
            // Destroys the previous model object first, so repeated opens don't stack models under
            // modelSpin.
            if (m_role != null)
            {
                GameObject.Destroy(m_role);
                m_role = null;
            }
            var roledis = com.u3d.bases.display.character.DisplayCreater.CreatePlayer(playVo, false, null);
            m_role = roledis.gameObject;
            // The model goes under the spin node at (-18, 60, -400) * 1.5 = (-27, 90, -600), with
            // modelSpin passed along to drive mouse rotation.
            roledis.AddToUINode(modelSpin.transform, new Vector3(-18, 60, -400) * 1.5f, 180, 130, -1, modelSpin,
                345, 0, null);
            roledis.IsShowFootTrace = false;
        }


        private void LoadRoleCallBack(GameObject go)
        {
            if (!IsOpened)
            {
                return;
            }
        }

        private void SetModel()
        {
        }

        /// <summary>
        /// 销毁模型
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        /// <summary>
        /// The GameObject of the display created in SetModel. SetModel destroys it before it builds
        /// the next one.
        /// </summary>
        private GameObject m_role;

        private GameObject m_objParent;
    }
}
