/*
 * Public uint fields only; nothing is computed here.
 */
namespace com.game.data
{
	public class SysSkillTransExp
	{
		public uint unikey;

		public uint level;

		public uint trans;

		public uint consume;
	}
}
