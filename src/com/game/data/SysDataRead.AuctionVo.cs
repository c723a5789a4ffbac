/*
 * Fills a SysAuctionVo by reading nineteen fields in the stream's order. Several fields come as a
 * number followed by its matching description string, such as type with type_desc and subtype with
 * subtype_desc. Every value is unsigned except the last.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAuctionVo(SysAuctionVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.type_desc = proto_util.readString(msdata);
            obj.subtype = proto_util.readUInt(msdata);
            obj.subtype_desc = proto_util.readString(msdata);
            obj.filter = proto_util.readUInt(msdata);
            obj.filter_desc = proto_util.readString(msdata);
            obj.jobs = proto_util.readUInt(msdata);
            obj.sell_limit = proto_util.readUInt(msdata);
            obj.system_sell = proto_util.readUInt(msdata);
            obj.opening_bid = proto_util.readUInt(msdata);
            obj.premium = proto_util.readUInt(msdata);
            obj.price = proto_util.readUInt(msdata);
            obj.server_tax = proto_util.readUInt(msdata);
            // time and number are the only fields read through DataRead_Ex, so the length of their
            // data on the stream is set by that helper.
            obj.time = DataRead_Ex.readLoopUInt(msdata);
            obj.number = DataRead_Ex.readLoopUInt(msdata);
            // subtype_icon is read as a signed integer, unlike the other numeric fields in this
            // record.
            obj.subtype_icon = proto_util.readInt(msdata);
        }
    }
}
