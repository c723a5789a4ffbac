/*
 * Decodes a reply of a result code, a level and a list of unsigned ints, read in that order.
 * Unlike MarryUpBreakThroughMsg_152_28, it carries no exp field.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38918
	/// 所在文件 MarryUpBreakThroughMsg_152_6.cs
	/// 婚恋升级 细水长流
	/// </summary>
	public class MarryUpBreakThroughMsg_152_6 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		public ushort level;
		public List<uint> skills = new List<uint> ();
		
		
		public MarryUpBreakThroughMsg_152_6()
		{
		}
		
		public static int getCode()
		{
			return 38918;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.level = proto_util.readUShort(msdata);
			// The list is filled last, straight after level.
			proto_util.readLoopUInt(msdata, this.skills);
		}
	}
}
