/*
 * Fills a SysChallengeLordAuctionVo by reading type, then three DataRead_Ex lists, score,
 * server_day and item. Sort follows, then the bid and price figures and the three tax values, all
 * unsigned.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysChallengeLordAuctionVo(SysChallengeLordAuctionVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.score = DataRead_Ex.readLoopUInt(msdata);
            obj.server_day = DataRead_Ex.readLoopUInt(msdata);
            obj.item = DataRead_Ex.readLoopUInt(msdata);
            obj.sort = proto_util.readUInt(msdata);
            obj.opening_bid = proto_util.readUInt(msdata);
            obj.premium = proto_util.readUInt(msdata);
            obj.price = proto_util.readUInt(msdata);
            obj.guild_tax = proto_util.readUInt(msdata);
            obj.server_tax = proto_util.readUInt(msdata);
            obj.price_tax = proto_util.readUInt(msdata);
        }
    }
}
