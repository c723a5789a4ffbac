/*
 * Message object for PCustomDataType.PSysBuff entries; read passes the stream and the list field
 * to PSysBuff.readLoop.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Proto
{
    public class BuffSysBuffMsg_35_1 : BaseProto
    {
        public List<PCustomDataType.PSysBuff> list = new List<PCustomDataType.PSysBuff>();
		
        public BuffSysBuffMsg_35_1()
        {
        }

        public static int getCode()
        {
            // 8961 equals 35 * 256 + 1, matching the 35_1 suffix in the class name.
            return 8961;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PSysBuff.readLoop(msdata, list);
        }
    }
}
