/*
 * Fills a SysAttrPrice by reading unikey, id, name and price from the stream in that order.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAttrPrice(SysAttrPrice obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.price = proto_util.readUInt(msdata);
        }
    }
}
