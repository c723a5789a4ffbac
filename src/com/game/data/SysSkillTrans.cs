/*
 * Plain data holder made only of public uint fields.
 */
namespace com.game.data
{
	public class SysSkillTrans
	{
		public uint unikey;

		public uint type;

		public uint times;

		public uint money;

		public uint consume;

		public uint limit;
	}
}
