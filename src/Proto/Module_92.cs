/*
 * Decodes three server-to-client chat messages, each into a typed list. Every message class
 * exposes a static getCode that returns a fixed integer, and a read method that hands the stream
 * and its own list to the element type's static readLoop. Module_92 has only an empty constructor.
 */
namespace Proto
{
    public class Module_92
    {
        public Module_92()
        {

        }
    }

    public class ChatStangerMsg_10_22 : BaseProto
    {
        /// <summary>
        /// Created empty with the object, so read always has a list to pass to readLoop.
        /// </summary>
        public System.Collections.Generic.List<PCustomDataType.PStranger> list = new System.Collections.Generic.List<PCustomDataType.PStranger>();
        //  2582
        public static int getCode()
        {
            return 2582;
        }
        // server -> client
        public void read(System.IO.MemoryStream msdata)
        {
            // All decoding is delegated to PStranger.readLoop, which receives this object's list.
            PCustomDataType.PStranger.readLoop(msdata, list);
        }
    }

    public class ChatBlockListMsg_10_35 : BaseProto
    {
        public System.Collections.Generic.List<PCustomDataType.PUint64String> list = new System.Collections.Generic.List<PCustomDataType.PUint64String>();
        //  2595
        public static int getCode()
        {
            return 2595;
        }
        // server -> client
        public void read(System.IO.MemoryStream msdata)
        {
            // Same pattern, with PUint64String as the element type.
            PCustomDataType.PUint64String.readLoop(msdata, list);
        }
    }

    public class ChatNoticeInfoMsg_10_54 : BaseProto
    {
        public System.Collections.Generic.List<PCustomDataType.PMailNotice> list = new System.Collections.Generic.List<PCustomDataType.PMailNotice>();
        //  2614
        public static int getCode()
        {
            return 2614;
        }
        // server -> client
        public void read(System.IO.MemoryStream msdata)
        {
            // Same pattern, with PMailNotice elements collected into list.
            PCustomDataType.PMailNotice.readLoop(msdata, list);
        }
    }
}
