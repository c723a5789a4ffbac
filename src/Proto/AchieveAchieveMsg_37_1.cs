/*
 * Message object for the list returned by PCustomDataType.PAchieve.readLoop; read hands it the
 * stream and the list field.
 */
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;

namespace Proto
{
    public class AchieveAchieveMsg_37_1 : BaseProto
    {
        public List<PCustomDataType.PAchieve> list = new List<PCustomDataType.PAchieve>();
		
        public AchieveAchieveMsg_37_1()
        {
        }

        public static int getCode()
        {
            // 9473 equals 37 * 256 + 1, matching the 37_1 suffix in the class name.
            return 9473;
        }

        public void read(MemoryStream msdata)
        {
            PCustomDataType.PAchieve.readLoop(msdata, list);
        }
    }
}
