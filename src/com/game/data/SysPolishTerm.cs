/*
 * A data row for one id and attr: name, desc, team, the lists value4 through value10, score,
 * color, and pos1 through pos10. The numbered columns are distinct fields, so choosing one by its
 * number needs a switch or reflection.
 */
namespace com.game.data
{
	public class SysPolishTerm
	{
		public uint unikey;

		public uint id;

		public uint attr;

		public string name;

		public string desc;

		public uint team;

		public uint[] value4;

		public uint[] value5;

		public uint[] value6;

		public uint[] value7;

		public uint[] value8;

		public uint[] value9;

		public uint[] value10;

		public uint score;

		public uint color;

		public uint pos1;

		public uint pos2;

		public uint pos3;

		public uint pos4;

		public uint pos5;

		public uint pos6;

		public uint pos7;

		public uint pos8;

		public uint pos9;

		public uint pos10;
	}
}
