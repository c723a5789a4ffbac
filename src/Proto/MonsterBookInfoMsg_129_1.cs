/*
 * Decodes reply 33025. read first fills list through PMonsterBook.readLoop, then reads dailyExp
 * and dailyMaxExp as uints. How much the list consumes therefore decides where the two daily
 * values start.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MonsterBookInfoMsg_129_1 : BaseProto
	{
		public List<PCustomDataType.PMonsterBook> list = new List<PCustomDataType.PMonsterBook>();
		public uint dailyExp;
		public uint dailyMaxExp;
		
		public MonsterBookInfoMsg_129_1()
		{
		}
		
		/// <summary>
		/// 129*256 + 1 = 33025.
		/// </summary>
		public static int getCode()
		{
			return 33025;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMonsterBook.readLoop(msdata, this.list);
			this.dailyExp = proto_util.readUInt(msdata);
			this.dailyMaxExp = proto_util.readUInt(msdata);
		}
	}
}
