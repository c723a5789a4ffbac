/*
 * Plain record of public fields; the cell fields are three-level jagged uint arrays.
 */
namespace com.game.data
{
	public class SysStoresVo
	{
		public uint unikey;

		public int type;

		public int lvl;

		public int cell_number;

		public string talk;

		/// <summary>
		/// cell_1 through cell_12 all share this shape; each stays null until assigned, and each
		/// level's rows can differ in length.
		/// </summary>
		public uint[][][] cell_1;

		public uint[][][] cell_2;

		public uint[][][] cell_3;

		public uint[][][] cell_4;

		public uint[][][] cell_5;

		public uint[][][] cell_6;

		public uint[][][] cell_7;

		public uint[][][] cell_8;

		public uint[][][] cell_9;

		public uint[][][] cell_10;

		public uint[][][] cell_11;

		public uint[][][] cell_12;
	}
}
