/*
 * Builds module 15 requests. Each method creates a new MemoryStream, writes 15 and the command
 * value, then writes its arguments in parameter order. The methods share no state, and the order
 * of the methods in the class has no effect on the messages. The payloads mix byte page or shop
 * selectors, uint ids and counts, and one ulong role id.
 */
namespace Proto
{
    using System.IO;

    public class Module_15
    {
        public Module_15()
        {
        }

        //放入背包 
        public static MemoryStream write_15_1(byte page, uint id, uint num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 1);
            // page (byte), id (uint) and num (uint) are written in that order. write_15_3 reuses
            // this sequence after its leading roleId.
            proto_util.writeUByte(stream, page);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, num);
            return stream;
        }

        //从背包移除
        public static MemoryStream write_15_2(byte page)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 2);
            // The payload is only page; no id or count is sent.
            proto_util.writeUByte(stream, page);
            return stream;
        }

        //赋予
        public static MemoryStream write_15_3(ulong roleId, byte page, uint id, uint num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 3);
            // The ulong roleId is written first, and the rest matches write_15_1: page, id, num.
            proto_util.writeULong(stream, roleId);
            proto_util.writeUByte(stream, page);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, num);
            return stream;
        }

        /// <summary>
        /// A currency shop's goods (15_13, chosen: see StoreInfoMsg_15_13).
        /// </summary>
        public static MemoryStream write_15_13(byte shopType)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 13);
            // The payload is only shopType. write_15_15 has the same layout and differs only in
            // the command value (13 or 15).
            proto_util.writeUByte(stream, shopType);
            return stream;
        }

        /// <summary>
        /// Buying a currency shop's slot (15_14, chosen: see StoreBuyMsg_15_14).
        /// </summary>
        public static MemoryStream write_15_14(byte shopType, byte pos, uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 14);
            // shopType and pos are bytes and come before the uint goodsId.
            proto_util.writeUByte(stream, shopType);
            proto_util.writeUByte(stream, pos);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }

        /// <summary>
        /// Refreshing a currency shop (15_15, chosen: see StoreRefreshMsg_15_15).
        /// </summary>
        public static MemoryStream write_15_15(byte shopType)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 15);
            // Here the module and the command are both 15, so the stream reads 15, 15, shopType.
            proto_util.writeUByte(stream, shopType);
            return stream;
        }

        //一键合成
        public static MemoryStream write_15_10()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            // This is a header-only message.
            proto_util.writeUByte(stream, 10);
            return stream;
        }

        //打开礼包
        public static MemoryStream write_15_11(uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, 11);
            // The single uint goodsId follows the header.
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }
    }
}
