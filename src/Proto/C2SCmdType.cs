namespace Proto
{
	/// <summary>
	/// Command codes of the flower module (52) that the client handles. Each code is
	/// module * 256 + message.
	/// </summary>
	public enum C2SCmdType : uint
	{
		FlowerSelfInfoResponse = 52 * 256 + 1,
		FlowerSelfCharmResponse = 52 * 256 + 2,
		FlowerPresentResponse = 52 * 256 + 3,
		FlowerRoleInfoResponse = 52 * 256 + 4,
		FlowerUnReadCountResponse = 52 * 256 + 5,
		FlowerReceiveResponse = 52 * 256 + 6,
		FlowerSelfRecvHistoryResponse = 52 * 256 + 7,
		FlowerRoleRecvHistoryResponse = 52 * 256 + 8,
		FlowerEffectResponse = 52 * 256 + 9,
		FlowerCatchFlowerResponse = 52 * 256 + 10,
		FlowerFlowerLogResponse = 52 * 256 + 11,
		FlowerLogUnreadMsgResponse = 52 * 256 + 13,
		FlowerGetEggMsgResponse = 52 * 256 + 14,
	}
}
