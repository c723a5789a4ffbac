using com.game.module.test;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 战力提升: the short popup that shows how much fight power was gained. isRole is false for a
    /// pet's gain.
    /// </summary>
    public class FightVUpView : BaseView<FightVUpView>
    {
        public uint addValue;
        public bool isRole;

        public override string url
        {
            get { return "UI/Role/FightVUpView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public void OpenView(uint addValue, bool isRole)
        {
            this.addValue = addValue;
            this.isRole = isRole;
            OpenView();
        }
    }
}
