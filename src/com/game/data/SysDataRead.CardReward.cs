/*
 * Fills a SysCardReward by reading unikey, treasureID, lvstart and lvend, then four unsigned
 * jackPot values, jackPot1 to jackPot4, in sequence.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCardReward(SysCardReward obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.treasureID = proto_util.readUInt(msdata);
            obj.lvstart = proto_util.readUInt(msdata);
            obj.lvend = proto_util.readUInt(msdata);
            obj.jackPot1 = proto_util.readUInt(msdata);
            obj.jackPot2 = proto_util.readUInt(msdata);
            obj.jackPot3 = proto_util.readUInt(msdata);
            obj.jackPot4 = proto_util.readUInt(msdata);
        }
    }
}
