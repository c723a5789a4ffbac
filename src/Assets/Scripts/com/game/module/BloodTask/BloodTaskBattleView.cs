using com.game.module.test;

namespace Assets.Scripts.com.game.module.BloodTask
{
    /// <summary>
    /// Battle overlay of the blood task map. IsOver is set once the task has ended, after which a
    /// dead player is no longer offered a revive; each opening starts a new run.
    /// </summary>
    public class BloodTaskBattleView : BaseView<BloodTaskBattleView>
    {
        public bool IsOver;

        public override string url
        {
            get { return "UI/BloodTask/BloodTaskBattleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void HandleAfterOpenView()
        {
            IsOver = false;
        }
    }
}
