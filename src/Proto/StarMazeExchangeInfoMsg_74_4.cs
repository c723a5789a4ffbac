/*
 * Decodes one key-value list from the stream into info.
 */
using System.Collections.Generic;
using Proto;
using System.IO;
using PCustomDataType;


namespace Proto
{
    public class StarMazeExchangeInfoMsg_74_4 : BaseProto
    {
        public List<PKeyValue> info = new List<PKeyValue>();

        public static int getCode()
        {
            // 18948 equals 74 * 256 + 4, matching the numbers in the class name.
            return 18948;
        }

        public  void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, info);
        }
    }
}
