/*
 * Message object for PCustomDataType.PGuildItem entries; read passes the stream and the list field
 * to PGuildItem.readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
    public class GuildStorageMsg_31_51 : BaseProto
    {
        public List<PCustomDataType.PGuildItem> list = new List<PCustomDataType.PGuildItem>();
		
        public GuildStorageMsg_31_51()
        {
        }

        public static int getCode()
        {
            // 7987 equals 31 * 256 + 51, matching the 31_51 suffix in the class name.
            return 7987;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PGuildItem.readLoop(msdata, list);
        }
    }
}
