/*
 * Decodes message 21-1 into a 32-bit opType, a list of PMapPet entries, and a count-prefixed run
 * of 64-bit posList values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetListMsg_21_1 : BaseProto
	{
		public uint opType;
		public List<PCustomDataType.PMapPet> pet = new List<PCustomDataType.PMapPet>();
		public List<ulong> posList = new List<ulong>();
		
		public PetListMsg_21_1()
		{
		}
		
		/// <summary>
		/// 21*256 + 1 = 5377.
		/// </summary>
		public static int getCode()
		{
			return 5377;
		}

		public void read(MemoryStream msdata)
		{
			this.opType = proto_util.readUInt(msdata);
			PCustomDataType.PMapPet.readLoop(msdata, this.pet);
			// A 16-bit count comes right after the pet list; each value is appended, so posList
			// grows across repeated reads of the same instance.
			ushort posListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < posListCount; i++)
			{
				this.posList.Add(proto_util.readULong(msdata));
			}
		}
	}
}
