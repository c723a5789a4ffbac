using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.RoleTitle;
using com.game.module.Artifact;
using com.game.module.test;
using Com.Game.Module.Closet;
using Com.Game.Module.Role.Equip;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 角色界面: the window that holds the role panels. It shows one panel at a time: worn
    /// equipment (the default), attributes, bloodline, titles, medicines, fashion (closet) or artifacts; the
    /// world-level panel opens over it. Its tabs switch between the equipment, the attributes and
    /// the bloodline. Closing the window (its close button) closes the panel shown.
    /// </summary>
    public class RoleView : BaseView<RoleView>
    {
        private enum Panel
        {
            Equip,
            Prop,
            Title,
            Medicine,
            Closet,
            Artifact,
            Blood,
        }

        private Panel curPanel = Panel.Equip;
        private uint closetGoodsId;
        private int closetTogType;
        private uint artifactGoodsId;
        private int bloodSubType;
        private UIToggle tabEquip;
        private UIToggle tabProp;
        private UIToggle tabBlood;

        public override string url
        {
            get { return "UI/Role/RoleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// 打开角色界面, on the worn equipment.
        /// </summary>
        public override void OpenView()
        {
            Show(Panel.Equip);
        }

        /// <summary>
        /// 打开属性面板: type 3 is the bloodline (subType its page), any other the attributes.
        /// </summary>
        public void OpenProView(int type, int subType)
        {
            bloodSubType = subType;
            Show(type == 3 ? Panel.Blood : Panel.Prop);
        }

        public void OpenRoleTitleView()
        {
            Show(Panel.Title);
        }

        public void OpenMedicineView()
        {
            Show(Panel.Medicine);
        }

        /// <summary>
        /// 世界等级: the role window with the world-level panel over it.
        /// </summary>
        public void OpenRoleWorldLevelView()
        {
            Show(Panel.Equip);
            Singleton<WorldLevelView>.Instance.OpenView();
        }

        /// <summary>
        /// 时装: goodsId is the piece to point at, togType the tab of the closet.
        /// </summary>
        public void OpenClosetView(uint goodsId, int togType)
        {
            closetGoodsId = goodsId;
            closetTogType = togType;
            Show(Panel.Closet);
        }

        /// <summary>
        /// 神器: goodsId is the artifact to show, 0 for the first.
        /// </summary>
        public void OpenArtifactView(uint goodsId)
        {
            artifactGoodsId = goodsId;
            Show(Panel.Artifact);
        }

        /// <summary>
        /// The panels without a prefab of their own are children of this window.
        /// </summary>
        protected override void Init()
        {
            Singleton<RolePropView>.Instance.gameObject = FindChild("prop");
            Singleton<TitleView>.Instance.gameObject = FindChild("title");
            Singleton<MedicineView>.Instance.gameObject = FindChild("medicine");
            Singleton<ClosetView>.Instance.gameObject = FindChild("closet");
            Singleton<ArtifactView>.Instance.gameObject = FindChild("artifact");
            Singleton<BloodView>.Instance.gameObject = FindChild("blood");
            // Each panel is hidden until it is shown, so the worn equipment's closing does not
            // bring it back into the attributes panel (RolePropView.showRolePropEquipList).
            foreach (string panel in new[] { "prop", "title", "medicine", "closet", "artifact", "blood" })
            {
                FindChild(panel).SetActive(false);
            }
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            // The tabs: the worn equipment, the attributes and the bloodline (OpenProView's type
            // 3), which opens as its guide (410) opens it, once its level is reached.
            tabEquip = FindInChild<UIToggle>("menu/tog_equip");
            tabEquip.onStateChange = state => { if (state && curPanel != Panel.Equip) OpenView(); };
            tabProp = FindInChild<UIToggle>("menu/tog_prop");
            tabProp.onStateChange = state => { if (state && curPanel != Panel.Prop) OpenProView(1, 1); };
            tabBlood = FindInChild<UIToggle>("menu/tog_blood");
            tabBlood.onStateChange = state =>
            {
                if (state && curPanel != Panel.Blood)
                {
                    UIGuideConst.openByUIGuideID(UIGuideConst.UI_BLOOD);
                    ShowTabs();
                }
            };
        }

        /// <summary>
        /// The tab of the panel shown is on.
        /// </summary>
        private void ShowTabs()
        {
            tabEquip.value = curPanel == Panel.Equip;
            tabProp.value = curPanel == Panel.Prop;
            tabBlood.value = curPanel == Panel.Blood;
        }

        private void Show(Panel panel)
        {
            // The panel shown before is closed when the window is already open on another one.
            if (IsOpened && panel != curPanel)
            {
                ClosePanel();
            }
            curPanel = panel;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowTabs();
            switch (curPanel)
            {
                case Panel.Equip:
                    // The worn equipment opens in the attributes panel's object, shown for it
                    // (RolePropView.showRolePropEquipList sets that parent).
                    FindChild("prop").SetActive(true);
                    Singleton<RolePropView>.Instance.showRolePropEquipList();
                    break;
                case Panel.Prop:
                    Singleton<RolePropView>.Instance.OpenView();
                    break;
                case Panel.Title:
                    Singleton<TitleView>.Instance.OpenView();
                    break;
                case Panel.Medicine:
                    Singleton<MedicineView>.Instance.OpenView();
                    break;
                case Panel.Closet:
                    Singleton<ClosetView>.Instance.OpenView(closetGoodsId, closetTogType);
                    break;
                case Panel.Artifact:
                    Singleton<ArtifactView>.Instance.OpenView(artifactGoodsId);
                    break;
                case Panel.Blood:
                    Singleton<BloodView>.Instance.OpenView(bloodSubType);
                    break;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            ClosePanel();
            base.HandleBeforeCloseView();
        }

        private void ClosePanel()
        {
            switch (curPanel)
            {
                case Panel.Equip:
                    // Hidden first, so the closing list is not opened there again.
                    FindChild("prop").SetActive(false);
                    Singleton<EquipList>.Instance.CloseView();
                    break;
                case Panel.Prop:
                    Singleton<RolePropView>.Instance.CloseView();
                    break;
                case Panel.Title:
                    Singleton<TitleView>.Instance.CloseView();
                    break;
                case Panel.Medicine:
                    Singleton<MedicineView>.Instance.CloseView();
                    break;
                case Panel.Closet:
                    Singleton<ClosetView>.Instance.CloseView();
                    break;
                case Panel.Artifact:
                    Singleton<ArtifactView>.Instance.CloseView();
                    break;
                case Panel.Blood:
                    Singleton<BloodView>.Instance.CloseView();
                    break;
            }
        }
    }
}
