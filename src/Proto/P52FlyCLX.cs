/*
 * Three message classes each decode a message body from a MemoryStream into their public list by
 * handing the stream and the list to the element type's static readLoop. Each getCode packs a
 * group number and a sub-id into one int. The receive (sub-id 5) and self-history (sub-id 7)
 * messages share the PFlowerRecv element type, while global history (sub-id 8) uses PFlowerGlobal.
 */
namespace Proto
{
    public class FlowerGlobalHistoryMsg_52_8 : BaseProto
    {
        public System.Collections.Generic.List<PCustomDataType.PFlowerGlobal> list = new System.Collections.Generic.List<PCustomDataType.PFlowerGlobal>();
        
        public FlowerGlobalHistoryMsg_52_8()
        {
        }
        
        public static int getCode()
        {
            // 52 * 256 + 8 = 13320; multiplying by 256 puts the group one byte above the sub-id,
            // so sub-ids 0 to 255 stay distinct within group 52.
            return 52 * 256 + 8;
        }
        
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PFlowerGlobal.readLoop(msdata, list);
        }
    }
    
    public class FlowerReceiveMsg_52_5 : BaseProto
    {
        public System.Collections.Generic.List<PCustomDataType.PFlowerRecv> list = new System.Collections.Generic.List<PCustomDataType.PFlowerRecv>();
        
        public FlowerReceiveMsg_52_5()
        {
        }
        
        public static int getCode()
        {
            return 52 * 256 + 5;
        }
        
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PFlowerRecv.readLoop(msdata, list);
        }
    }
    
    public class FlowerSelfHistoryMsg_52_7 : BaseProto
    {
        public System.Collections.Generic.List<PCustomDataType.PFlowerRecv> list = new System.Collections.Generic.List<PCustomDataType.PFlowerRecv>();
        
        public FlowerSelfHistoryMsg_52_7()
        {
        }
        
        public static int getCode()
        {
            return 52 * 256 + 7;
        }
        
        public void read(System.IO.MemoryStream msdata)
        {
            PCustomDataType.PFlowerRecv.readLoop(msdata, list);
        }
    }
    
}
