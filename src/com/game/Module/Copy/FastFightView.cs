using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 扫荡面板. A panel inside CopyView (CopyView assigns its object); it shows the sweep result
    /// CopyPointMode keeps.
    /// </summary>
    public class FastFightView : BaseView<FastFightView>
    {
        /// <summary>
        /// Item locked for the sweep; CopyView clears it on close.
        /// </summary>
        public static uint lockItemId;

        /// <summary>
        /// Guild prayer count before the sweep (subtype 1 maps), to show what the sweep added.
        /// </summary>
        public short oldPrayCount;

        /// <summary>
        /// Drops the object CopyView gave it (CopyView is destroyed on close).
        /// </summary>
        public override void Clear()
        {
            gameObject = null;
        }
    }
}
