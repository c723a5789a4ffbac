using Assets.Scripts.com.game.module.Auction;
using com.game.module.test;

namespace Kit
{
    /// <summary>
    /// Guild auction state shared by the lot rows: the row whose bid went out last, and whether an
    /// expired countdown has already asked for a fresh list.
    /// </summary>
    public class GuildAuctionModel : BaseMode<GuildAuctionModel>
    {
        internal AuctionItem CurItem;

        /// <summary>
        /// Set by the first expired row that asks for the list again; cleared when the list arrives.
        /// </summary>
        public bool IsReset;
    }
}
