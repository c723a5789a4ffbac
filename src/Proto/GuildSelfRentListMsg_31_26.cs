/*
 * Message object for PCustomDataType.PPet entries kept in rentList; read passes the stream and
 * rentList to PPet.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GuildSelfRentListMsg_31_26 : BaseProto
    {
        public List<PCustomDataType.PPet> rentList = new List<PCustomDataType.PPet>();

        public GuildSelfRentListMsg_31_26()
        {
        }

        public static int getCode()
        {
            // 7962 equals 31 * 256 + 26, matching the 31_26 suffix in the class name.
            return 7962;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PPet.readLoop(msdata, rentList);
        }
    }
}
