/*
 * Fills a SysBloodTrans by reading five unsigned values, unikey, level, trans, consume and limit,
 * in that order.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodTrans(SysBloodTrans obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.trans = proto_util.readUInt(msdata);
            obj.consume = proto_util.readUInt(msdata);
            obj.limit = proto_util.readUInt(msdata);
        }
    }
}
