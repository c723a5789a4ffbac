/*
 * Guide limit record in which guide is a jagged int array, and rules and rules2 are separate text
 * fields.
 */
namespace com.game.data
{
	public class SysGuideLimitVo
	{
		public uint unikey;

		public int ID;

		public uint type;

		public int lvl;

		public uint vip;

		public uint day;

		public uint taskid;

		public uint start_npc;

		public int[][] guide;

		public string name;

		public string rules;

		public string show_icon;

		public uint jump_id;

		public string rules2;
	}
}
