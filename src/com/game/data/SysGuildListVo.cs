/*
 * Guild list record of number, name, icon, activity and desc.
 */
namespace com.game.data
{
	public class SysGuildListVo
	{
		public uint unikey;

		public int id;

		public int number;

		public string name;

		public string icon;

		public int activity;

		public string desc;
	}
}
