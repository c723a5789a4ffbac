using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        /// <summary>
        /// Fills a SysChallengeLordVo by reading sixteen fields in stream order. Cooldown and score
        /// scalars and the tuesday, thursday and saturday values are unsigned. The embrave fields
        /// combine lists, a count and a closing description string.
        /// </summary>
        public static void ReadSysChallengeLordVo(SysChallengeLordVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.challenge_cd = proto_util.readUInt(msdata);
            // score_coe is read through readLoopUInt3, while embrave and embrave_award use
            // readLoopUInt2.
            obj.score_coe = DataRead_Ex.readLoopUInt3(msdata);
            obj.score_ins = proto_util.readUInt(msdata);
            obj.score_success = proto_util.readUInt(msdata);
            obj.score_fail = proto_util.readUInt(msdata);
            obj.rob_cd = proto_util.readUInt(msdata);
            obj.pro_cd = proto_util.readUInt(msdata);
            obj.tuesday = proto_util.readUInt(msdata);
            obj.thursday = proto_util.readUInt(msdata);
            obj.saturday = proto_util.readUInt(msdata);
            obj.embrave = DataRead_Ex.readLoopUInt2(msdata);
            obj.embrave_times = proto_util.readUInt(msdata);
            obj.embrave_award = DataRead_Ex.readLoopUInt2(msdata);
            obj.embrave_desc = proto_util.readString(msdata);
        }
    }
}
