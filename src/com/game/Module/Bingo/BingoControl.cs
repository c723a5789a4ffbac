using com.game.module.test;

namespace com.game.module.Bingo
{
    /// <summary>
    /// The bingo board's requests: the board info after entering the scene, and the claim of a
    /// cell or line reward (type, group key, cell id). The bingo request and reply messages are
    /// not in src/Proto, so these send nothing until they exist; their replies belong to
    /// BingoModel, which is not in src yet.
    /// </summary>
    public class BingoControl : BaseControl<BingoControl>
    {
        public void RequsetBingoInfo()
        {
        }

        public void RequestBingoAward(byte type, byte key, ushort cellId)
        {
        }
    }
}
