/*
 * Decodes a message made of a single list of PGamble entries, which PGamble.readLoop fills into
 * the list created with the object.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGambleInfoMsg_29_93 : BaseProto
	{
		public List<PCustomDataType.PGamble> list = new List<PCustomDataType.PGamble>();
		
		public GiftGambleInfoMsg_29_93()
		{
		}
		
		/// <summary>
		/// 29*256 + 93 = 7517.
		/// </summary>
		public static int getCode()
		{
			return 7517;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGamble.readLoop(msdata, this.list);
		}
	}
}
