namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38940
	/// 所在文件 MarryUpBreakThroughMsg_152_28.cs
	/// 婚恋升级 细水长流突破
	/// </summary>
	public class MarryUpBreakThroughMsg_152_28 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 技能等级
		/// </summary>
		public ushort level;
		/// <summary>
		/// 当前经验
		/// </summary>
		public uint exp;
		/// <summary>
		/// 解锁技能
		/// </summary>
		public List<uint> skills = new List<uint> ();
		
		
		public MarryUpBreakThroughMsg_152_28()
		{
		}
		
		/// <summary>
		/// 152*256 + 28 = 38940.
		/// </summary>
		public static int getCode()
		{
			return 38940;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The layout matches the 152_6 reply, plus exp between level and skills.
			this.code = proto_util.readUShort(msdata);
			this.level = proto_util.readUShort(msdata);
			this.exp = proto_util.readUInt(msdata);
			// The unlocked skill ids come last as a counted uint list.
			proto_util.readLoopUInt(msdata, this.skills);
		}
	}
}
