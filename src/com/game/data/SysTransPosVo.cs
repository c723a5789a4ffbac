/*
 * Public-field record with two bool flags and no behaviour.
 */
namespace com.game.data
{
	public class SysTransPosVo
	{
		public uint unikey;

		public int id;

		public int type;

		public int sub_type;

		public int level;

		public string name;

		public bool show;

		public uint effect;

		public bool map_show;
	}
}
