/*
 * Fills a SysCampfire by reading unikey, id, name and icon, then obj, an att list and the unsigned
 * last, limit, currency and price.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCampfire(SysCampfire obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readUInt(msdata);
            obj.obj = proto_util.readUInt(msdata);
            obj.att = DataRead_Ex.readLoopUInt(msdata);
            obj.last = proto_util.readUInt(msdata);
            obj.limit = proto_util.readUInt(msdata);
            obj.currency = proto_util.readUInt(msdata);
            obj.price = proto_util.readUInt(msdata);
        }
    }
}
