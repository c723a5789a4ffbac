namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordSnatchRecordMsg_127_14 : BaseProto
	{
		/// <summary>
		/// One line of text for each recent raid between other players.
		/// </summary>
		public List<string> records = new List<string>();
		
		public ChallengeLordSnatchRecordMsg_127_14()
		{
		}
		
		/// <summary>
		/// 127*256 + 14 = 32526.
		/// </summary>
		public static int getCode()
		{
			return 32526;
		}

		public void read(MemoryStream msdata)
		{
			ushort count = proto_util.readUShort(msdata);
			for (int i = 0; i < count; i++)
			{
				this.records.Add(proto_util.readString(msdata));
			}
		}
	}
}
