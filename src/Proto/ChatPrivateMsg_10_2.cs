namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// A private chat line, sent to both the sender and the receiver (the answer to request 10-2).
	/// </summary>
	public class ChatPrivateMsg_10_2 : BaseProto
	{
		public ushort code;
		public ulong senderId;
		public string senderName = string.Empty;
		public byte senderSex;
		public byte senderJob;
		public ushort senderLvl;
		public byte senderVip;
		public string senderCustomIcon = string.Empty;
		public byte turnLvl;
		public ulong receiverId;
		public uint bubble;
		public string content = string.Empty;
		public string soundId = string.Empty;
		public byte soundLen;
		public uint time;

		public ChatPrivateMsg_10_2()
		{
		}

		/// <summary>
		/// 10*256 + 2 = 2562.
		/// </summary>
		public static int getCode()
		{
			return 2562;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.senderId = proto_util.readULong(msdata);
			this.senderName = proto_util.readString(msdata);
			this.senderSex = proto_util.readUByte(msdata);
			this.senderJob = proto_util.readUByte(msdata);
			this.senderLvl = proto_util.readUShort(msdata);
			this.senderVip = proto_util.readUByte(msdata);
			this.senderCustomIcon = proto_util.readString(msdata);
			this.turnLvl = proto_util.readUByte(msdata);
			this.receiverId = proto_util.readULong(msdata);
			this.bubble = proto_util.readUInt(msdata);
			this.content = proto_util.readString(msdata);
			this.soundId = proto_util.readString(msdata);
			this.soundLen = proto_util.readUByte(msdata);
			this.time = proto_util.readUInt(msdata);
		}
	}
}
