/*
 * Decodes one zone-shake list from the stream into info.
 */
using System.Collections.Generic;
using Proto;
using System.IO;
using PCustomDataType;


namespace Proto
{
    public class ZoneShakeMsg_76_8 : BaseProto
    {
        public List<PZoneShake> info = new List<PZoneShake>();

        public static int getCode()
        {
            // 19464 equals 76 * 256 + 8, matching the numbers in the class name.
            return 19464;
        }

        public  void read(MemoryStream msdata)
        {
            PZoneShake.readLoop(msdata, info);
        }
    }
}
