/*
 * A data row of war and map, with start_time and end_time lists and prepare.
 */
namespace com.game.data
{
	public class SysPubgVo
	{
		public uint unikey;

		public uint war;

		public uint map;

		public uint[] start_time;

		public uint[] end_time;

		public uint prepare;
	}
}
