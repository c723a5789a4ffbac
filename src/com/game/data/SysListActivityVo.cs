/*
 * Activity record in which type and rank are signed and condition is a uint array.
 */
namespace com.game.data
{
	public class SysListActivityVo
	{
		public uint unikey;

		public int type;

		public int rank;

		public uint[] condition;

		public string name;

		public uint reward;

		public string desc;

		public uint guide;

		public string tab;

		public uint day;

		public uint ranking_list;
	}
}
