/*
 * A data row for one JobId: Name, two descs, a Model string, print, angle, a SkillList string,
 * weapon, head, and the lists Hairstyle, Haircolor and Face.
 */
namespace com.game.data
{
	public class SysRoleBaseInfoVo
	{
		public uint unikey;

		public int JobId;

		public string Name;

		public string desc1;

		public string desc2;

		public string Model;

		public int print;

		public uint angle;

		public string SkillList;

		public int weapon;

		public int head;

		public uint[] Hairstyle;

		public uint[] Haircolor;

		public uint[] Face;
	}
}
