using com.game.module.test;

namespace Com.Game.Module.BOSS
{
    /// <summary>
    /// The void lord ranking panel: VoidLordView's "topList" child, opened and closed with that
    /// view and shown by its rank button. The void lord ranking is not among the protocol messages
    /// in src/Proto, so the panel has no rows to fill.
    /// </summary>
    public class VoidTopListView : BaseView<VoidTopListView>
    {
    }
}
