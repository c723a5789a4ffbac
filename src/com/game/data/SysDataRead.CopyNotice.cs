/*
 * Fills a SysCopyNotice by reading unikey, map, stage, the notice string, time and show, all
 * numeric values being unsigned.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCopyNotice(SysCopyNotice obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map = proto_util.readUInt(msdata);
            obj.stage = proto_util.readUInt(msdata);
            obj.notice = proto_util.readString(msdata);
            obj.time = proto_util.readUInt(msdata);
            obj.show = proto_util.readUInt(msdata);
        }
    }
}
