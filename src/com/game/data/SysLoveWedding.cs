/*
 * A data row of unsigned counts and speeds, with hot as a flat list and goods as jagged uint rows.
 */
namespace com.game.data
{
	public class SysLoveWedding
	{
		public uint unikey;

		public uint id;

		public uint num;

		public uint[] hot;

		public uint[][] goods;

		public uint type;

		public uint speed_down;

		public uint speed_up;

		public uint times;

		public uint can_num;
	}
}
