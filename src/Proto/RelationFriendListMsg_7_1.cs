namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// My friends and my black list (the answer to request 7-1, also pushed when they change).
	/// </summary>
	public class RelationFriendListMsg_7_1 : BaseProto
	{
		public List<PCustomDataType.PRelationInfo> friends = new List<PCustomDataType.PRelationInfo>();
		public List<PCustomDataType.PRelationInfo> blacks = new List<PCustomDataType.PRelationInfo>();

		public RelationFriendListMsg_7_1()
		{
		}

		/// <summary>
		/// 7*256 + 1 = 1793.
		/// </summary>
		public static int getCode()
		{
			return 1793;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRelationInfo.readLoop(msdata, this.friends);
			PCustomDataType.PRelationInfo.readLoop(msdata, this.blacks);
		}
	}
}
