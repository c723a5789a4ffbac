using com.game.autoroad;
using com.game.module.test;

namespace Com.Game.Module.AutoShieldView
{
    /// <summary>
    /// Screen cover shown while AutoRoad walks the player to a target (MainTopRightView opens it
    /// just before starting the walk). It closes itself once AutoRoad has stopped.
    /// </summary>
    public class AutoShieldView : BaseView<AutoShieldView>
    {
        public override string url
        {
            get { return "UI/AutoShield/AutoShieldView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override void Update()
        {
            base.Update();
            if (!AutoRoad.intance.isRoading)
            {
                CloseView();
            }
        }
    }
}
