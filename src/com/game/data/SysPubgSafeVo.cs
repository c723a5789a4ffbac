/*
 * A data row for each id and map, with time, safe as jagged rows and a center list.
 */
namespace com.game.data
{
	public class SysPubgSafeVo
	{
		public uint unikey;

		public uint id;

		public uint map;

		public uint time;

		public uint[][] safe;

		public uint[] center;
	}
}
