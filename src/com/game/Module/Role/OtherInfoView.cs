using com.game.module.test;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 查看其他玩家: the window that holds OtherEquipList, which shows the player kept in
    /// RoleMode's other* data. roleId is the player asked for.
    /// </summary>
    public class OtherInfoView : BaseView<OtherInfoView>
    {
        public ulong roleId;

        public override string url
        {
            get { return "UI/Role/OtherInfoView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public void OpenView(ulong roleId)
        {
            this.roleId = roleId;
            OpenView();
        }

        /// <summary>
        /// The gear panel opens once RoleMode holds that player's attributes.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            RoleMode mode = Singleton<RoleMode>.Instance;
            if (mode.otherAttr != null && mode.otherAttr.Count > 0)
            {
                Singleton<OtherEquipList>.Instance.OpenView(gameObject);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<OtherEquipList>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }
    }
}
