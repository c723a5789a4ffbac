/*
 * Decodes message 21-9 into a 16-bit code followed by a list of PPet entries, which readLoop reads
 * into pet after the code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetInheritMsg_21_9 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PPet> pet = new List<PCustomDataType.PPet>();
		
		public PetInheritMsg_21_9()
		{
		}
		
		/// <summary>
		/// 21*256 + 9 = 5385.
		/// </summary>
		public static int getCode()
		{
			return 5385;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PPet.readLoop(msdata, this.pet);
		}
	}
}
