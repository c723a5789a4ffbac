/*
 * Fills a SysBuffAttrVo by reading two id and name pairs, buff_attr and resist_attr, and then the
 * buff list through DataRead_Ex.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBuffAttrVo(SysBuffAttrVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.buff_attr_id = proto_util.readUInt(msdata);
            obj.buff_attr_name = proto_util.readString(msdata);
            obj.resist_attr_id = proto_util.readUInt(msdata);
            obj.resist_attr_name = proto_util.readString(msdata);
            obj.buff = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
