/*
 * Decodes one zone-log list from the stream into log.
 */
using System.Collections.Generic;
using Proto;
using System.IO;
using PCustomDataType;


namespace Proto
{
    public class ZoneLogMsg_76_12 : BaseProto
    {
        public List<PZoneLog> log = new List<PZoneLog>();

        public static int getCode()
        {
            // 19468 equals 76 * 256 + 12, matching the numbers in the class name.
            return 19468;
        }

        public  void read(MemoryStream msdata)
        {
            PZoneLog.readLoop(msdata, log);
        }
    }
}
