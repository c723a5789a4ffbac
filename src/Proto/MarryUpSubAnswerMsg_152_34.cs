namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38946
	/// 所在文件 MarryUpSubAnswerMsg_152_34.cs
	/// 婚恋升级 确认参与协议（返回这个协议弹出彩带参与界面）
	/// </summary>
	public class MarryUpSubAnswerMsg_152_34 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 经验
		/// </summary>
		public uint exp;
		/// <summary>
		/// <![CDATA[>0才按了进阶按钮 进阶了多少次]]>
		/// </summary>
		public byte breakThrough;
		/// <summary>
		/// 需要的彩带
		/// </summary>
		public byte count;
		
		
		public MarryUpSubAnswerMsg_152_34()
		{
		}
		
		/// <summary>
		/// 152*256 + 34 = 38946.
		/// </summary>
		public static int getCode()
		{
			return 38946;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.exp = proto_util.readUInt(msdata);
			// breakThrough is 0 unless the advance button was pressed. Being a byte, it caps the
			// count at 255.
			this.breakThrough = proto_util.readUByte(msdata);
			this.count = proto_util.readUByte(msdata);
		}
	}
}
