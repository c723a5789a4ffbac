/*
 * Builds group 112 request packets as new MemoryStreams. Each holds the byte 112 and the command
 * number; commands 4 and 5 add a one-byte task id.
 */
using System.IO;

namespace Proto
{
	public class Module_112
	{
		/// <summary>
		/// 请求米米乐面板数据
		/// 
		/// </summary>
		public static MemoryStream write_112_1()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 112);
			proto_util.writeUByte(_ms_, 1);
			return _ms_;
		}
		/// <summary>
		/// 打开进入米米乐的界面
		/// 
		/// </summary>
		public static MemoryStream write_112_2()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 112);
			proto_util.writeUByte(_ms_, 2);
			return _ms_;
		}
		/// <summary>
		/// 免费刷新任务
		/// 
		/// </summary>
		public static MemoryStream write_112_3()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 112);
			proto_util.writeUByte(_ms_, 3);
			return _ms_;
		}
		/// <summary>
		/// 收刀
		/// </summary>
		public static MemoryStream write_112_4(byte taskId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 112);
			proto_util.writeUByte(_ms_, 4);
			// The task id is a byte, so it can only range from 0 to 255.
			proto_util.writeUByte(_ms_, taskId);
			return _ms_;
		}
		/// <summary>
		/// 手动刷新花费米米乐
		/// 
		/// </summary>
		public static MemoryStream write_112_5(byte taskId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 112);
			proto_util.writeUByte(_ms_, 5);
			// The layout is the same as command 4; only the command byte differs.
			proto_util.writeUByte(_ms_, taskId);
			return _ms_;
		}
	}
}
