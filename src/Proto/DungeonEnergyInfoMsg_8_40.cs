/*
 * Holds a single signed int, energy, which read decodes from the stream; getCode returns the fixed
 * identifier 2088.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonEnergyInfoMsg_8_40 : BaseProto
	{
		public int energy;
		
		public DungeonEnergyInfoMsg_8_40()
		{
		}
		
		/// <summary>
		/// 8*256 + 40 = 2088.
		/// </summary>
		public static int getCode()
		{
			return 2088;
		}

		public void read(MemoryStream msdata)
		{
			this.energy = proto_util.readInt(msdata);
		}
	}
}
