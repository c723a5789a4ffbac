/*
 * Builds group 113 request packets. Each method creates a new MemoryStream, writes the byte 113
 * and the command number, then its arguments in parameter order. Paged views pass a one-byte page
 * number, and commands about a specific packet start with its uint packetId. The methods share no
 * state and can be called in any order.
 */
using System.IO;

namespace Proto
{
    public class Module_113
    {
        /// <summary>
        /// 查看祈福
        /// 
        /// </summary>
        public static MemoryStream write_113_1(byte page)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 1);
            // The page is a byte, so only pages 0 through 255 can be requested; command 2 has the
            // same limit.
            proto_util.writeUByte(_ms_, page);
            return _ms_;
        }
        /// <summary>
        /// 我的祈福
        /// 
        /// </summary>
        public static MemoryStream write_113_2(byte page)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 2);
            proto_util.writeUByte(_ms_, page);
            return _ms_;
        }
        /// <summary>
        /// 请求祝福
        /// 
        /// </summary>
        public static MemoryStream write_113_3(uint packetId, byte packetNum, string blessWords)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 3);
            // The packet id, count and wish text are written in that order. (9, 3, "ok") yields
            // 113, 3, then 9 as a uint, the byte 3, then the string.
            proto_util.writeUInt(_ms_, packetId);
            proto_util.writeUByte(_ms_, packetNum);
            proto_util.writeString(_ms_, blessWords);
            return _ms_;
        }
        /// <summary>
        /// 请求领取祝福
        /// 
        /// </summary>
        public static MemoryStream write_113_5(uint packetId)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 5);
            // Only the uint packet id follows the header; command 8 uses the same layout.
            proto_util.writeUInt(_ms_, packetId);
            return _ms_;
        }
        /// <summary>
        /// 查看祝福列表
        /// 
        /// </summary>
        public static MemoryStream write_113_6(uint packetId, byte page)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 6);
            // The packet id comes before the page, so the page byte ends the stream.
            proto_util.writeUInt(_ms_, packetId);
            proto_util.writeUByte(_ms_, page);
            return _ms_;
        }
        /// <summary>
        /// 查看消息
        /// 
        /// </summary>
        public static MemoryStream write_113_7(byte channel, byte page)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 7);
            // The channel is written before the page, both as bytes, and neither is validated.
            proto_util.writeUByte(_ms_, channel);
            proto_util.writeUByte(_ms_, page);
            return _ms_;
        }
        /// <summary>
        /// 请求阅读消息
        /// 
        /// </summary>
        public static MemoryStream write_113_8(uint packetId)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 113);
            proto_util.writeUByte(_ms_, 8);
            proto_util.writeUInt(_ms_, packetId);
            return _ms_;
        }
    }
}
