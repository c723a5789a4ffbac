/*
 * Fills a SysCarnivalReward by reading act and stars, then the goods list, and then model_type,
 * model and print as unsigned values.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCarnivalReward(SysCarnivalReward obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.act = proto_util.readUInt(msdata);
            obj.stars = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt(msdata);
            obj.model_type = proto_util.readUInt(msdata);
            obj.model = proto_util.readUInt(msdata);
            obj.print = proto_util.readUInt(msdata);
        }
    }
}
