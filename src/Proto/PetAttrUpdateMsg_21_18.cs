/*
 * Decodes message 21-18 as a 64-bit id, a list of PKeyValue64 entries read into attr, and then a
 * 32-bit hp.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetAttrUpdateMsg_21_18 : BaseProto
	{
		public ulong id;
		public List<PCustomDataType.PKeyValue64> attr = new List<PCustomDataType.PKeyValue64>();
		public uint hp;
		
		public PetAttrUpdateMsg_21_18()
		{
		}
		
		/// <summary>
		/// 21*256 + 18 = 5394.
		/// </summary>
		public static int getCode()
		{
			return 5394;
		}

		public void read(MemoryStream msdata)
		{
			this.id = proto_util.readULong(msdata);
			PCustomDataType.PKeyValue64.readLoop(msdata, this.attr);
			// hp is read from wherever readLoop left the stream, so it is only correct if the
			// whole attr list was consumed first.
			this.hp = proto_util.readUInt(msdata);
		}
	}
}
