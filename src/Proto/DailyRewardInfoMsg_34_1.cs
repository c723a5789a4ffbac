/*
 * Message object for PCustomDataType.PDailyRewardInfo entries; read passes the stream and the list
 * field to PDailyRewardInfo.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class DailyRewardInfoMsg_34_1 : BaseProto
    {
        public List<PCustomDataType.PDailyRewardInfo> list = new List<PCustomDataType.PDailyRewardInfo>();

        public DailyRewardInfoMsg_34_1()
        {
        }

        public static int getCode()
        {
            // 8705 equals 34 * 256 + 1, matching the 34_1 suffix in the class name.
            return 8705;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PDailyRewardInfo.readLoop(msdata, list);
        }
    }
}
