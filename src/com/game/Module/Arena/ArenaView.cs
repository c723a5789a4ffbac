using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena screen. Callers open it on its main page through OpenArenaMainView, which asks
    /// for the player's arena info first.
    /// </summary>
    public class ArenaView : BaseView<ArenaView>
    {
        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public void OpenArenaMainView()
        {
            Singleton<ArenaMode>.Instance.ApplyArenaInfo();
            OpenView();
        }
    }
}
