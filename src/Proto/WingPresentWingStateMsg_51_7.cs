/*
 * Decodes a message body of key-value pairs into list through PKeyValue.readLoop; getCode yields
 * 51 * 256 + 7 = 13063, with group 51 above sub-id 7.
 */
namespace Proto
{
    public class WingPresentWingStateMsg_51_7 : BaseProto
    {
        public System.Collections.Generic.List<PCustomDataType.PKeyValue> list = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();

        public WingPresentWingStateMsg_51_7()
        {
        }
        
        public static int getCode()
        {
            return 51 * 256 + 7;
        }
        
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PKeyValue.readLoop(msdata, list);
        }
    }
}
