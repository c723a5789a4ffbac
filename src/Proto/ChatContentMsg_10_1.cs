/*
 * Decodes one chat line: sixteen fields describing the sender, its chat type and the text or voice
 * clip, read in one fixed order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// A public chat line pushed to every listener of its channel (the answer to request 10-1).
	/// </summary>
	public class ChatContentMsg_10_1 : BaseProto
	{
		public byte chatType;
		public ulong senderId;
		public string senderName = string.Empty;
		public byte senderSex;
		public byte senderJob;
		public ushort senderLvl;
		public byte senderVip;
		public string senderCustomIcon = string.Empty;
		public byte turnLvl;
		public uint title;
		public byte camp;
		public uint bubble;
		public string content = string.Empty;
		public string soundId = string.Empty;
		public byte soundLen;
		public uint roll;

		public ChatContentMsg_10_1()
		{
		}

		/// <summary>
		/// 10*256 + 1 = 2561.
		/// </summary>
		public static int getCode()
		{
			return 2561;
		}

		public void read(MemoryStream msdata)
		{
			// Field order here must match the sender's layout exactly. read takes no length or tag
			// per field, so one skipped or extra read shifts every later value.
			this.chatType = proto_util.readUByte(msdata);
			this.senderId = proto_util.readULong(msdata);
			this.senderName = proto_util.readString(msdata);
			this.senderSex = proto_util.readUByte(msdata);
			this.senderJob = proto_util.readUByte(msdata);
			this.senderLvl = proto_util.readUShort(msdata);
			this.senderVip = proto_util.readUByte(msdata);
			this.senderCustomIcon = proto_util.readString(msdata);
			this.turnLvl = proto_util.readUByte(msdata);
			this.title = proto_util.readUInt(msdata);
			this.camp = proto_util.readUByte(msdata);
			this.bubble = proto_util.readUInt(msdata);
			this.content = proto_util.readString(msdata);
			// soundId and soundLen are read on every message, text or voice, because read has no
			// branch that skips them.
			this.soundId = proto_util.readString(msdata);
			this.soundLen = proto_util.readUByte(msdata);
			// roll is the last field; anything left in the stream after it is not read.
			this.roll = proto_util.readUInt(msdata);
		}
	}
}
