using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        /// <summary>
        /// Fills a SysCombineTypeVo by reading unikey, type, type_icon and type_desc, in that
        /// order.
        /// </summary>
        public static void ReadSysCombineTypeVo(SysCombineTypeVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.type_icon = proto_util.readUInt(msdata);
            obj.type_desc = proto_util.readString(msdata);
        }
    }
}
