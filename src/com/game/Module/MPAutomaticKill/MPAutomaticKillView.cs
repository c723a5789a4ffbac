/*
 * Gives the automatic-kill screen its asset bundle path and puts it on the middle UI layer. Every
 * other behaviour comes from BaseView, because only these two members are overridden.
 */
using com.game.module.test;

namespace Com.Game.Module.MPAutomaticKill
{
    /// <summary>
    /// The automatic-kill screen.
    /// </summary>
    public class MPAutomaticKillView : BaseView<MPAutomaticKillView>
    {
        public override string url
        {
            get { return "UI/MPAutomaticKill/MPAutomaticKillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
