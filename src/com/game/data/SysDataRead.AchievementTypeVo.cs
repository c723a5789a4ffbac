/*
 * Fills a SysAchievementTypeVo by reading unikey, a signed type, the name string and an unsigned
 * icon, in the order the stream stores them.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAchievementTypeVo(SysAchievementTypeVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readUInt(msdata);
        }
    }
}
