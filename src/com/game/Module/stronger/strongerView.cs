/*
 * Shows the player's role summary (head icon, level, name, fight point) against a target power,
 * plus a list of strengthen-guide rows chosen by one of four toggles. Init binds the child widgets
 * and then wires the toggles. Once the view has opened, the role summary and the list are
 * refreshed. A toggle turning on filters SysStrenthenGuide rows into CurStrenthenGuide, takes
 * ShowType from the first row, switches between the two layouts and rebuilds the grid items. A
 * ViewMode update listener shows or hides the power label as middle-layer views come and go.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Module.stronger {
    public class strongerView : BaseView<strongerView> {
        //线路
        uint ShowType = 1;

        private com.game.module.main.HeadSpriteIcon headSprite;

        private UILabel lab_rolelvl;
        private UILabel lab_roleName;
        private UILabel lab_rolePower;
        private UILabel lab_MaxPower;

        private UISlider slider;
        private UISprite ui_dengji;

        /// <summary>
        /// Rows currently listed. It starts empty, and only the toggle handler replaces it.
        /// </summary>
        private List<com.game.data.SysStrenthenGuide> CurStrenthenGuide = new List<com.game.data.SysStrenthenGuide>();

        private GameObject ViewType1, ViewType2;

        //引导线路_1,2
        private UIScrollView sc_Type1, sc_Type2;
        private UIGrid grid_Type1, grid_Type2;
        private GameObject Effect;

        /// <summary>
        /// Replaced in Init by a row from the data manager; its character table picks the grade
        /// sprite in UpdateRoleInfo.
        /// </summary>
        public com.game.data.SysMiscClient Client = new com.game.data.SysMiscClient();

        public override bool IsLazyUI {
            get {
                return true;
            }
        }

        public strongerView() {
        }

        // view_type
        public override ViewLayer layerType {
            get {
                return ViewLayer.NoneLayer;
            }
        }

        // panel_id
        public override int panelID {
            get {
                return 546;
            }
        }

        // 是否创建完成之后就销毁
        public override bool isDestroy {
            get {
                return false;
            }
        }

        // 绑定子对象/添加事件监听器
        protected override void Init() {
            Client = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMiscClient>(1052);
            headSprite = this.FindChild("go_roleInfo/head").AddComponent<com.game.module.main.HeadSpriteIcon>();
            lab_rolelvl = this.FindInChild<UILabel>("go_roleInfo/lab_lvl");
            lab_roleName = this.FindInChild<UILabel>("go_roleInfo/lab_name");
            lab_rolePower = this.FindInChild<UILabel>("go_roleInfo/lab_power");
            lab_MaxPower = this.FindInChild<UILabel>("go_roleInfo/lab_maxPower");
            slider = this.FindInChild<UISlider>("go_roleInfo/slider");
            ui_dengji = this.FindInChild<UISprite>("go_roleInfo/dengji");

            ViewType1 = this.FindChild("go_child/ViewType1");
            sc_Type1 = this.FindInChild<UIScrollView>("go_child/ViewType1/list/sv_");
            grid_Type1 = this.FindInChild<UIGrid>("go_child/ViewType1/list/sv_/grid_");
            grid_Type1.cellHeight = 122;
            // Each time the grid repositions after its items are rebuilt, the scroll view is reset
            // to its start.
            grid_Type1.onReposition += sc_Type1.ResetPosition;

            ViewType2 = this.FindChild("go_child/ViewType2");
            sc_Type2 = this.FindInChild<UIScrollView>("go_child/ViewType2/list/sv_");
            grid_Type2 = this.FindInChild<UIGrid>("go_child/ViewType2/list/sv_/grid_");
            grid_Type2.onReposition += sc_Type2.ResetPosition;

            // Called last because the toggle handlers use the layout objects and grids found
            // above.
            InitToggle();
        }

        private void UpdateRoleInfo() {
            headSprite.SetInfo(com.game.vo.MeVo.instance.Id, com.game.vo.MeVo.instance.job, com.game.vo.MeVo.instance._changJobLevel, com.game.vo.MeVo.instance.custom_icon, false, false, com.game.vo.MeVo.instance.sex, true);
            this.lab_rolelvl.text = com.game.vo.MeVo.instance.Level + "级";
            this.lab_roleName.text = com.game.vo.MeVo.instance.Name;
            this.lab_rolePower.text = com.game.vo.MeVo.instance.FightPoint.ToString();

            uint MaxPower = 0;

            // Target power is the sum of lvl_power over type 1 rows whose inclusive range
            // lvl_section[0]..lvl_section[1] contains the player's level. For example, at level
            // 30, rows 20–40 (5000) and 25–35 (3000) give 8000.
            List<com.game.data.SysStrenthenGuide> DataLvl = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysStrenthenGuide>().FindAll(o => o.type == 1 && o.lvl_section[0] <= com.game.vo.MeVo.instance.Level && o.lvl_section[1] >= com.game.vo.MeVo.instance.Level);

            for (int i = 0; i < DataLvl.Count; i++) {
                MaxPower += DataLvl[i].lvl_power;
            }

            this.lab_MaxPower.text = MaxPower.ToString();

            // With FightPoint 6000 and a target of 8000, Percent is 75 and the slider is 0.75.
            // Percent goes above 100 when the fight point exceeds the target.
            var Percent = (com.game.vo.MeVo.instance.FightPoint / (float)MaxPower) * 100;
            slider.value = Percent / 100;

            // The first character row whose inclusive bounds (columns 0 and 1) contain Percent
            // sets the sprite to "degnji_<column 2>_1", except that "6" maps to "degnji_7". If no
            // row matches, the sprite is left unchanged.
            for (int i = 0; i < Client.character.Length; i++) {
                if (Percent >= int.Parse(Client.character[i][0]) && Percent <= int.Parse(Client.character[i][1])) {
                    if (Client.character[i][2] == "6") {
                        ui_dengji.spriteName = "degnji_" + 7;
                    } else {
                        ui_dengji.spriteName = "degnji_" + Client.character[i][2] + "_1";
                    }
                    break;
                }
            }

            // The effect is requested only while none exists. The callback checks again, so only
            // one instance is attached even if several loads were started before any finished.
            if (!Effect) {
                com.game.manager.AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate (GameObject obj) {
                    if (obj != null && Effect == null) {
                        obj.name = "effect";
                        // Parented to the power label, so it moves and hides with that label, and
                        // its depth is layered against the label.
                        Effect = NGUITools.AddChild(this.lab_rolePower.gameObject, obj);
                        Assets.Scripts.com.game.module.effect.EffectDepth component = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(Effect);
                        component.AddLayer(this.lab_rolePower, "NGUI", false, 1, true);
                    }
                }, null, true, true, Priority.defalt);
            }
        }

        private void InitToggle() {
            for (int i = 0; i < 4; i++) {
                var I = i + 1;
                FindInChild<UIToggle>("go_funcs/" + i.ToString()).onStateChange = s => {
                    if (s) {
                        // Only type 1 is filtered by the level range, the same filter used for the
                        // target power. Other types list every row of that type.
                        if (I == 1) {
                            CurStrenthenGuide = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysStrenthenGuide>().FindAll(o => o.type == I && o.lvl_section[0] <= com.game.vo.MeVo.instance.Level && o.lvl_section[1] >= com.game.vo.MeVo.instance.Level);
                        } else {
                            CurStrenthenGuide = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysStrenthenGuide>().FindAll(o => o.type == I);
                        }

                        if (CurStrenthenGuide.Count > 0) {
                            ShowType = CurStrenthenGuide[0].show_type;
                            UpdateViewTypeShow(ShowType);
                        }
                        // Runs even when no row matched, so the grid is rebuilt for the current
                        // list either way.
                        UpdateViewInfo();
                    }
                };
            }
        }

        // 界面打开完成之后(动画执行完毕之后)
        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();
            // Both the role summary and the list are refreshed each time the view finishes
            // opening.
            UpdateRoleInfo();

            UpdateViewInfo();
        }

        // 界面开始关闭的时候（动画执行之前）
        protected override void HandleBeforeCloseView() {
            base.HandleBeforeCloseView();
        }

        private void UpdateViewInfo() {
            // Asks for as many grid objects as there are rows in the grid that ShowType selects,
            // then pairs each object with a row by index.
            List<GameObject> getViewList = VoUtils.GetGameObjList(ShowType == 1 ? grid_Type1 : grid_Type2, CurStrenthenGuide.Count);

            for (int i = 0; i < getViewList.Count; i++) {
                // The item wrapper follows each row's own show_type, not ShowType. Rows with any
                // other value leave their object untouched.
                switch (CurStrenthenGuide[i].show_type) {
                    case 1:
                        var T1 = new strongerViewType1Item(getViewList[i], CurStrenthenGuide[i]);
                        break;

                    case 2:
                        var T2 = new strongerViewType2Item(getViewList[i], CurStrenthenGuide[i]);
                        break;
                }
            }
        }

        //向Singleton<ViewMode>.Instance，注册Singleton<ViewMode>.Instance.dataUpdatedWithParam也就是DataUpateHandlerWithParam(类似event EventHandler)的触发函数
        public override void RegisterUpdateHandler() {
            // Paired with CancelUpdateHandler so the handler is removed again and does not keep
            // running.
            Singleton<ViewMode>.Instance.dataUpdatedWithParam += UdpateHandle;
        }

        public override void CancelUpdateHandler() {
            Singleton<ViewMode>.Instance.dataUpdatedWithParam -= UdpateHandle;
        }

        // 检测界面是否打开
        private void UdpateHandle(object sender, int code, object param) {
            // Reacts only to events sent by ViewMode itself. When the param is a middle-layer
            // view, code 0 shows the power label and its effect child, and code 1 hides them.
            if (sender == Singleton<ViewMode>.Instance) {
                if (code == 0) {
                    IView iview = (IView)param;
                    if (iview.layerType == ViewLayer.MiddleLayer) {
                        this.lab_rolePower.gameObject.SetActive_EX(true);
                    }
                } else if (code == 1) {
                    IView iview = (IView)param;
                    if (iview.layerType == ViewLayer.MiddleLayer) {
                        this.lab_rolePower.gameObject.SetActive_EX(false);
                    }
                }
            }
        }

        //show_type 1=一格式显示, 2=二格式显示
        private void UpdateViewTypeShow(uint show_type) {
            // The activeSelf checks skip redundant SetActive calls. Values other than 1 or 2 leave
            // both layouts as they are.
            switch (show_type) {
                case 1:
                    if (!ViewType1.activeSelf)
                        ViewType1.SetActive(true);
                    if (ViewType2.activeSelf)
                        ViewType2.SetActive(false);
                    break;

                case 2:
                    if (ViewType1.activeSelf)
                        ViewType1.SetActive(false);
                    if (!ViewType2.activeSelf)
                        ViewType2.SetActive(true);
                    break;
            }
        }
    }
}
