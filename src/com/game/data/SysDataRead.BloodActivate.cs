/*
 * Fills a SysBloodActivate. In this record pos is read before id, and the name string comes last.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodActivate(SysBloodActivate obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
        }
    }
}
