namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLoginActivityMsg_29_43 : BaseProto
	{
		public List<PCustomDataType.PResourceStar> info = new List<PCustomDataType.PResourceStar>();
		
		public GiftLoginActivityMsg_29_43()
		{
		}
		
		/// <summary>
		/// 29*256 + 43 = 7467.
		/// </summary>
		public static int getCode()
		{
			return 7467;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PResourceStar.readLoop(msdata, this.info);
		}
	}
}
