/*
 * Plain record whose list and allstars are raw strings that nothing in the class parses.
 */
namespace com.game.data
{
	public class SysDungeonTreeVo
	{
		public uint unikey;

		public int id;

		public int type;

		public int parentId;

		public string list;

		public string name;

		public string icon;

		public string anim;

		public string remark;

		public string allstars;

		public uint lvl;
	}
}
