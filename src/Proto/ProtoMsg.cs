namespace Proto
{
	/// <summary>
	/// Command codes of the guild red packet module (113). Each code is module * 256 + message.
	/// </summary>
	public enum ProtoMsg : uint
	{
		PayRedPacketGuildNotice = 113 * 256 + 1,
		PayRedPacketGuildInfo = 113 * 256 + 2,
		PayRedPacketSend = 113 * 256 + 3,
		PayRedPacketNew = 113 * 256 + 4,
		PayRedPacketDetail = 113 * 256 + 5,
		PayRedPacketLuckery = 113 * 256 + 6,
		PayRedPacketRedRecord = 113 * 256 + 7,
		PayRedPacketGrab = 113 * 256 + 8,
		PayRedPacketDeleteNew = 113 * 256 + 9,
	}
}
