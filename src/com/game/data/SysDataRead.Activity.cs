/*
 * Fills a SysActivity by reading unikey, id, name, subtype and desc in stream order, with both
 * text fields coming through readString.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysActivity(SysActivity obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.subtype = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
        }
    }
}
