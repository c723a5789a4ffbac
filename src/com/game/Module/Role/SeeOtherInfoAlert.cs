using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 查看他人: the small alert shown when another player is tapped on the map. It shows the
    /// player's name and level; its look button (btn_look) opens OtherInfoView for that player.
    /// </summary>
    public class SeeOtherInfoAlert : BaseView<SeeOtherInfoAlert>
    {
        public PlayerVo player;

        private UILabel labName;
        private UILabel labLevel;
        private Button btnLook;

        public override string url
        {
            get { return "UI/Role/SeeOtherInfoAlert.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public void OpenView(PlayerVo vo)
        {
            player = vo;
            OpenView();
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("lab_name");
            labLevel = FindInChild<UILabel>("lab_level");
            btnLook = FindInChild<Button>("btn_look");
            btnLook.onClick = OnLookClick;
        }

        protected override void HandleAfterOpenView()
        {
            labName.text = player.Name;
            labLevel.text = "LV." + player.Level;
        }

        private void OnLookClick(GameObject go)
        {
            CloseView();
            Singleton<OtherInfoView>.Instance.OpenView(player.Id);
        }
    }
}
