/*
 * Gives the NPC shop screen its asset bundle path and the middle UI layer. All other behaviour is
 * inherited.
 */
using com.game.module.test;

namespace com.game.module.Store
{
    /// <summary>
    /// The NPC shop screen.
    /// </summary>
    public class NPCShopView : BaseView<NPCShopView>
    {
        public override string url
        {
            get { return "UI/Store/NPCShopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
