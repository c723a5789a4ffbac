using com.game.module.test;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 兽牌 tips: the tip window for the deed sprite (growth card) in the equipment slot, opened
    /// with the card id from the bag or the equipment list.
    /// </summary>
    public class SpriteTipsView : BaseView<SpriteTipsView>
    {
        public uint deedSpriteId;

        public override string url
        {
            get { return "UI/SpriteDeed/SpriteTipsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public void OpenView(uint id)
        {
            deedSpriteId = id;
            OpenView();
        }
    }
}
