using com.game.module.test;

namespace Assets.Scripts.com.game.module.DungeonTeam
{
    /// <summary>
    /// Battle overlay of the team dungeon. IsOver is set once the dungeon has ended, after which a
    /// dead player is no longer offered a revive; each opening starts a new run.
    /// </summary>
    public class DungeonTeamBattleView : BaseView<DungeonTeamBattleView>
    {
        public bool IsOver;

        public override string url
        {
            get { return "UI/DungeonTeam/DungeonTeamBattleView.assetbundle"; }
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
