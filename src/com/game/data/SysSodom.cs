/*
 * Plain record of public fields; eff is the only ulong field.
 */
namespace com.game.data
{
	public class SysSodom
	{
		public uint unikey;

		public int id;

		public int monster_group;

		public string monster_name;

		public uint map_pic_id;

		public uint monster;

		public uint defend;

		public ulong eff;

		public uint map_id;
	}
}
