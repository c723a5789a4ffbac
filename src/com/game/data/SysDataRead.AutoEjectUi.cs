/*
 * Fills a SysAutoEjectUi by reading an unsigned unikey and then a signed id and order.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAutoEjectUi(SysAutoEjectUi obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.order = proto_util.readInt(msdata);
        }
    }
}
