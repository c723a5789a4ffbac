/*
 * Gives the star maze exchange screen its asset bundle path and puts it on the middle UI layer.
 * Everything else is inherited from BaseView.
 */
using com.game.module.test;

namespace com.game.module.StarMaze
{
    /// <summary>
    /// The star maze currency exchange screen.
    /// </summary>
    public class StarExchangeView : BaseView<StarExchangeView>
    {
        public override string url
        {
            get { return "UI/StarMaze/StarExchangeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
