/*
 * Decodes message 21-4 into a 16-bit code, a 64-bit id, star and fightPoint, a PKeyValue64 list,
 * and then a count-prefixed run of 64-bit materialId values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetUpStarMsg_21_4 : BaseProto
	{
		public ushort code;
		public ulong id;
		public uint star;
		public uint fightPoint;
		public List<PCustomDataType.PKeyValue64> attr = new List<PCustomDataType.PKeyValue64>();
		public List<ulong> materialId = new List<ulong>();
		
		public PetUpStarMsg_21_4()
		{
		}
		
		/// <summary>
		/// 21*256 + 4 = 5380.
		/// </summary>
		public static int getCode()
		{
			return 5380;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.star = proto_util.readUInt(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue64.readLoop(msdata, this.attr);
			// The 16-bit count is read only after readLoop has finished attr; each id is appended,
			// so reusing the instance keeps ids from earlier reads.
			ushort materialIdCount = proto_util.readUShort(msdata);
			for (int i = 0; i < materialIdCount; i++)
			{
				this.materialId.Add(proto_util.readULong(msdata));
			}
		}
	}
}
