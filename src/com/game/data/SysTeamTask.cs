/*
 * Public-field record; lvl is an array rather than a single value.
 */
namespace com.game.data
{
	public class SysTeamTask
	{
		public uint unikey;

		public uint id;

		public uint[] lvl;

		public uint times;

		public uint map;

		public string trans;

		public string describe;

		public uint target_monster;

		public uint xm_num;
	}
}
