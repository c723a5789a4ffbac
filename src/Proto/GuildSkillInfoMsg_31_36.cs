/*
 * Message object for a list of unsigned integers; read passes the stream and the list field to
 * proto_util.readLoopUInt.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Proto
{
    public class GuildSkillInfoMsg_31_36 : BaseProto
    {
        public List<uint> list = new List<uint>();
		
        public GuildSkillInfoMsg_31_36()
        {
        }

        public static int getCode()
        {
            // 7972 equals 31 * 256 + 36, matching the 31_36 suffix.
            return 7972;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, list);
        }
    }
}
