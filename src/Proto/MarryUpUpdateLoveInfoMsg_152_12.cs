namespace Proto
{
	using System;
	using System.IO;

	/// <summary>
	/// 协议码:38924
	/// 所在文件 MarryUpUpdateLoveInfoMsg_152_12.cs
	/// 婚恋升级 更新伴侣标志
	/// </summary>
	public class MarryUpUpdateLoveInfoMsg_152_12 : BaseProto
	{
		/// <summary>
		/// 角色ID
		/// </summary>
		public ulong roleId;
		/// <summary>
		/// 0：伴侣标志为空 1：求婚标志 2：求愿标志 3：离婚标志 4：离婚成功 5：已婚
		/// </summary>
		public byte loveState;
		/// <summary>
		/// 恋人ID
		/// </summary>
		public ulong loveId;
		/// <summary>
		/// 恋人昵称
		/// </summary>
		public string loveName = String.Empty;
		/// <summary>
		/// 伴侣关系时间（单位：秒）
		/// </summary>
		public uint loveTime;
		/// <summary>
		/// 恋人情缘等级
		/// </summary>
		public ushort loveFaithLvl;
		
		
		public MarryUpUpdateLoveInfoMsg_152_12()
		{
		}
		
		/// <summary>
		/// 152*256 + 12 = 38924.
		/// </summary>
		public static int getCode()
		{
			return 38924;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.roleId = proto_util.readULong(msdata);
			// loveState runs from 0 to 5. loveId, loveName, loveTime and loveFaithLvl are still
			// read even when the state is 0.
			this.loveState = proto_util.readUByte(msdata);
			this.loveId = proto_util.readULong(msdata);
			this.loveName = proto_util.readString(msdata);
			this.loveTime = proto_util.readUInt(msdata);
			this.loveFaithLvl = proto_util.readUShort(msdata);
		}
	}
}
