/*
 * Serializes a monster book entry whose fixed fields wrap a nested list of PGoods cards; read and
 * write hand the card list to the PGoods loop helpers between star and exp.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMonsterBook : BaseProto
	{
		public uint bookId;
		public uint level;
		public uint star;
		/// <summary>
		/// Created with the object, so read can fill it without a null check, and a new instance
		/// starts with no cards.
		/// </summary>
		public List<PGoods> card = new List<PGoods>();
		public uint exp;
		
		public PMonsterBook()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			bookId = proto_util.readUInt(msdata);
			level = proto_util.readUInt(msdata);
			star = proto_util.readUInt(msdata);
			// The card list sits in the middle of the record, so exp is only reached after every
			// card has been consumed.
			PGoods.readLoop(msdata, card);
			exp = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, bookId);
			proto_util.writeUInt(msdata, level);
			proto_util.writeUInt(msdata, star);
			PGoods.writeLoop(msdata, card);
			proto_util.writeUInt(msdata, exp);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMonsterBook> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMonsterBook _v = new PMonsterBook();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMonsterBook> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMonsterBook _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
