/*
 * Creates request packets for group 108, each a new MemoryStream holding the bytes 108 and the
 * command number, optionally followed by one argument. Command 5 sends no payload to query the
 * auto-buy setting, and command 6 sets it with a bool, so the two form a query and an update pair.
 * The methods hold no state.
 */
using System.IO;

namespace Proto
{
    public class Module_108
    {
        /// <summary>
        /// 请求玩家基础信息
        /// 
        /// </summary>
        public static MemoryStream write_108_1()
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 108);
            proto_util.writeUByte(_ms_, 1);
            return _ms_;
        }
        /// <summary>
        /// 开/关/拍场 操作
        /// opt:1:开场 2:关场 3：拍场
        /// 
        /// </summary>
        public static MemoryStream write_108_3(byte opt)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 108);
            proto_util.writeUByte(_ms_, 3);
            // The opt value is passed through without being checked against the documented
            // operations.
            proto_util.writeUByte(_ms_, opt);
            return _ms_;
        }
        /// <summary>
        /// 调整等级
        /// lvl:目标等级
        /// 
        /// </summary>
        public static MemoryStream write_108_4(byte lvl)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 108);
            proto_util.writeUByte(_ms_, 4);
            // The target level is a byte, so the parameter type limits levels to 0 through 255.
            proto_util.writeUByte(_ms_, lvl);
            return _ms_;
        }
        /// <summary>
        /// 自动购买花圈开关状态
        /// 
        /// </summary>
        public static MemoryStream write_108_5()
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 108);
            proto_util.writeUByte(_ms_, 5);
            return _ms_;
        }
        /// <summary>
        /// 设置自动购买花圈开关状态
        /// isAutoBuy:true自动购买，false相反
        /// 
        /// </summary>
        public static MemoryStream write_108_6(bool isAutoBuy)
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 108);
            proto_util.writeUByte(_ms_, 6);
            // The flag is encoded by proto_util.writeBool; true turns on automatic purchase.
            proto_util.writeBool(_ms_, isAutoBuy);
            return _ms_;
        }
	}
}
