/*
 * Decodes a message whose whole body is one list of PActState entries. read passes the stream and
 * the actState list, created with the object, to PActState.readLoop to fill.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActStateMsg_29_118 : BaseProto
	{
		public List<PCustomDataType.PActState> actState = new List<PCustomDataType.PActState>();
		
		public GiftActStateMsg_29_118()
		{
		}
		
		/// <summary>
		/// 29*256 + 118 = 7542.
		/// </summary>
		public static int getCode()
		{
			return 7542;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PActState.readLoop(msdata, this.actState);
		}
	}
}
