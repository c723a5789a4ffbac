/*
 * Decodes message 21-2 into a 16-bit code, a count-prefixed list of 64-bit posList values, and a
 * trailing 64-bit id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetFormationMsg_21_2 : BaseProto
	{
		public ushort code;
		public List<ulong> posList = new List<ulong>();
		public ulong id;
		
		public PetFormationMsg_21_2()
		{
		}
		
		/// <summary>
		/// 21*256 + 2 = 5378.
		/// </summary>
		public static int getCode()
		{
			return 5378;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// The 16-bit count tells the loop how many values to take; id is read only after all
			// of them, so a count of 0 means id follows directly.
			ushort posListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < posListCount; i++)
			{
				this.posList.Add(proto_util.readULong(msdata));
			}
			this.id = proto_util.readULong(msdata);
		}
	}
}
